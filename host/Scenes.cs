// The host's part: builds each scene as the editor would load it, with the objects and inspector
// values that the scripts use. Each object is named after the field that holds it.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each build method runs inside Host.Load after the old objects are gone; every new GameObject
/// adds itself to Host.Objects, so creating it is enough to place it in the scene.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The scenes in build order.
    /// </summary>
    public static readonly (string name, Action build)[] All = { ("menu", Menu), ("LoadingScene", Loading), ("GamePlay", GamePlay) };

    /// <summary>
    /// Objects made inactive here are skipped by the host's searches and frame loop, so their
    /// scripts get no Awake, Start or Update until something activates them.
    /// </summary>
    static GameObject Obj(string name, bool active = true)
    {
        GameObject obj = new GameObject(name);
        obj.SetActive(active);
        return obj;
    }

    static void Menu()
    {
        GameObject music = Obj("SoundManager");
        music.AddComponent<AudioSource>();
        music.AddComponent<SoundManager>();
        // These IDs appear in the printed banner and interstitial lines that the tests match.
        AdManager ads = Obj("AdManager").AddComponent<AdManager>();
        ads.BannerAdID = "banner-placeholder-id";
        ads.InitAdID = "interstitial-placeholder-id";
        GameObject menu = Obj("MainMenu");
        menu.AddComponent<AudioSource>();
        MainMenu main = menu.AddComponent<MainMenu>();
        // Its name gives the Sound: click lines that the tests count.
        main.BtnClick = new AudioClip { name = "click" };
        main.MenuDialog = Obj("MenuDialog");
        main.LevelDialog = Obj("LevelDialog", false);
        main.RefillDialog = Obj("RefillDialog", false);
        main.BtnSoundOn = Obj("BtnSoundOn");
        main.BtnSoundOff = Obj("BtnSoundOff");
        main.BtnLevels = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            // Button i belongs to level i, from 0 to 9.
            main.BtnLevels[i] = Obj("BtnLevels" + i);
        }
        Obj("TestScript").AddComponent<TestScript>();
    }

    static void Loading()
    {
        Obj("loadingscene").AddComponent<loadingscene>();
    }

    static void GamePlay()
    {
        Obj("SoundListner").AddComponent<AudioListener>();
        foreach (string tag in new[] { "Player", "Car" })
        {
            Obj(tag).AddComponent<Rigidbody>().gameObject.tag = tag;
        }
        Levels levels = Obj("Levels").AddComponent<Levels>();
        levels.Lvls = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            levels.Lvls[i] = Obj("Lvls" + i);
            // Missions are numbered from one, so Lvls3 holds Mission 4.
            levels.Lvls[i].AddComponent<LevelManager>().instructions = "Mission " + (i + 1) + ": reach checkpoint " + (i + 1) + " before the time runs out";
        }
        levels.instructions = Obj("instructions").AddComponent<Text>();
        levels.TxtTimer = Obj("TxtTimer").AddComponent<Text>();
        levels.missionDetailBox = Obj("missionDetailBox");
        // The GamePlay object and every dialog start hidden, while the instructions, timer,
        // mission box and next button start shown.
        levels.GamePlay = Obj("GamePlay", false);
        levels.PauseDialog = Obj("PauseDialog", false);
        levels.LCDialog = Obj("LCDialog", false);
        levels.GODialog = Obj("GODialog", false);
        levels.rateDialog = Obj("rateDialog", false);
        levels.nxtBtn = Obj("nxtBtn");
    }
}
