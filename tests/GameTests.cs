/*
 * Drives the game's scripts through the host by calling their public button methods and running
 * fixed frames, then checks prefs, which objects are active and what was printed. Each test's
 * constructor sends Console output to its own StringWriter, clears prefs and starts a fresh menu,
 * so Lines and Count see only that test's output. StartLevel, Complete and Menu pair button calls
 * with Host.Run, because a scene load asked for by a script only happens at the end of a frame.
 * Active and Find see only objects that are not destroyed, and Find also skips inactive ones.
 */
using System.IO;
using System.Linq;
using admob;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Tests of each game feature, played through the host's scenes. The engine state is static, so the
/// tests of this one class run one at a time, each from a fresh menu with prefs cleared.
/// </summary>
public class GameTests
{
    readonly StringWriter log = new StringWriter();

    public GameTests()
    {
        // Output is redirected before Start so the menu's first-frame lines are captured too.
        System.Console.SetOut(log);
        // Clearing first makes the menu start as a first run, which the defaults test relies on.
        PlayerPrefs.DeleteAll();
        Program.Start();
    }

    static T Find<T>() where T : Object
    {
        return Object.FindObjectOfType<T>();
    }

    static bool Active(string name)
    {
        return Host.Objects.Any(o => o && o.activeSelf && o.name == name);
    }

    string[] Lines()
    {
        return log.ToString().Split('\n');
    }

    int Count(string start)
    {
        return Lines().Count(l => l.StartsWith(start));
    }

    static Levels StartLevel(int level)
    {
        Find<MainMenu>().BtnLevel(level);
        // 0.2 s is ten frames; the level test below already finds GamePlay loaded after three.
        Host.Run(0.2f);
        return Find<Levels>();
    }

    static Levels Complete(int level)
    {
        Levels levels = StartLevel(level);
        levels.onDone();
        levels.LC = true;
        // 2.5 s, or 125 frames, is past the point where the completion dialog appears, which comes
        // between 1 and 2.5 s after LC is set.
        Host.Run(2.5f);
        return levels;
    }

    static void Menu()
    {
        SceneManager.LoadScene("menu");
        // LoadScene only records the name; the first of these five frames loads the menu at its
        // end.
        Host.Run(0.1f);
    }

    [Fact]
    public void MenuStartWritesDefaultsOnlyOnFirstRunAndHidesOpenLevels()
    {
        string[] keys = { "Sound", "LevelLock", "Coins", "Truck2Lock", "Truck3Lock" };
        Assert.Equal(new[] { 1, 0, 0, 1, 1 }, keys.Select(PlayerPrefs.GetInt));
        Assert.Equal(1, Count("Interstitial loaded"));
        PlayerPrefs.SetInt("Sound", 0);
        PlayerPrefs.SetInt("LevelLock", 2);
        PlayerPrefs.SetInt("Truck2Lock", 0);
        Menu();
        // Values stored before the second menu start are kept, and unset ones keep their defaults.
        Assert.Equal(new[] { 0, 2, 0, 0, 1 }, keys.Select(PlayerPrefs.GetInt));
        // With LevelLock 2, buttons 1 and 2 are hidden while 3 and 9 stay shown.
        Assert.False(Active("BtnLevels1") || Active("BtnLevels2"));
        Assert.True(Active("BtnLevels3") && Active("BtnLevels9"));
    }

    [Fact]
    public void MenuButtonsSwitchDialogsAndOpenLinks()
    {
        MainMenu menu = Find<MainMenu>();
        menu.BtnPlay();
        Assert.True(Active("LevelDialog") && !Active("MenuDialog"));
        Assert.Equal(1, Count("Interstitial shown"));
        menu.BtnLBack();
        Assert.True(Active("MenuDialog") && !Active("LevelDialog"));
        menu.BtnPlay();
        menu.LevelBack();
        Assert.True(Active("MenuDialog") && !Active("LevelDialog"));
        Assert.Equal(4, Count("Sound: click"));
        menu.RefillDialog.SetActive(true);
        menu.RefillBack();
        Assert.False(Active("RefillDialog"));
        menu.Quit();
        menu.onRateUsYes();
        menu.MoreGames();
        Assert.Contains("Quit", Lines());
        Assert.Contains("Open URL: market://details?id=com.example.survivalgame", Lines());
        Assert.Contains("Open URL: ", Lines());
    }

