/*
 * Runs one timed level. On start it activates the level object matching the saved Level index and
 * sets its countdown. Update counts down only after onDone and while the level is not paused,
 * completed or failed. When LC is true, or Timer drops below zero, Update starts Dialog, which
 * shows the result dialog two seconds later. The button handlers toggle the GamePlay UI and the
 * Paused flag or load scenes, and the saved Level and LevelLock keys link this scene to the menu.
 */
#pragma warning disable 0649
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Levels : MonoBehaviour
{

    public bool SoundPlayed = true;
    public Text instructions;
    public GameObject[] Lvls;
    public float Timer;
    public Text TxtTimer;
    public GameObject PauseDialog, LCDialog, GODialog;
    public GameObject GamePlay;
    public bool Paused, LC, Revive, LF;
    public AudioListener SoundListner;
    public Transform Player;
    public GameObject nxtBtn;
    /// <summary>
    /// AdShown limits the ad from the completion and failure paths to one showing per scene load.
    /// </summary>
    bool AdShown = false;
    public bool donePressed;
    public GameObject missionDetailBox;
    public GameObject rateDialog;
    public GameObject img, fbRing, twitterRing;

    void Start()
    {
        StartCoroutine(wait());

        donePressed = false;
        AdManager.LoadAd();

        SoundListner = FindObjectOfType<AudioListener>();
        // A Sound value of 1 enables the listener; any other value, including a missing key read
        // as 0, mutes it.
        SoundListner.enabled = PlayerPrefs.GetInt("Sound") == 1;

        Player = GameObject.FindWithTag("Player").GetComponent<Transform>();

        // Dialog sets timeScale to 0 on completion, and timeScale persists across scene loads, so
        // it is restored here before play.
        if (LC == false)
        {
            Time.timeScale = 1;
        }
        // Only the object whose index equals the saved Level is active; e.g. Level 3 enables
        // Lvls[3] and disables all others.
        for (int i = 0; i < Lvls.Length; i++)
        {

            if (i == PlayerPrefs.GetInt("Level"))
            {
                Lvls[i].SetActive(true);
            }
            else
            {
                Lvls[i].SetActive(false);
            }

        }
        // Countdown length in seconds for level indices 0 to 10; any other index keeps the Timer
        // value already set on the component.
        switch (PlayerPrefs.GetInt("Level"))
        {
            case 0:
                Timer = 120;
                break;
            case 1:
                Timer = 120;
                break;
            case 2:
                Timer = 130;
                break;
            case 3:
                Timer = 130;
                break;
            case 4:
                Timer = 140;
                break;
            case 5:
                Timer = 140;
                break;
            case 6:
                Timer = 140;
                break;
            case 7:
                Timer = 160;
                break;
            case 8:
                Timer = 190;
                break;
            case 9:
                Timer = 210;
                break;
            case 10:
                Timer = 230;
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // donePressed stays false until onDone closes the mission box, so the clock does not run
        // while the briefing is shown.
        if (LC == false && LF == false && Paused == false && donePressed == true)
        {
            Timer -= Time.deltaTime;

            // Timer is converted to hundredths of a second; e.g. 125.4 gives 12540, so min is 2,
            // sec is 5 and the text reads 02:05.
            int totalSeconds = (int)(Timer * 100);

            int min = totalSeconds / 6000;
            int sec = (totalSeconds % 6000) / 100;

            TxtTimer.text = string.Format("{0:00}:{1:00}", min, sec);

        }
        // The LF flag makes this block run only once per failure.
        if (Timer < 0 && LF == false)
        {
            LF = true;
            if (!AdShown)
            {
                AdManager.ShowInitAd();
                AdShown = true;
            }
            Debug.LogError("Level Failed");
            Timer = -.1f;
            GamePlay.SetActive(false);
            if (LF)
            {
                GODialog.SetActive(true);
            }
            StartCoroutine(Dialog());
        }

        // LC is cleared only by Dialog after its two-second wait, so until then this block runs
        // each frame; AdShown keeps the ad to one showing.
        if (LC == true)
        {
            if (!AdShown)
            {
                AdManager.ShowInitAd();
                AdShown = true;
            }
            GameObject.FindWithTag("Car").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            GamePlay.SetActive(false);
            StartCoroutine(Dialog());
            Debug.Log("LevelLock" + PlayerPrefs.GetInt("LevelLock"));
            // The next level is unlocked only when that raises LevelLock and the current level is
            // below 9; e.g. finishing Level 3 with LevelLock 2 stores 4.
            if (PlayerPrefs.GetInt("LevelLock") < (PlayerPrefs.GetInt("Level")) + 1)
            {
                if (PlayerPrefs.GetInt("Level") < 9)
                {
                    PlayerPrefs.SetInt("LevelLock", (PlayerPrefs.GetInt("Level") + 1));
                }
            }
            // Level 9 is treated as the last level here, so the next button is hidden.
            if (PlayerPrefs.GetInt("Level") == 9)
            {
                nxtBtn.SetActive(false);
            }
        }
    }
    /// <summary>
    /// After a 0.1 second delay, copies the instruction text from the first LevelManager found into
    /// the instructions label.
    /// </summary>
    IEnumerator wait()
    {
        yield return new WaitForSeconds(.1f);

        instructions.text = FindObjectOfType<LevelManager>().instructions;
    }
    public void onDone()
    {
        missionDetailBox.SetActive(false);
        GamePlay.SetActive(true);
        donePressed = true;

    }
    public void BtnRevive()
    {
        Revive = true;
    }
    public void BtnPause()
    {
        Paused = true;
        // Pausing freezes the player's rigidbody instead of changing timeScale; the Paused flag is
        // what stops the countdown in Update.
        GameObject.FindWithTag("Player").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        GamePlay.SetActive(false);
        PauseDialog.SetActive(true);
        AdManager.ShowInitAd();
    }
    public void BtnRetry()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void BtnMenu()
    {
        SceneManager.LoadScene("menu");
    }
    public void BtnNext()
    {
        // Advances the saved Level and reloads GamePlay directly, skipping the loading scene the
        // menu uses.
        PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
        SceneManager.LoadScene("GamePlay");
    }
    public void BtnResume()
    {
        GameObject.FindWithTag("Player").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        // Undoes BtnPause by unfreezing the player, and also sets timeScale back to 1.
        Time.timeScale = 1f;
        Paused = false;
        GamePlay.SetActive(true);
        PauseDialog.SetActive(false);
    }

    public IEnumerator Dialog()
    {
        // WaitForSeconds uses scaled time, so the result plays out for two seconds before the
        // dialog appears.
        yield return new WaitForSeconds(2f);
        if (LC == true)
        {
            LCDialog.SetActive(true);
            // Stops the game world behind the completion dialog and clears LC so Update's
            // completion block ends.
            Time.timeScale = 0;
            LC = false;
        }
        if (LF == true)
        {
            GODialog.SetActive(true);
            GamePlay.SetActive(false);
        }
        StopCoroutine(Dialog());
    }

    public void onRateUsNo()
    {
        rateDialog.SetActive(false);
    }
    public void onRateUsLater()
    {
        rateDialog.SetActive(false);
    }

}
