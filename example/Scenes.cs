/*
 * Builds the game's scenes out of plain objects whenever the engine loads one. Register maps each
 * name to a builder. Every builder first calls Globals, then makes its manager object and assigns
 * the fields its scripts read, using Obj, Ui, Label, Audio, Anim and Box to create the pieces.
 * MainGame is the largest: one GameManager object carries the in-game scripts, which it wires to
 * the player rig, the in-game canvas, the cutscene and six levels. Builders only create and
 * assign; Engine.LoadScene runs them while waking is held off and wakes the new objects
 * afterwards, so each Awake finds the whole scene built.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// The game's scenes, built in code as the scene files hold them: each object, name, tag, child
/// order, component and inspector value that the scripts look up. Clips and images are blank
/// placeholders.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Splash", () => { Globals(); Obj("SplashManager").AddComponent<SplashManager>(); });
        Engine.RegisterScene("PreLoading", () =>
        {
            Globals();
            Obj("PreLoadingManager").AddComponent<PreLoadingManager>().loadingImage = Ui("LoadingImage", Obj("Canvas"));
        });
        Engine.RegisterScene("MainMenu", () => { Globals(); Obj("MainMenuUIManager").AddComponent<MainMenuUIManager>(); PopupCanvas(); });
        Engine.RegisterScene("SelectLevel", () =>
        {
            Globals();
            var canvas = Obj("Canvas");
            var locks = new GameObject[6];
            // Locks are named Level1Lock to Level6Lock, so index i holds the lock of level i + 1.
            for (int i = 0; i < 6; i++) locks[i] = Ui("Level" + (i + 1) + "Lock", canvas);
            Obj("SelectLevelManager").AddComponent<SelectLevelManager>().levelLocks = locks;
            PopupCanvas();
        });
        Engine.RegisterScene("Loading", () => { Globals(); Obj("Loading").AddComponent<Loading>(); });
        Engine.RegisterScene("MainGame", MainGame);
        Engine.RegisterScene("LevelComplete", () =>
        {
            Globals();
            Obj("LevelCompleteManager").AddComponent<LevelCompleteManager>().nextButton = Ui("NextButton", Obj("Canvas"));
        });
        Engine.RegisterScene("LevelFailed", () => { Globals(); Obj("LevelFailedManager").AddComponent<LevelFailedManager>(); });
    }

    /// <summary>
    /// Position is set after parenting, as localPosition, so it is relative to the parent, or to
    /// the world for a root. Objects built inactive stay asleep, since Engine.Wake skips anything
    /// not active in the hierarchy.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Every UI piece gets an Image, which is why later code can fetch one with
    /// GetComponent&lt;Image&gt;() from any Ui object.
    /// </summary>
    static GameObject Ui(string name, GameObject parent, bool active = true)
    {
        var go = new GameObject(name);
        go.AddComponent<RectTransform>().parent = parent.transform;
        go.AddComponent<Image>();
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, GameObject parent) => Ui(name, parent).AddComponent<Text>();

    static AudioClip Clip(string name, float length = 1f) => new AudioClip(name, length);

    /// <summary>
    /// By default the source is enabled, has no clip and does not play on awake; the car and
    /// creepy-sound sources pass playOnAwake true but start disabled.
    /// </summary>
    static AudioSource Audio(GameObject go, AudioClip clip = null, bool playOnAwake = false, bool enabled = true)
    {
        var source = go.AddComponent<AudioSource>();
        source.clip = clip;
        source.playOnAwake = playOnAwake;
        source.enabled = enabled;
        return source;
    }

    /// <summary>
    /// Each clip is added under its own name, so the names given here are the strings scripts must
    /// play, such as the gun's Idle, Reload and Shoot poses.
    /// </summary>
    static Animation Anim(GameObject go, params (string name, float length)[] clips)
    {
        var anim = go.AddComponent<Animation>();
        foreach (var c in clips) anim.AddClip(new AnimationClip(c.name, c.length), c.name);
        return anim;
    }

    static BoxCollider Box(GameObject go, float x, float y, float z, bool trigger)
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        return box;
    }

    // The music, sound, global and ads objects stand in each scene; the kept copies destroy the new ones.
    static void Globals()
    {
        // The songs keep this order, Background, StopWatch, Horror, as indices 0 to 2.
        var music = Obj("MusicManager");
        music.AddComponent<MusicManager>().songs = new[] { Clip("Background", 60), Clip("StopWatch", 60), Clip("Horror", 60) };
        Audio(music);
        var sound = Obj("SoundManager");
        var sm = sound.AddComponent<SoundManager>();
        sm.ButtonSound = Clip("ButtonSound");
        sm.levelSound = Clip("LevelSound");
        sm.clownLaugh = Clip("ClownLaugh", 3);
        Audio(sound);
        Obj("GlobalGameObject").AddComponent<GlobalGameObject>();
        Obj("AdsInappManager").AddComponent<AdsInappManager>();
    }

    static void PopupCanvas()
    {
        // Both popups start inactive and must keep the names MessagePopUp and QuitPopUp, which
        // PopUpManager finds with transform.Find.
        var canvas = Obj("PopupCanvas");
        var popups = canvas.AddComponent<PopUpManager>();
        var message = Ui("MessagePopUp", canvas, false);
        // The labels are children of MessagePopUp, so they show and hide with it.
        popups.popUpHeadingText = Label("Heading", message);
        popups.popUpMessageText = Label("Message", message);
        Ui("QuitPopUp", canvas, false);
    }

    static void MainGame()
    {
        Globals();
        var manager = Obj("GameManager");
        var gm = manager.AddComponent<GameManager>();
        var fps = manager.AddComponent<FPSController>();
        var cut = manager.AddComponent<CutSceneManager>();
        // Disabled, so the engine neither starts nor updates it until something enables it.
        cut.enabled = false;
        var ui = manager.AddComponent<MainGameUIManager>();
        manager.AddComponent<MouseLook>();
        gm.accessSounds = new GameManager.AccessSounds
        {
            manageSounds = new GameManager.DifferentSounds
            {
                soundsFX = new[] { Clip("Scream", 2), Clip("LevelObjectSound", 2) },
                playerHurtFX = new[] { Clip("Hurt1"), Clip("Hurt2") }
            }
        };

        // The player: its camera with the Cube marker beside it, the hand with flashlight and gun.
        var player = Obj("Player", null, 50, 0, 0, false);
        // The player is built inactive at x 50, so neither its scripts nor its children's wake
        // with the scene.
        player.tag = "Player";
        player.AddComponent<FirstPersonController>();
        Box(player, 1, 2, 1, false);
        Audio(Obj("HurtAudio", player));
        Audio(Obj("OtherSounds", player));
        var near = Obj("PlayerTrigger", player);
        // The 1.5 by 1.5 trigger reaches 0.25 beyond the solid 1 by 1 body on each side, as (1.5 -
        // 1) / 2 = 0.25.
        Box(near, 1.5f, 2, 1.5f, true);
        near.AddComponent<CollisionDetection>();
        var eye = Obj("FirstPersonCharacter", player);
        eye.tag = "MainCamera";
        eye.AddComponent<Camera>();
        Box(eye, 0.2f, 0.2f, 0.2f, false);
        var marker = Obj("Cube", player, 0, -1, 0);
        Box(marker, 0.5f, 0.5f, 0.5f, true);
        marker.AddComponent<DeathAnim>();
        var hand = Obj("Hand", eye);
        Anim(hand, ("SwitchLight", 0.5f), ("Up", 0.5f), ("Down", 0.5f));
        hand.AddComponent<Rigidbody>().isKinematic = true;
        var flashlight = Obj("Flashlight", hand);
        flashlight.AddComponent<Light>().intensity = 3;
        // The flare starts hidden; the same object serves as both flareEffect and flarePoint
        // below.
        var flare = Obj("FlareEffect", flashlight, active: false);
        Obj("Bulb", flashlight).AddComponent<MeshRenderer>();
        // The gun starts hidden, 0.2 right, 0.2 down and 0.3 forward of the hand.
        var gunObject = Obj("Gun", hand, 0.2f, -0.2f, 0.3f, false);
        var gun = gunObject.AddComponent<FPSGun>();
        gun.anim = Anim(gunObject, ("Idle", 1), ("Reload", 1), ("Shoot", 0.3f));
        Audio(gunObject);
        gun.idlePose = "Idle";
        gun.reloadPose = "Reload";
        gun.shootPose = "Shoot";
        // Clip order matters: 0 is reload, 1 is shot, 2 is empty.
        gun.soundClip = new[] { Clip("ReloadSound"), Clip("ShotSound", 0.3f), Clip("EmptySound", 0.3f) };
        gun.totalMagazine = gun.magazine = 14;
        gun.bulletsFirePerRound = 7;
        gun.shootingPoint = Obj("ShootingPoint", gunObject);
        gun.muzzleFlash = Obj("MuzzleFlash", gunObject, active: false);
        // The reticle point lies 10 units ahead of the eye.
        gun.reticleMidPoint = Obj("Reticle", eye, 0, 0, 10);
        gun.mainEye = eye;

        // The canvas: health bar, buttons, crosshair, battery, tutorial pages, pause panel and minimap.
        var canvas = Obj("Canvas", active: false);
        ui.HealthBar = Ui("HealthBar", canvas).GetComponent<Image>();
        Label("HealthText", ui.HealthBar.gameObject).text = "100%";
        fps.lightToggle = Ui("LightToggle", canvas);
        // Index 0 is the off image, 1 the on image.
        fps.toggleImages = new[] { new Sprite { name = "LightOff" }, new Sprite { name = "LightOn" } };
        fps.switchButton = Ui("SwitchButton", canvas);
        fps.powerButton = Ui("PowerButton", canvas);
        fps.shootButton = Ui("ShootButton", canvas, false);
        fps.pickupButton = Ui("PickupButton", canvas, false);
        Ui("PauseButton", canvas);
        fps.crosshair = Ui("Crosshair", canvas).GetComponent<Image>();
        fps.hintText = Label("HintText", canvas);
        fps.BatteryRemain = Ui("BatteryRemain", canvas).GetComponent<Image>();
        fps.bloodSplash = Anim(Ui("BloodSplash", canvas), ("BloodAnim", 0.5f));
        gun.bulletText = Label("BulletText", canvas);
        gm.MinimapBg = Ui("MinimapBg", canvas);
        // The minimap background object stays active with its Image turned off; the mask object
        // itself starts inactive.
        gm.MinimapBg.GetComponent<Image>().enabled = false;
        gm.MinimapMask = Ui("MinimapMask", canvas, false);
        ui.PauseContainer = Ui("PauseContainer", canvas, false);
        var tutorial = Ui("TutorialPanel", canvas, false);
        // Only Page1 starts active (i == 1); Page2 and Page3 are hidden.
        for (int i = 1; i <= 3; i++) Ui("Page" + i, tutorial, i == 1);
        ui.TutorialPanel = tutorial.transform;
        var fading = Obj("Fading", active: false);
        Anim(Ui("FadePanel", fading), ("CanvasAnim", 1));

        fps.raycastRange = 20;
        fps.batteryLevel = 10;
        fps.fpsPlayer = player;
        fps.fpsPlayerHand = hand;
        fps.flastLight = flashlight;
        fps.fpsGun = gunObject;
        fps.flareEffect = fps.flarePoint = flare;
        // An empty array rather than null, so code walking it finds no particle systems.
        fps.ps = new ParticleSystem[0];
        gm.m_fpsgun = gun;
        gm.canvas = cut.mainCanvas = canvas;
        cut.forFading = fading;

        // Levels: the cutscene first, then Level1 to Level6, each holding its enemies and objects.
        var levels = Obj("Levels");
        gm.Levels = levels;
        // The cutscene starts inactive beneath Levels, which is active while all its children
        // start hidden.
        var cutscene = Obj("CutScene", levels, active: false);
        Anim(cutscene, ("CutSceneAnim", 8));
        var car = Obj("Car", cutscene, 100, 0, 0);
        Box(car, 2, 2, 4, false);
        Audio(car, Clip("CarEngine", 30), true, false);
        Obj("Camera", car).AddComponent<Camera>();
        Obj("Ghost", car, active: false);
        Obj("girl", car);
        // Trigger colliders on the car's path at z 20 and 40, sharing the car's x of 100 under
        // CutScene.
        foreach (var (name, z) in new[] { ("ForGhost", 20), ("ForGirl", 40) })
        {
            var trigger = Obj(name, cutscene, 100, 0, z);
            Box(trigger, 4, 2, 2, true);
            trigger.AddComponent<ghostCollider>();
        }
        Label("DialogueText", Obj("DialogueCanvas", cutscene)).gameObject.SetActive(false);
        cut.cutscene = cutscene;
        cut.car = car;
        // Found by path, so the names on the line above must stay DialogueCanvas and DialogueText.
        cut.DialogueText = cutscene.transform.Find("DialogueCanvas/DialogueText").gameObject;

        // Index n - 1 holds level n, e.g. Level3's Enemies sit at Enemies[2].
        gm.Enemies = new GameObject[6];
        gm.lvlobjs = new GameObject[6];
        for (int n = 1; n <= 6; n++)
        {
            var level = Obj("Level" + n, levels, active: false);
            Obj("SpawnPoint", level);
            var checkpoints = Obj("Checkpoints", level);
            // Each level gets two hidden checkpoints, at 20 and 40 units along z.
            Obj("Checkpoint1", checkpoints, 0, 0, 20, false);
            Obj("Checkpoint2", checkpoints, 0, 0, 40, false);
            var enemies = gm.Enemies[n - 1] = Obj("Enemies", level);
            // Level 1 gets the girl ghost with her cube and spawner; levels 2 to 6 get Ghost1 and
            // Ghost2 instead.
            if (n == 1)
            {
                // The girl starts hidden at x -15; her cube sits 20 units behind her on z.
                var girl = Obj("GirlGhost", enemies, -15, 0, 0, false);
                var cube = Obj("CubeOBJ", enemies, -15, 0, -20);
                Box(cube, 1, 1, 1, false);
                girl.tag = "girlghost";
                // A radius-5 trigger sphere around her, on top of her solid 1 by 2 by 1 box.
                girl.AddComponent<SphereCollider>().radius = 5;
                girl.GetComponent<SphereCollider>().isTrigger = true;
                Box(girl, 1, 2, 1, false);
                Audio(girl);
                Anim(girl, ("Running", 1));
                var ghost = girl.AddComponent<EnemyMovement>();
                ghost.cube = cube;
                ghost.HealthBar = Ui("GirlHealthBar", girl).GetComponent<Image>();
                Obj("GirlSpawn", level).AddComponent<Level1Girl>().girl = girl;
            }
            else
            {
                foreach (var (name, x) in new[] { ("Ghost1", -15), ("Ghost2", 15) })
                {
                    var ghost = Obj(name, enemies, x, 0, 0);
                    ghost.tag = "ghost";
                    Box(ghost, 1, 2, 1, false);
                    Anim(ghost, ("move_forward_fast", 1), ("Attack", 1), ("Hit", 0.5f), ("Death", 1));
                    ghost.AddComponent<Enemy2Movement>();
                }
            }
            // Each level's triggers line up along negative z: the scare at -6, the girl at -12,
            // the creepy sound at -18 and the punch at -24. The pickups lie ahead at z 10 and 14.
            var scare = Obj("ScareTrigger", level, 0, 0, -6);
            Box(scare, 2, 2, 2, true);
            scare.AddComponent<EnemyTrigger>();
            Obj("Scare", scare, active: false);

            var objects = Obj("LevelObjects", level);
            var shown = Obj("girl", objects, 0, 0, -12);
            Box(shown, 2, 2, 2, true);
            shown.AddComponent<levelobjs>();
            Obj("GirlFigure", objects, active: false);
            // The level's LevelObject starts hidden and is stored in lvlobjs at n - 1.
            gm.lvlobjs[n - 1] = Obj("LevelObject", level, active: false);

            var creepy = Obj("CreepySound", level, 0, 0, -18);
            Box(creepy, 2, 2, 2, true);
            Audio(creepy, Clip("Creepy", 10), true, false);
            creepy.AddComponent<creepysound>();
            var punch = Obj("Punch", level, 0, 0, -24);
            // Only a tag and a trigger box; no script is added.
            punch.tag = "punch";
            Box(punch, 2, 2, 2, true);

            foreach (var (name, z) in new[] { ("Battery", 10), ("Bullets", 14) })
            {
                var pickup = Obj(name, level, 0, 0, z);
                // Both pickups are tagged pickups and are solid, with a pickup sound and a minimap
                // item.
                pickup.tag = "pickups";
                Box(pickup, 1, 1, 1, false);
                Audio(pickup, Clip("PickupSound"));
                pickup.AddComponent<bl_MiniMapItem>();
            }
        }
    }
}