    [Fact]
    public void SoundSettingIsStoredAndFollowedByTheListener()
    {
        Find<MainMenu>().SoundOn();
        // SoundOn stores 0 and SoundOff stores 1, and the GamePlay listener is disabled for 0 and
        // enabled for 1.
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        StartLevel(0);
        Assert.False(Find<AudioListener>().enabled);
        Menu();
        Find<MainMenu>().SoundOff();
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Equal(2, Count("Sound: click"));
        StartLevel(0);
        Assert.True(Find<AudioListener>().enabled);
    }

    [Fact]
    public void BtnLevelStartsOnlyThatLevelWithItsTimeAndMission()
    {
        Find<MainMenu>().BtnLevel(3);
        // Three frames reach GamePlay before the mission text is set; six more frames fill it in.
        Host.Run(0.06f);
        Levels levels = Find<Levels>();
        Assert.Equal(3, PlayerPrefs.GetInt("Level"));
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
        Assert.Equal(new[] { "Lvls3" }, Host.Objects.Where(o => o && o.activeSelf && o.name.StartsWith("Lvls")).Select(o => o.name));
        Assert.Equal(130, levels.Timer);
        Assert.Null(levels.instructions.text);
        Host.Run(0.12f);
        Assert.Equal("Mission 4: reach checkpoint 4 before the time runs out", levels.instructions.text);
    }

    [Fact]
    public void CountdownStartsAtOnDoneAndShowsMinutesAndSeconds()
    {
        Levels levels = StartLevel(2);
        Host.Run(1);
        Assert.Equal(130, levels.Timer);
        levels.onDone();
        // Timer holds 130 until onDone; 4.5 s later 125.5 s remain, shown as 02:05, two minutes
        // and five seconds.
        Host.Run(4.5f);
        Assert.True(Active("GamePlay") && !Active("missionDetailBox"));
        Assert.Equal("02:05", levels.TxtTimer.text);
    }

    [Fact]
    public void TimeRunningOutFailsTheLevelOnce()
    {
        Levels levels = StartLevel(0);
        levels.onDone();
        // Level 0's time is still running after 119 s and gone within 5 more; a count of 1 shows
        // the failure is logged once though frames keep running.
        Host.Run(119);
        Assert.False(Active("GODialog"));
        Host.Run(5);
        Assert.Equal(1, Count("Error: Level Failed"));
        Assert.True(Active("GODialog") && !Active("GamePlay"));
        Assert.Equal(1, Count("Interstitial shown"));
    }

    [Fact]
    public void CompletionFreezesTheCarUnlocksTheNextLevelAndStaysCompleted()
    {
        Levels levels = StartLevel(2);
        levels.onDone();
        levels.LC = true;
        // One second after LC the car is frozen and LevelLock is raised to 3, but the dialog only
        // shows by 2.5 s.
        Host.Run(1);
        Assert.Equal(RigidbodyConstraints.FreezeAll, GameObject.FindWithTag("Car").GetComponent<Rigidbody>().constraints);
        Assert.False(Active("GamePlay") || Active("LCDialog"));
        Assert.Equal(3, PlayerPrefs.GetInt("LevelLock"));
        Assert.Equal(1, Count("Interstitial shown"));
        Host.Run(1.5f);
        Assert.True(Active("LCDialog") && Active("nxtBtn"));
        // 140 s is past level 2's 130 s timer, so a failure would have shown by now.
        Host.Run(140);
        Assert.True(Active("LCDialog") && !Active("GODialog"));
    }

