/*
 * Drives the main menu. Start writes default PlayerPrefs values for sound, unlocked level, coins
 * and truck locks when they are missing, then shows or hides each level button object against
 * LevelLock. Button handlers play a click and switch between the menu and level dialogs. BtnLevel
 * stores the chosen Level before loading the loading scene.
 */
#pragma warning disable 0649
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    private static string packageName = "com.example.survivalgame";
    AudioSource source;
    /// <summary>
    /// Store page link for the package, opened by onRateUsYes through the market URL scheme.
    /// </summary>
    private string urlString = "market://details?id=" + packageName;

    public GameObject MenuDialog;
    public GameObject LevelDialog;
    public GameObject BtnSoundOn, BtnSoundOff;
    public GameObject RefillDialog;
    public AudioClip BtnClick;
    public GameObject[] BtnLevels;
    bool RefillE = true;

    // Use this for initialization
    void Start()
    {
		AdManager.LoadAd();
        source = GetComponent<AudioSource>();

        StartCoroutine(ShowCrosspromotionAd());

        // Defaults are written only when a key is missing, so saved progress and settings survive
        // later launches.
        if (!PlayerPrefs.HasKey("Sound"))
        {
            PlayerPrefs.SetInt("Sound", 1);
        }
        if (!PlayerPrefs.HasKey("LevelLock"))
        {
            PlayerPrefs.SetInt("LevelLock", 0);
        }
        if (!PlayerPrefs.HasKey("Coins"))
        {
            PlayerPrefs.SetInt("Coins", 0);
        }
        if (!PlayerPrefs.HasKey("Truck2Lock"))
        {
            PlayerPrefs.SetInt("Truck2Lock", 1);
        }
        if (!PlayerPrefs.HasKey("Truck3Lock"))
        {
            PlayerPrefs.SetInt("Truck3Lock", 1);
        }
        Debug.Log("LevelLock " + PlayerPrefs.GetInt("LevelLock"));
        // Index 0 is never changed; objects at indices up to LevelLock are hidden and the rest
        // shown, e.g. LevelLock 2 hides 1 and 2 and shows 3 onward.
        for (int i = 1; i < BtnLevels.Length; i++)
        {
            if (i <= PlayerPrefs.GetInt("LevelLock"))
            {
                BtnLevels[i].SetActive(false);
            }
            else
            {
                BtnLevels[i].SetActive(true);
            }
        }


    }
    // Update is called once per frame
    void Update()
    {

    }
    public void SoundOn()
    {
        // Stores 0, which Levels reads as a muted audio listener; SoundOff below stores 1, which
        // enables it.
        PlayerPrefs.SetInt("Sound", 0);

    }
    public void SoundOff()
    {
        source.PlayOneShot(BtnClick);
        PlayerPrefs.SetInt("Sound", 1);

    }

    public void onRateUsYes()
    {
        Application.OpenURL(urlString);
    }
    public void BtnLBack()
    {
        source.PlayOneShot(BtnClick);
        LevelDialog.SetActive(false);
        MenuDialog.SetActive(true);
    }
    public void BtnPlay()
    {
        source.PlayOneShot(BtnClick);
        MenuDialog.SetActive(false);
        LevelDialog.SetActive(true);
        AdManager.ShowInitAd();
    }

    public IEnumerator ShowCrosspromotionAd()
    {
        yield return new WaitForSeconds(3f);
    }


    public void BtnLevel(int LvlNum)
    {
        source.PlayOneShot(BtnClick);
        // Levels reads this index in the next scene to pick the active level and its timer.
        PlayerPrefs.SetInt("Level", LvlNum);
        SceneManager.LoadScene("LoadingScene");
    }

    public void RefillEngery()
    {

    }

    public void LevelBack()
    {
        source.PlayOneShot(BtnClick);
        MenuDialog.SetActive(true);
        LevelDialog.SetActive(false);

    }

    public void RefillBack()
    {
        RefillDialog.SetActive(false);
    }

    public void Quit()
    {
        Application.Quit();
    }
    public void MoreGames()
    {

        Application.OpenURL(string.Empty);
    }



}
