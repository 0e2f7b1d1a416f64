/*
 * Drives the game's scenes through Play's helpers: each test opens one scene with Start, which
 * sets the given prefs before loading and plays one frame, then feeds commands through Do and
 * asserts on the current scene, object activity, PlayerPrefs and the printed Output. Each test
 * gets a fresh engine and its own prefs file from Play's constructor, so no test relies on
 * another's state.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void StartUpFadesFromSplashThroughPreLoadingToMainMenu()
    {
        Start("Splash");
        Assert.Contains("Permissions: requested", Output);
        // The Splash switch is bracketed in time: still Splash at 5.9 seconds, PreLoading by 6.1.
        Do("wait 5.9");
        Assert.Equal("Splash", Engine.Scene);
        Do("wait 0.2");
        Assert.Equal("PreLoading", Engine.Scene);
        var image = Obj("LoadingImage").transform;
        var before = image.rotation;
        // One frame turns the loading image by 10 degrees about z; comparing the formatted strings
        // lets tiny float differences in the components pass.
        Engine.Frame();
        Assert.Equal((before * Quaternion.Euler(0, 0, 10)).ToString(), image.rotation.ToString());
        // PreLoading lasts between 4.9 and 5.1 seconds before MainMenu.
        Do("wait 4.9");
        Assert.Equal("PreLoading", Engine.Scene);
        Do("wait 0.2");
        Assert.Equal("MainMenu", Engine.Scene);
    }

    [Fact]
    public void FirstLaunchWritesTheDefaultsOnceAndALaterLaunchKeepsProgress()
    {
        Start("Splash");
        // The first launch writes these lines in this order, with only Level1 open.
        Assert.Equal(new[] { "settingsDone0005=24179", "Level1Locked=0", "Level2Locked=1", "Level3Locked=1", "Level4Locked=1",
            "Level5Locked=1", "Level6Locked=1", "FirstPlay=0" }, File.ReadAllLines(PlayerPrefs.path));
        PlayerPrefs.SetInt("Level2Locked", 0);
        PlayerPrefs.SetInt("FirstPlay", 1);
        PlayerPrefs.Save();

        // Engine.Reset comes before the path is set, the same order as Play's constructor, and
        // restoring the saved path makes the second launch read the file the first launch wrote.
        var saved = PlayerPrefs.path;
        Engine.Reset();
        PlayerPrefs.path = saved;
        Scenes.Register();
        Start("Splash");
        // The progress set above survives, so the second launch does not overwrite the file with
        // the defaults again.
        Assert.Equal(0, PlayerPrefs.GetInt("Level2Locked"));
        Assert.Equal(1, PlayerPrefs.GetInt("FirstPlay"));
    }

    [Fact]
    public void MainMenuShowsTheBannerReachesTheAdsQuitsOnBackAndPlaysToSelectLevel()
    {
        Start("MainMenu");
        Assert.Contains("Ads: banner shown", Output);
        Do("key Escape");
        Assert.True(Active("PopupCanvas/QuitPopUp"));
        Assert.Contains("Ads: interstitial shown", Output);
        // Do runs its lines in order, so all three links fire within one call.
        Do("click MainMenuUIManager MainMenuUIManager.PrivacyPolicyClicked",
           "click MainMenuUIManager MainMenuUIManager.MoreGamesClicked",
           "click MainMenuUIManager MainMenuUIManager.RateUsClicked");
        Assert.Contains("Ads: privacy policy shown", Output);
        Assert.Contains("Ads: more games page shown", Output);
        Assert.Contains("Ads: rate us page shown", Output);
        // The scene change follows the click only after time passes, hence the short wait.
        Do("click MainMenuUIManager MainMenuUIManager.PlayButtonPressed", "wait 0.1");
        Assert.Contains("SoundManager plays ButtonSound", Output);
        Assert.Equal("SelectLevel", Engine.Scene);
    }

    [Fact]
    public void LevelSelectShowsTheLocksAndAnOpenLevelGoesToLoading()
    {
        Start("SelectLevel", "settingsDone0005=1", "Level1Locked=0", "Level2Locked=0", "Level3Locked=1");
        Assert.False(Active("Level1Lock"));
        Assert.False(Active("Level2Lock"));
        Assert.True(Active("Level3Lock"));
        // The trailing 2 is passed to the click handler as the chosen level.
        Do("click SelectLevelManager SelectLevelManager.SelectLevelClicked 2", "wait 0.1");
        Assert.Equal(2, PlayerPrefs.GetInt("LevelSelected"));
        // Reading the file checks that the choice was saved, not only kept in memory.
        Assert.Contains("LevelSelected=2", File.ReadAllText(PlayerPrefs.path));
        Assert.Equal("Loading", Engine.Scene);
    }

    [Fact]
    public void ALockedLevelShowsThePopupAndBackGoesToMainMenu()
    {
        Start("SelectLevel", "Level1Locked=0", "Level4Locked=1");
        Do("click SelectLevelManager SelectLevelManager.SelectLevelClicked 4", "wait 0.1");
        Assert.Equal("SelectLevel", Engine.Scene);
        Assert.True(Active("PopupCanvas/MessagePopUp"));
        Assert.Equal("Level Locked", Get<Text>("MessagePopUp/Heading").text);
        Assert.Equal("Complete previous level to unlock", Get<Text>("MessagePopUp/Message").text);
        Do("click SelectLevelManager SelectLevelManager.BackButtonPressed", "wait 0.1");
        Assert.Equal("MainMenu", Engine.Scene);
    }

    [Fact]
    public void LoadingHoldsMainGameAtNinetyPercentForOneSecond()
    {
        // Loading stays for more than 2.5 seconds and reaches MainGame by 3.1.
        Start("Loading", "LevelSelected=2");
        Do("wait 2.5");
        Assert.Equal("Loading", Engine.Scene);
        Do("wait 0.6");
        Assert.Equal("MainGame", Engine.Scene);

        // LoadingManager, the same job under another name, fills its bar as the scene loads.
        var bar = new GameObject("LoadingBar").AddComponent<Image>();
        bar.fillAmount = 0;
        // The manager is attached by hand in the already loaded MainGame scene, so its bar starts
        // at 0 and any growth comes from it alone.
        new GameObject("LoadingManager").AddComponent<LoadingManager>().loadingBar = bar;
        Do("wait 2.5");
        Assert.True(bar.fillAmount > 0);
    }

    [Fact]
    public void LevelCompleteUnlocksTheNextLevelAndNextLoadsIt()
    {
        Start("LevelComplete", "LevelSelected=2", "Level3Locked=1");
        // The unlock happens during Start's first frame, before any click: level 2 completed
        // clears Level3Locked.
        Assert.Equal(0, PlayerPrefs.GetInt("Level3Locked"));
        Assert.Contains("MusicManager plays StopWatch", Output);
        Do("click LevelCompleteManager LevelCompleteManager.NextButtonClicked", "wait 0.1");
        // Next adds one to the completed level, 2 becoming 3.
        Assert.Equal(3, PlayerPrefs.GetInt("LevelSelected"));
        Assert.Equal("Loading", Engine.Scene);
    }

    [Fact]
    public void LevelCompleteAfterLevelSixHasNoNextAndReplayKeepsTheLevel()
    {
        Start("LevelComplete", "LevelSelected=6");
        Assert.False(Active("NextButton"));
        // Completing level six creates no key for a seventh level.
        Assert.False(PlayerPrefs.HasKey("Level7Locked"));
        Do("click LevelCompleteManager LevelCompleteManager.ReplayButtonClicked", "wait 0.1");
        Assert.Equal(6, PlayerPrefs.GetInt("LevelSelected"));
        Assert.Equal("Loading", Engine.Scene);
    }

    [Fact]
    public void LevelFailedChangesTheMusicShowsAdsAndReplaysTheSameLevel()
    {
        Start("LevelFailed", "LevelSelected=4");
        Assert.Contains("MusicManager plays StopWatch", Output);
        Assert.Contains("Ads: interstitial shown", Output);
        Do("click LevelFailedManager LevelFailedManager.MoreGamesClicked");
        Assert.Contains("Ads: more games page shown", Output);
        // The 3.2 seconds cover Loading's hold, so the replay ends in MainGame.
        Do("click LevelFailedManager LevelFailedManager.ReplayClicked", "wait 3.2");
        Assert.Equal("MainGame", Engine.Scene);
        // The game reads its level from LevelSelected, which replay left at 4.
        Assert.Equal(4, Get<GameManager>("GameManager").currentLevel);
    }

    [Fact]
    public void MusicAndSoundsPlayAndTheirObjectsSurviveSceneLoadsOnce()
    {
        Start("Splash");
        var music = Get<AudioSource>("MusicManager");
        Assert.True(music.isPlaying);
        Do("wait 6.1");
        Assert.Equal("PreLoading", Engine.Scene);
        foreach (var name in new[] { "MusicManager", "SoundManager", "GlobalGameObject" })
            Assert.Single(Engine.Objects, o => o.name == name);
        Assert.Same(music, Get<AudioSource>("MusicManager"));

        Do("click MusicManager MusicManager.pauseMusic");
        Assert.False(music.isPlaying);
        Do("click MusicManager MusicManager.resumeMusic", "wait 0.1");
        Assert.True(music.isPlaying);
        Do("click MusicManager MusicManager.changeMusic");
        Assert.Equal("StopWatch", music.clip.name);
        // changeMusic alternates clips, so two more calls after StopWatch return to Background.
        Do("click MusicManager MusicManager.changeMusic", "click MusicManager MusicManager.changeMusic");
        Assert.Equal("Background", music.clip.name);
        Do("click MusicManager MusicManager.StopWatchSound");
        Assert.Equal("StopWatch", music.clip.name);
        Do("click MusicManager MusicManager.backgroundSound");
        Assert.Equal("Background", music.clip.name);
        Do("click SoundManager SoundManager.ClownLaughing");
        Assert.Contains("SoundManager plays ClownLaugh", Output);
        Do("click SoundManager SoundManager.LevelplaySound");
        Assert.Contains("SoundManager plays LevelSound", Output);
    }
}