    [Fact]
    public void CompletionNeverLowersLevelLockNorPassesNine()
    {
        PlayerPrefs.SetInt("LevelLock", 5);
        // Completing level 9 leaves LevelLock at 5 and shows no next button; completing level 1
        // later does not lower it either.
        Complete(9);
        Assert.Equal(5, PlayerPrefs.GetInt("LevelLock"));
        Assert.False(Active("nxtBtn"));
        Menu();
        Complete(1);
        Assert.Equal(5, PlayerPrefs.GetInt("LevelLock"));
    }

    [Fact]
    public void PauseHaltsTheCountdownAndResumeUndoesIt()
    {
        Levels levels = StartLevel(0);
        levels.onDone();
        Host.Run(1);
        levels.BtnPause();
        float timer = levels.Timer;
        Host.Run(5);
        Rigidbody player = GameObject.FindWithTag("Player").GetComponent<Rigidbody>();
        // The timer stays where pausing left it through 5 s, and the player stays frozen until
        // BtnResume.
        Assert.Equal(timer, levels.Timer);
        Assert.Equal(RigidbodyConstraints.FreezeAll, player.constraints);
        Assert.True(Active("PauseDialog") && !Active("GamePlay"));
        Assert.Equal(1, Count("Interstitial shown"));
        levels.BtnResume();
        Host.Run(1);
        Assert.True(levels.Timer < timer);
        Assert.Equal(RigidbodyConstraints.None, player.constraints);
        Assert.True(Active("GamePlay") && !Active("PauseDialog"));
    }

    [Fact]
    public void AfterALevelTheDialogButtonsWork()
    {
        Levels levels = Complete(2);
        levels.rateDialog.SetActive(true);
        levels.onRateUsNo();
        Assert.False(Active("rateDialog"));
        levels.rateDialog.SetActive(true);
        levels.onRateUsLater();
        Assert.False(Active("rateDialog"));
        levels.BtnRevive();
        Assert.True(levels.Revive);
        levels.BtnNext();
        Host.Run(0.2f);
        Assert.Equal(3, PlayerPrefs.GetInt("Level"));
        levels = Find<Levels>();
        levels.BtnRetry();
        Host.Run(0.2f);
        // BtnRetry reloads the scene, so a new Levels instance is found on the same level.
        Assert.NotSame(levels, Find<Levels>());
        Assert.True(Active("Lvls3"));
        Find<Levels>().BtnMenu();
        Host.Run(0.1f);
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void OneMusicObjectLivesAcrossScenesAndIsLowerInGamePlay()
    {
        SoundManager music = Find<SoundManager>();
        StartLevel(0);
        Assert.Same(music, Find<SoundManager>());
        Assert.Equal(0.5f, music.GetComponent<AudioSource>().volume);
        Menu();
        // Each menu load builds another SoundManager, so Single shows a duplicate does not
        // survive; the predicate covers inactive objects too.
        Assert.Single(Host.Objects, o => o && o.GetComponent<SoundManager>());
    }

    [Fact]
    public void OneAdManagerShowsBannersAndInterstitials()
    {
        AdManager ads = Find<AdManager>();
        // The constructor's menu start already printed this banner.
        Assert.Contains("Banner SmartBanner at position 2: banner-placeholder-id", Lines());
        ads.ShowBanner();
        Assert.Contains("Banner Banner at position 8: banner-placeholder-id", Lines());
        Find<TestScript>().ShowAd();
        Assert.Contains("Interstitial shown: interstitial-placeholder-id", Lines());
        AdManager.ShowInitAd();
        Assert.Equal(1, Count("Interstitial shown"));
        Assert.Equal(2, Count("Interstitial loaded"));
        AdManager.LoadAd();
        Assert.True(Admob.Instance().isInterstitialReady());
        Menu();
        // As with the music, a second menu load leaves one live AdManager.
        Assert.Single(Host.Objects, o => o && o.GetComponent<AdManager>());
    }
}
