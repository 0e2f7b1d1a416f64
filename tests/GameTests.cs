/*
 * Drives the game through scripted steps and checks its state after them. Each test loads a level,
 * sometimes with saved preferences. It then issues commands that set fields, click handlers, press
 * keys and let seconds pass. It asserts on active objects, component values, printed output and
 * the current scene. The waits and expected numbers follow the game's own timings, speeds and
 * damage, so a changed duration or rate in a script shifts the numbers here.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

public class GameTests : Play
{
    /// <summary>
    /// Both the player controller and the game manager are read from the GameManager object.
    /// </summary>
    FPSController Fps => Get<FPSController>("GameManager");
    GameManager Gm => Get<GameManager>("GameManager");

    [Fact]
    public void ALevelAfterTheFirstIsSetUpFromItsLevelObject()
    {
        // On level 3 the cutscene object stays inactive. The player stands at once on the spawn
        // point with the canvas and minimap up. The game manager has taken its checkpoints and
        // ghosts from the Level3 object.
        Level(3);
        Assert.True(Active("Levels/Level3"));
        Assert.False(Active("Levels/Level2"));
        Assert.False(Active("Levels/CutScene"));
        Assert.Equal(Obj("Level3/SpawnPoint").transform.position.ToString(), Obj("Player").transform.position.ToString());
        Assert.True(Active("Canvas"));
        Assert.True(Active("MinimapMask"));
        Assert.True(Get<Image>("MinimapBg").enabled);
        Assert.Contains("MusicManager plays StopWatch", Output);
        Assert.Same(Obj("Level3/Checkpoints"), Gm.checkpoints);
        // Assert.Equal on sequences compares element by element, so Ghost1 must come before Ghost2
        // in enemiesList.
        Assert.Equal(new[] { "Level3/Enemies/Ghost1", "Level3/Enemies/Ghost2" }.Select(Obj), Gm.enemiesList);
        Assert.Equal(2, Gm.noOfEnemies);
        Assert.Contains("Ads: banner hidden", Output);
    }

    [Fact]
    public void LevelOneCutsceneDrivesShowsTheDialogueAndHandsOverToThePlayer()
    {
        Level(1);
        // The car's engine sound plays from the start of level 1 while the player stays hidden
        // behind the dialogue.
        var engine = Get<AudioSource>("Car");
        Assert.True(engine.isPlaying);
        Assert.True(Active("DialogueText"));
        Assert.False(Active("Player"));
        // Moving the car to z 20 shows the ghost on it, which is gone again 2.7 seconds later; at
        // z 40 the girl is hidden.
        Do("set Car Transform.position 100,0,20", "wait 0.1");
        Assert.True(Active("Car/Ghost"));
        Do("wait 2.7");
        Assert.False(Active("Car/Ghost"));
        Do("set Car Transform.position 100,0,40", "wait 0.1");
        Assert.False(Active("Car/girl"));
        Do("wait 6");
        // About six seconds on, the engine pitch has dropped below 1. Two seconds later control
        // passes to the player at the level's spawn point.
        Assert.True(engine.pitch < 1);
        Do("wait 2");
        Assert.True(Active("Player"));
        Assert.True(Active("Canvas"));
        Assert.False(Active("DialogueText"));
        Assert.True(Fps.enabled);
        Assert.Equal(Obj("Level1/SpawnPoint").transform.position.ToString(), Obj("Player").transform.position.ToString());
        Assert.False(Active("GirlGhost"));
        // The girl ghost is still hidden when the player takes over and shows within 5.6 seconds
        // after.
        Do("wait 5.6");
        Assert.True(Active("GirlGhost"));
    }

    [Fact]
    public void SkipEndsTheCutsceneAtOnce()
    {
        Level(1);
        // A skip one second into the cutscene hands over within 1.3 seconds. It stops the cutscene
        // animation and marks the cutscene as ended.
        Do("wait 1", "click GameManager CutSceneManager.CutSceneSkip", "wait 1.3");
        Assert.True(Active("Player"));
        Assert.False(Active("CutScene"));
        Assert.False(Get<Animation>("CutScene").isPlaying);
        Assert.True(Gm.isCutsceneEnd);
    }

    [Fact]
    public void TutorialPagesStepOnAndTheLastNextGivesControlBack()
    {
        // FirstPlay=0 is given as a saved preference so that the tutorial opens after the
        // cutscene.
        Level(1, "FirstPlay=0");
        Do("click GameManager CutSceneManager.CutSceneSkip", "wait 1.8");
        Assert.True(Active("TutorialPanel"));
        // The tutorial pauses the game, with time scale 0 and the controller disabled.
        Assert.Equal(0, Time.timeScale);
        Assert.False(Fps.enabled);
        Do("click GameManager MainGameUIManager.TutorialNextButtonPressed");
        Assert.False(Active("Page1"));
        Assert.True(Active("Page2"));
        // The third press on Next, on the last page, saves FirstPlay=1. The file can be read back
        // because Save writes key=value lines to PlayerPrefs.path.
        Do("click GameManager MainGameUIManager.TutorialNextButtonPressed", "click GameManager MainGameUIManager.TutorialNextButtonPressed");
        Assert.Contains("FirstPlay=1", System.IO.File.ReadAllText(PlayerPrefs.path));
        Assert.False(Active("TutorialPanel"));
        Assert.True(Fps.enabled);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PauseFreezesTimeAndResumeRestoresIt()
    {
        Level(2);
        // Pausing hides the minimap and shows an interstitial ad; resuming brings back the minimap
        // background and time scale 1.
        Do("click GameManager MainGameUIManager.PauseButtonClicked");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Active("PauseContainer"));
        Assert.False(Active("MinimapBg"));
        Assert.False(Active("MinimapMask"));
        Assert.Contains("Ads: interstitial shown", Output);
        Do("click GameManager MainGameUIManager.ResumeButtonClicked");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Active("PauseContainer"));
        Assert.True(Active("MinimapBg"));
    }

    [Fact]
    public void ReplayAndMainMenuFromPauseRestoreTime()
    {
        Level(2);
        // Pausing sets time scale to 0, so these checks show that Replay and Main Menu each set it
        // back to 1 as their scenes load.
        Do("click GameManager MainGameUIManager.PauseButtonClicked", "click GameManager MainGameUIManager.ReplayButtonClicked", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Loading", Engine.Scene);
        // The 3.2 seconds let the loading scene pass before the pause menu is used again.
        Do("wait 3.2", "click GameManager MainGameUIManager.PauseButtonClicked", "click GameManager MainGameUIManager.MainMenuButtonClicked", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("MainMenu", Engine.Scene);
    }

    [Fact]
    public void TouchSticksMoveAndTurnThePlayerAndRunHoldsRunSpeed()
    {
        Level(2);
        var player = Obj("Player").transform;
        Do("set GameManager FPSController.yValue 1", "wait 1");
        Assert.Equal(5, player.position.z, 1);
        Do("click GameManager FPSController.OnPointerDownRunningState", "wait 1", "set GameManager FPSController.yValue 0");
        Assert.Equal(15, player.position.z, 1);
        Do("set GameManager FPSController.xLook 1", "wait 0.75", "set GameManager FPSController.xLook 0");
        // With xLook at 1 for 0.75 seconds the player's forward.x reaches 1, a quarter turn to the
        // right.
        Assert.Equal(1, player.forward.x, 2);
        Do("set GameManager FPSController.yLook 1", "wait 0.25", "set GameManager FPSController.yLook 0");
        // Looking up with yLook tilts the main camera, not the player.
        Assert.True(Camera.main.transform.forward.y > 0.2f);
    }

    [Fact]
    public void FlashlightDrainsFasterWithPowerCutsOutAndSwitches()
    {
        Level(2);
        float start = Fps.batteryLevel;
        Do("wait 1");
        Assert.Equal(0.18, start - Fps.batteryLevel, 2);
        Do("click GameManager FPSController.OnPointerDownPowerFlashLight", "wait 1");
        // The second second drains 1.8, ten times the 0.18 of the first, so with power on the
        // torch drains at 1.8 a second.
        Assert.Equal(0.18 + 1.8, start - Fps.batteryLevel, 2);
        // Within 4.5 more seconds the battery runs out. The light goes to 0, the bulb renderer
        // turns off and the power button goes away.
        Do("wait 4.5");
        Assert.True(Fps.batteryDrained);
        Assert.Equal(0, Get<Light>("Flashlight").intensity);
        Assert.False(Get<MeshRenderer>("Flashlight/Bulb").enabled);
        Assert.False(Active("PowerButton"));
        // Each switch is given 1.1 seconds. The first turns the light off and shows the LightOff
        // sprite on the toggle; the second lights it again.
        Do("click GameManager FPSController.SwitchFlashLight", "wait 1.1");
        Assert.False(Get<Light>("Flashlight").enabled);
        Assert.Equal("LightOff", Get<Image>("LightToggle").sprite.name);
        Do("click GameManager FPSController.SwitchFlashLight", "wait 1.1");
        Assert.True(Get<Light>("Flashlight").enabled);
    }

    [Fact]
    public void TheLightFlickersOnlyUnderTwoAndABatteryRelightsIt()
    {
        Level(2);
        // Full intensity is 3. At battery 1.5, under two, it flickers between 1 and 1.8, and at
        // 0.1 it goes out.
        Assert.Equal(3, Get<Light>("Flashlight").intensity);
        Do("set GameManager FPSController.batteryLevel 1.5", "wait 0.1");
        Assert.InRange(Get<Light>("Flashlight").intensity, 1f, 1.8f);
        Do("set GameManager FPSController.batteryLevel 0.1", "wait 0.1");
        Assert.Equal(0, Get<Light>("Flashlight").intensity);
        // A battery pickup brings the full light back and clears the drained state.
        Do("click GameManager FPSController.PickupButtonClicked", "wait 0.1");
        Assert.Equal(3, Get<Light>("Flashlight").intensity);
        Assert.False(Fps.batteryDrained);
        Assert.True(Active("PowerButton"));
        Assert.True(Get<MeshRenderer>("Flashlight/Bulb").enabled);
    }

    [Fact]
    public void PickupsAheadAreTakenWithTheirMinimapIcons()
    {
        Level(2);
        // A green crosshair and the pickup button mark a pickup in view; the battery's minimap
        // icon exists until the battery is taken.
        Assert.Equal(Color.green.ToString(), Get<Image>("Crosshair").color.ToString());
        Assert.True(Active("PickupButton"));
        Assert.NotNull(Obj("BatteryIcon"));
        Do("click GameManager FPSController.PickupButtonClicked", "wait 0.1");
        Assert.Null(Obj("Level2/Battery"));
        Assert.Null(Obj("BatteryIcon"));
        Assert.InRange(Fps.batteryLevel, 19.5f, 20f);
        Do("click GameManager FPSController.PickupButtonClicked", "wait 0.1");
        Assert.Null(Obj("Level2/Bullets"));
        // The second pickup takes the bullets and raises the gun's magazine to 21. With nothing
        // left ahead, the button goes and the crosshair turns white.
        Assert.Equal(21, Get<FPSGun>("Gun").magazine);
        Assert.False(Active("PickupButton"));
        Assert.Equal(Color.white.ToString(), Get<Image>("Crosshair").color.ToString());
    }

    [Fact]
    public void WeaponSwitchBringsTheGunOutAndTheTorchBack()
    {
        Level(2);
        Do("click GameManager FPSController.SwitchWeapon", "wait 1.1");
        Assert.True(Active("Gun"));
        Assert.True(Fps.isGun);
        Assert.False(Fps.isTorch);
        Assert.True(Active("ShootButton"));
        Assert.False(Active("SwitchButton"));
        Assert.False(Get<Light>("Flashlight").enabled);
        Do("click GameManager FPSController.SwitchWeapon", "wait 1.1");
        Assert.False(Active("Gun"));
        Assert.True(Fps.isTorch);
        Assert.True(Active("SwitchButton"));
        Assert.True(Get<Light>("Flashlight").enabled);
    }

    [Fact]
    public void GunFiresCountsReloadsByItselfAfterTheLastRoundAndClicksWhenEmpty()
    {
        Level(2);
        // The 2.2 seconds cover the switch to the gun before shooting starts.
        Do("click GameManager FPSController.SwitchWeapon", "wait 2.2");
        var gun = Get<FPSGun>("Gun");
        var text = Get<Text>("BulletText");
        // The text reads loaded rounds / reserve. X fires one, giving 6 / 7, and R refills the gun
        // from the reserve, giving 7 / 6.
        Assert.Equal("7 / 7", text.text);
        Do("key X", "wait 0.4");
        Assert.Equal("6 / 7", text.text);
        Do("key R", "wait 1.1");
        Assert.Equal("7 / 6", text.text);
        // Holding shoot for 2 seconds empties the gun. About 1.3 seconds after the last round it
        // reloads by itself from the reserve of 6, leaving 6 / 0.
        Do("click Gun FPSGun.OnPointerDownShootPressed", "wait 2", "click Gun FPSGun.OnPointerUpShootPressed");
        Assert.Equal("0 / 6", text.text);
        Do("wait 1.3");
        Assert.Equal("6 / 0", text.text);
        // With magazine at 0, X plays the empty click instead of firing.
        Do("set Gun FPSGun.magazine 0", "key X");
        Assert.Contains("Gun plays EmptySound", Output);
    }

    [Fact]
    public void TheReserveIsShownAsZeroRatherThanBelow()
    {
        Level(2);
        // With magazine set to 3 and 7 rounds loaded, the reserve comes out below zero, and the
        // text shows 0 instead.
        Do("click GameManager FPSController.SwitchWeapon", "wait 2.2", "set Gun FPSGun.magazine 3", "wait 0.1");
        Assert.Equal("7 / 0", Get<Text>("BulletText").text);
    }

    [Fact]
    public void GhostsWakeWhenSeenChaseAttackDieAndStartTheAttackTimer()
    {
        Level(2);
        // xLook -1 for 0.75 seconds turns the player a quarter turn left to face Ghost1, which
        // wakes. Ghost2, not seen, stays asleep.
        Do("set GameManager FPSController.xLook -1", "wait 0.75", "set GameManager FPSController.xLook 0", "wait 0.1");
        var ghost = Get<Enemy2Movement>("Level2/Enemies/Ghost1");
        var other = Get<Enemy2Movement>("Level2/Enemies/Ghost2");
        Assert.True(ghost.autoAttack);
        Assert.False(other.autoAttack);
        Do("wait 3");
        // After 3 seconds the ghost has closed to between 4.5 and 5 units and has hurt the player.
        Assert.InRange(Vector3.Distance(ghost.transform.position, Obj("Player").transform.position), 4.5f, 5f);
        Assert.True(Fps.playerHealth < 100);
        // Two gun shots 0.6 seconds apart, at fifty each, kill it. The kill is counted and starts
        // the attack timer.
        Do("click GameManager FPSController.SwitchWeapon", "wait 2.2", "key X", "wait 0.6", "key X", "wait 0.1");
        Assert.False(ghost.isAlive);
        Assert.Equal(1, Gm.enemiesKilled);
        Assert.True(Gm.timerStarted);
        float health = Fps.playerHealth;
        // Within 1.6 seconds the dead ghost is removed, and it has done no more harm.
        Do("wait 1.6");
        Assert.Null(Obj("Level2/Enemies/Ghost1"));
        Assert.Equal(health, Fps.playerHealth);
        // Ghost2 still waits 13.6 seconds after the kill and is attacking by 15.6, so the timer
        // ends between the two.
        Do("wait 12");
        Assert.False(other.autoAttack);
        Do("wait 2");
        Assert.True(other.autoAttack);
    }

    [Fact]
    public void GhostsTakeTenFromTheTorchAndFiftyFromTheGunAndWakeOnlyOnLevelsTwoToFour()
    {
        Level(5);
        var ghost = Get<Enemy2Movement>("Level5/Enemies/Ghost1");
        // The same quarter turn faces a ghost on level 5, which does not wake there.
        Do("set GameManager FPSController.xLook -1", "wait 0.75", "set GameManager FPSController.xLook 0", "wait 0.1");
        Assert.False(ghost.autoAttack);
        // HealthChecker is called directly. A torch hit takes 10, from 100 to 90, and a second
        // call straight after takes nothing.
        ghost.HealthChecker();
        Assert.Equal(90, ghost.healthEnemy);
        ghost.HealthChecker();
        Assert.Equal(90, ghost.healthEnemy);
        // After 0.6 seconds, with the torch set off, the next hit counts as the gun's and takes
        // 50, from 90 to 40.
        Do("wait 0.6", "set GameManager FPSController.isTorch false");
        ghost.HealthChecker();
        Assert.Equal(40, ghost.healthEnemy);
    }

    [Fact]
    public void GirlGhostScreamsRunsToHerCubeAndVanishes()
    {
        Level(1);
        // Skipping and then waiting 7 seconds leaves time for the girl ghost to appear.
        Do("click GameManager CutSceneManager.CutSceneSkip", "wait 7");
        Assert.True(Active("GirlGhost"));
        // Strafing left for 2 seconds at walk speed 5 moves the player 10 units, which sets her
        // off.
        Do("set GameManager FPSController.xValue -1", "wait 2", "set GameManager FPSController.xValue 0");
        Assert.Contains("GirlGhost plays Scream", Output);
        Assert.True(Get<Animation>("GirlGhost").isPlaying);
        Do("wait 4.5");
        Assert.Null(Obj("GirlGhost"));
    }

    [Fact]
    public void GirlGhostTakesTorchAndGunHitsAndIsRemovedWithoutASecondKill()
    {
        Level(1);
        Do("click GameManager CutSceneManager.CutSceneSkip", "wait 7");
        var girl = Get<EnemyMovement>("GirlGhost");
        // Her bar shows health as a fraction. The torch hit takes 0.1, and the gun shot after
        // turning to her takes 0.5 more, from 0.9 to 0.4.
        girl.HealthChecker();
        Assert.Equal(0.9f, girl.HealthBar.fillAmount, 3);
        Do("click GameManager FPSController.SwitchWeapon", "wait 2.2", "set GameManager FPSController.xLook -1", "wait 0.75",
           "set GameManager FPSController.xLook 0", "key X");
        Assert.Equal(0.4f, girl.HealthBar.fillAmount, 3);
        // A second gun shot 0.6 seconds later removes her, and she counts as one kill, not two.
        Do("wait 0.6", "key X");
        Assert.Null(Obj("GirlGhost"));
        Assert.Equal(1, Gm.enemiesKilled);
    }

    [Fact]
    public void ScaresLevelObjectsCreepySoundsAndCheckpointsReactToThePlayer()
    {
        Level(2);
        // Only the first checkpoint is active at the start.
        Assert.True(Active("Level2/Checkpoints/Checkpoint1"));
        Assert.False(Active("Level2/Checkpoints/Checkpoint2"));
        // Backing up at 5 units a second for 1 second reaches the scare trigger. Its scare shows
        // and the level counts one enemy killed.
        Do("set GameManager FPSController.yValue -1", "wait 1");
        Assert.Equal(1, Gm.enemiesKilled);
        Assert.True(Active("Level2/ScareTrigger/Scare"));
        float z = Obj("Level2/ScareTrigger").transform.position.z;
        // Over 1.6 seconds the trigger object moves forward in z, and the level object appears
        // with its sound. 0.6 seconds later the trigger is removed.
        Do("wait 1.6");
        Assert.True(Obj("Level2/ScareTrigger").transform.position.z > z);
        Assert.True(Active("Level2/LevelObject"));
        Assert.Contains("OtherSounds plays LevelObjectSound", Output);
        Do("wait 0.6");
        Assert.Null(Obj("Level2/ScareTrigger"));
        Do("wait 0.6", "set GameManager FPSController.yValue 0");
        // Walking on another 0.6 seconds starts the creepy sound.
        Assert.True(Get<AudioSource>("Level2/CreepySound").isPlaying);
    }

    [Fact]
    public void CreepySoundTogglesOffOnTheNextEntry()
    {
        Level(2);
        Do("set Player Transform.position 0,0,-18", "wait 0.1", "set Player Transform.position 0,0,-30", "wait 0.1");
        Assert.True(Get<AudioSource>("Level2/CreepySound").enabled);
        Do("set Player Transform.position 0,0,-18", "wait 0.1");
        // The first entry turned the sound on and this second entry turns it off.
        Assert.False(Get<AudioSource>("Level2/CreepySound").enabled);
    }

    [Fact]
    public void HurtToZeroThePlayerFallsAndLevelFailedFollows()
    {
        Level(2);
        // At -23 the player is hit. With health at 2, a hit of two to five brings it to zero or
        // below, yet the text still shows 2%, the health before the hit.
        Do("set GameManager FPSController.playerHealth 2", "set Player Transform.position 0,0,-23", "wait 0.1");
        Assert.Equal("2%", Get<Text>("HealthBar/HealthText").text);
        // Falling hides the canvas and disables the controller. LEVEL FAILED is printed within 2
        // seconds, and the scene changes about 3.1 seconds after that.
        Assert.False(Active("Canvas"));
        Assert.False(Get<FirstPersonController>("Player").enabled);
        Do("wait 2");
        Assert.Contains("LEVEL FAILED", Output);
        Assert.Equal("MainGame", Engine.Scene);
        Do("wait 3.1");
        Assert.Equal("LevelFailed", Engine.Scene);
    }

    [Fact]
    public void AHitTakesTwoToFiveWhileTheBarShowsTheHealthBeforeIt()
    {
        Level(2);
        Do("set Player Transform.position 0,0,-23", "wait 0.1");
        // From 100, a hit of two to five leaves 95 to 98, while the bar and its text still show
        // full health.
        Assert.InRange(Fps.playerHealth, 95f, 98f);
        Assert.Equal(1, Get<Image>("HealthBar").fillAmount);
        Assert.Equal("100%", Get<Text>("HealthBar/HealthText").text);
        Assert.True(Get<Animation>("BloodSplash").isPlaying);
        Assert.True(Active("Canvas"));
    }

    [Fact]
    public void CountingEveryEnemyOfTheLevelOpensLevelCompleteOnce()
    {
        // Level2Locked=1 is given so the test can see it cleared when the level is completed.
        Level(1, "Level2Locked=1");
        // After the move to z -5 the scene is still MainGame 1.9 seconds later and is
        // LevelComplete 0.2 seconds after that.
        Do("click GameManager CutSceneManager.CutSceneSkip", "wait 1.3", "set Player Transform.position 0,0,-5", "wait 1.9");
        Assert.Equal("MainGame", Engine.Scene);
        Do("wait 0.2");
        Assert.Equal("LevelComplete", Engine.Scene);
        Assert.Equal(0, PlayerPrefs.GetInt("Level2Locked"));
        // Splitting on LEVEL COMPLETE gives two pieces only when the message is printed exactly
        // once.
        Assert.Equal(2, Output.Split("LEVEL COMPLETE").Length);
    }
}
