// The scenes and prefabs the game's code names, built the way the editor would have saved them: the
// objects the scripts look up or that carry a script, named and active as the scripts expect, with
// their inspector values. Audio clips are blank clips named after their fields; art is blank.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Register gives Engine a builder for each scene name and gives Resources each prefab by the path
/// it is loaded from. A builder creates its scene's objects one after another when that scene
/// loads, and the order of creation is relied on where the comments below say so. The small helpers
/// build named objects, add colliders that make them tappable, and fill audio fields by reflection.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Host.Start loads this scene. Its loader names "start" as both the first and the next scene.
    /// </summary>
    public const string First = "loader";

    // The coins each track holds, as many as CheckPointDetector counts as all of them.
    static readonly int[] Coins = { 2, 15, 20, 16, 17, 26, 20, 22, 23, 25, 13, 27, 26, 34, 23, 25 };

    /// <summary>
    /// Each name becomes a race scene, and its position picks the coin count from Coins. Both
    /// arrays hold 16 entries: index 0 is "tutor" with 2 coins, and index 5 is "Sand_location_5"
    /// with 26.
    /// </summary>
    public static readonly string[] Tracks =
    {
        "tutor",
        "Sand_location_1", "Sand_location_2", "Sand_location_3", "Sand_location_4", "Sand_location_5",
        "Forest_location_1", "Forest_location_2", "Forest_location_3", "Forest_location_4", "Forest_location_5",
        "City_location_1", "City_location_2", "City_location_3", "City_location_4", "City_location_5",
    };

    // The loader's server folder: GAME_BUNDLE_URL, else the sample folder beside the host.
    public static string BundleUrl
    {
        get
        {
            // The fallback is the SampleBundles folder beside the program, turned into a file URI
            // with a trailing slash. GAME_BUNDLE_URL, when present, is used exactly as given.
            return Environment.GetEnvironmentVariable("GAME_BUNDLE_URL")
                ?? new Uri(Path.Combine(AppContext.BaseDirectory, "SampleBundles") + "/").AbsoluteUri;
        }
    }

    /// <summary>
    /// Each race scene is registered under its own track name. Prefabs are registered under the
    /// paths the scripts load them by.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene(First, Loader);
        Engine.RegisterScene("start", Start);
        Engine.RegisterScene("menu", Menu);
        foreach (string track in Tracks)
        {
            string name = track;
            // Each lambda captures its own copy of the name, so loading "City_location_3" builds
            // that track with its own coin count.
            Engine.RegisterScene(name, () => Race(name));
        }
        // Each prefab is a builder handed to Engine.MakeAsset. Manager builds the object with its
        // four sound children.
        Resources.Register("Manager", Engine.MakeAsset(Manager));
        Resources.Register("ExplosionSampleCombined", Engine.MakeAsset(() => new GameObject("ExplosionSampleCombined")));
        Resources.Register("Banner/NoInet-Canvas", Engine.MakeAsset(() =>
        {
            GameObject canvas = Obj("NoInet-Canvas");
            canvas.AddComponent<CloseInetCanvas>();
            Obj("Crunch-Blocker(Clone)", canvas);
            return canvas;
        }));
        Resources.Register("Banner/MyEventSystem", Engine.MakeAsset(() => new GameObject("MyEventSystem")));
        Resources.Register("play", new Texture { name = "play" });
        Resources.Register("lock", new Texture { name = "lock" });
    }

    /// <summary>
    /// The object is parented before its position is set, so x, y and z are relative to the parent
    /// when there is one.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Returns the same object so it can be hidden inline, as the progress blocks and the
    /// NoInternet label are.
    /// </summary>
    static GameObject Inactive(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// The BoxCollider is what Host.Tappable looks for, and T is the script that receives the tap
    /// messages.
    /// </summary>
    static GameObject Button<T>(string name, GameObject parent = null) where T : Component, new()
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<BoxCollider>();
        go.AddComponent<T>();
        return go;
    }

    static UILabel Label(string name, GameObject parent = null)
    {
        return Obj(name, parent).AddComponent<UILabel>();
    }

    /// <summary>
    /// A sprite that carries only a name, used for the character art fields.
    /// </summary>
    static Sprite Blank(string name)
    {
        return new Sprite { name = name };
    }

    // Gives every AudioClip field of the script a blank clip named after the field.
    static T Clips<T>(T script) where T : MonoBehaviour
    {
        // GetFields() with no flags returns public fields only, instance and static. A private
        // AudioClip field is left without a clip, and the fields are read from T, the static type.
        foreach (FieldInfo f in typeof(T).GetFields())
        {
            if (f.FieldType == typeof(AudioClip)) f.SetValue(script, new AudioClip(f.Name));
        }
        return script;
    }

    /// <summary>
    /// The AudioSource goes on first, so the script's object already has one. Its public clip
    /// fields are filled once AddComponent returns.
    /// </summary>
    static T Sound<T>(string name, GameObject parent = null) where T : MonoBehaviour, new()
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<AudioSource>();
        return Clips(go.AddComponent<T>());
    }

    /// <summary>
    /// The splash sprite's 20 by 10 bounds are what StartSceneArt gets, and the camera sits at z
    /// -10. The loader gets its percent label, a progress sprite starting empty, the bundle URL and
    /// "start" as its next scene.
    /// </summary>
    static void Loader()
    {
        GameObject background = Obj("Background");
        SpriteRenderer art = background.AddComponent<SpriteRenderer>();
        art.sprite = new Sprite { name = "splash", bounds = new Bounds(Vector3.zero, new Vector3(20f, 10f, 0f)) };
        GameObject camera = Obj("Main Camera", null, 0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<StartSceneArt>().background = art;

        GameObject ui = Obj("UI Root");
        AssetBundlesLoadManager loader = Obj("Loader").AddComponent<AssetBundlesLoadManager>();
        loader.perc = Label("Perc", ui);
        loader.prog = Obj("Prog", ui).AddComponent<UI2DSprite>();
        loader.prog.fillAmount = 0f;
        loader.url = BundleUrl;
        // Streaming assets are used whenever GAME_STREAMING_ASSETS is set. Its value is never
        // read.
        loader.isLoadingStreamingAssets = Environment.GetEnvironmentVariable("GAME_STREAMING_ASSETS") != null;
        loader.nameSceneFirstLoad = "start";
        loader.nameSceneNextLoad = "start";

        GameObject blocks = Obj("Progress", ui);
        LoadingProgress progress = blocks.AddComponent<LoadingProgress>();
        progress.progressBlocks = new GameObject[10];
        // Ten blocks, Block1 to Block10, start hidden and sit 40 apart along x: Block1 at 0 and
        // Block10 at 360.
        for (int k = 0; k < 10; k++) progress.progressBlocks[k] = Inactive(Obj("Block" + (k + 1), blocks, k * 40));

        InternetMessage message = Obj("InternetMessage", ui).AddComponent<InternetMessage>();
        message.message = Inactive(Label("NoInternet", ui).gameObject);
        Obj("InternetChecker").AddComponent<AssetBundlesInternetChecker>();

        GameObject language = Obj("Language");
        language.AddComponent<WordsSelectLanguage>();
        language.AddComponent<Words1>();
        language.AddComponent<Words2>();
    }

    /// <summary>
    /// The start scene: an ad canvas with its menu and timer label, and FirstLoadPanel, whose
    /// UIPanel starts at alpha 0 and carries CheckFirstLoad. Two labels under the panel carry
    /// perevod.
    /// </summary>
    static void Start()
    {
        GameObject canvas = Obj("AdCanvas");
        AdAtStart ad = canvas.AddComponent<AdAtStart>();
        ad.AdMenu = Obj("AdMenu", canvas);
        ad.TimerLabel = Label("TimerLabel", ad.AdMenu);

        GameObject panel = Obj("FirstLoadPanel");
        panel.AddComponent<UIPanel>().alpha = 0f;
        panel.AddComponent<CheckFirstLoad>();

        Label("RemoveAdsLabel", panel).gameObject.AddComponent<perevod>();
        Label("RA Label", panel).gameObject.AddComponent<perevod>();
    }

    /// <summary>
    /// The menu has two sets of controls: camera screens laid out along x, and NGUI panels under UI
    /// Root. Every tappable object gets a collider and its handler script.
    /// </summary>
    static void Menu()
    {
        GameObject camera = Obj("Main Camera");
        Camera cam = camera.AddComponent<Camera>();
        camera.AddComponent<MenuCameraLook>();

        // The garage bikes, found and hidden by PlayBut before anything else wakes.
        for (int k = 1; k <= 3; k++)
        {
            // The bikes stand at x 90, the same x as CharacterScreen.
            GameObject bike = Obj("MOTORBIKE" + k, null, 90, 0, 0);
            bike.AddComponent<AudioSource>();
            bike.AddComponent<SoundController>();
        }
        Sound<SoundPlay>("Sounds");
        Sound<SoundVoice>("Voice");
        Sound<SoundAmbiencePlay>("Music");

        // The camera menu: main, options, shop, location, track and character screens.
        GameObject main = Obj("MainScreen");
        // These buttons also get a UISprite, so show reports their sprite name.
        foreach (string name in new[] { "PlayBut", "OptionsBut", "GameSettingsBut", "ShopBut" })
            Button<MenuButClick>(name, main).AddComponent<UISprite>();
        Obj("ShopButRoot", main);

        // The screens are spaced along x: options at -30, main at 0, location at 30, track at 60
        // and character at 90.
        GameObject options = Obj("OptionsScreen", null, -30);
        Button<MenuButClick>("OptBackToMainMenuBut", options);
        Button<MenuButClick>("MusicBut", options).AddComponent<UISprite>();
        Button<MenuButClick>("SoundBut", options).AddComponent<UISprite>();
        Bars(options);

        Button<MenuButClick>("ShopBackToMainMenuBut", Obj("ShopScreen"));

        GameObject location = Obj("LocationScreen", null, 30);
        foreach (string name in new[] { "BackToMainMenuBut", "LeftBut", "RightBut", "LocationSelectSubSub" })
            Button<MenuButClick>(name, location);
        GameObject center = Obj("CenterOnChild", location);
        center.AddComponent<UICenterOnChild>();
        // Each area gets a tappable lock with a UITexture, for example DesertLock under Desert.
        foreach (string name in new[] { "Desert", "Forest", "City" })
        {
            GameObject area = Obj(name, center);
            Button<MenuButClick>(name + "Lock", area).AddComponent<UITexture>();
        }

        GameObject track = Obj("TrackScreen", null, 60);
        Button<MenuButClick>("BackToLocationMenuBut", track);
        // Makes Level1But to Level5But, each with three Star and three StarSub children, plus two
        // markers per level on the track screen.
        for (int i = 1; i <= 5; i++)
        {
            GameObject level = Button<MenuButClick>("Level" + i + "But", track);
            level.AddComponent<UISprite>();
            level.AddComponent<Animation>();
            for (int j = 1; j <= 3; j++)
            {
                Obj("Level" + i + "Star" + j, level);
                Obj("Level" + i + "StarSub" + j, level);
            }
            Obj("Level" + i + "Small", track);
            // "Level" + i + i joins text, not numbers, so level 1 gets Level11Small and level 5
            // gets Level55Small.
            Obj("Level" + i + i + "Small", track);
        }

        GameObject character = Obj("CharacterScreen", null, 90);
        foreach (string name in new[] { "BackToTrackSelectBut", "BikerBut", "GrannyBut", "MadmanBut" })
            Button<MenuButClick>(name, character);
        Obj("GarageDoor", character);

        GameObject ui = Obj("UI Root");
        GameObject internet = Obj("Internet", ui);
        Button<MenuButClick>("InternetClose", internet);
        Obj("PurchaseError", ui).AddComponent<PurchaseError>();
        Label("RestoreTransaction", ui);
        Obj("Labels", ui).AddComponent<LoadLabels>();

        // The panel menu: character pick, options, levels.
        GameObject charpodl = Obj("charpodl", ui, 0, 3000);
        // Slot 0 of both arrays stays empty, so char1 to char3 and charLabel1 to charLabel3 sit at
        // indices 1 to 3.
        UILabel[] labels = new UILabel[4];
        GameObject[] pick = new GameObject[4];
        for (int k = 1; k <= 3; k++)
        {
            pick[k] = Button<UI2DSprite>("char" + k, charpodl);
            labels[k] = Label("charLabel" + k, charpodl);
        }
        GameObject top = Obj("topChar", charpodl);
        top.AddComponent<UI2DSprite>();
        // The chars scripts are added in a second loop, after all three buttons exist, so pick[3]
        // is already set when the first script is filled. Every script gets the same three
        // buttons, labels, topChar and nine sprites.
        for (int k = 1; k <= 3; k++)
        {
            chars c = pick[k].AddComponent<chars>();
            c.char1 = pick[1]; c.char2 = pick[2]; c.char3 = pick[3];
            c.lab1 = labels[1]; c.lab2 = labels[2]; c.lab3 = labels[3];
            c.topChar1 = top;
            c.char1_1 = Blank("char1_1"); c.char1_2 = Blank("char1_2");
            c.char2_1 = Blank("char2_1"); c.char2_2 = Blank("char2_2");
            c.char3_1 = Blank("char3_1"); c.char3_2 = Blank("char3_2");
            c.topChar1_1 = Blank("topChar1_1"); c.topChar1_2 = Blank("topChar1_2"); c.topChar1_3 = Blank("topChar1_3");
        }
        Button<select_char>("select_char", ui).GetComponent<select_char>().charpodl = charpodl;

        // Like charpodl and levels_podl, this panel starts at y 3000.
        GameObject optpodl = Obj("optpodl", ui, 0, 3000);
        Button<options_open>("options_open", ui).GetComponent<options_open>().optpodl = optpodl;
        Button<options_close>("options_close", optpodl).GetComponent<options_close>().optpodl = optpodl;

        Button<openlvls>("openlvls", ui);
        GameObject levels = Obj("levels_podl", ui, 0, 3000);
        Button<lvlsback>("lvlsback", levels);
        // Three grids, one per world, each with the camera and its location number, 1 to 3. Button
        // names join the world and the level number, so Grid2 holds Level21But to Level25But.
        for (int world = 1; world <= 3; world++)
        {
            GameObject grid = Obj("Grid" + world, levels);
            grid.AddComponent<UIGrid>();
            GridValue value = grid.AddComponent<GridValue>();
            value.camera = cam;
            value.location = world;
            for (int n = 1; n <= 5; n++)
            {
                GameObject but = Button<LevelLoad>("Level" + world + n + "But", grid);
                but.AddComponent<UI2DSprite>();
                // Star names use only the level number, so Level1Star1 appears once in each grid.
                for (int star = 1; star <= 3; star++) Obj("Level" + n + "Star" + star, but);
            }
        }
    }

    /// <summary>
    /// Used by both the menu options and the race pause screen. The bars are siblings of Navigation
    /// under the same parent, not its children.
    /// </summary>
    static void Bars(GameObject parent)
    {
        Navigation navigation = Obj("Navigation", parent).AddComponent<Navigation>();
        navigation.musicBar = Obj("MusicBar", parent).AddComponent<UISlider>();
        navigation.soundBar = Obj("SoundBar", parent).AddComponent<UISlider>();
    }

    /// <summary>
    /// The Manager prefab has four children, each with an AudioSource and a sound script whose
    /// public clips are filled.
    /// </summary>
    static GameObject Manager()
    {
        GameObject manager = Obj("Manager");
        Sound<SoundPlay>("SoundPlay", manager);
        Sound<SoundVoice>("SoundVoice", manager);
        Sound<SoundCrowdPlay>("SoundCrowdPlay", manager);
        Sound<SoundBike>("SoundBike", manager);
        return manager;
    }

    /// <summary>
    /// Indexed 1 to 3 like the bikes, with slot 0 unused. BIKER gives the child biker_animated and
    /// the ragdoll BIKER_RAGDOLL.
    /// </summary>
    static readonly string[] Riders = { "", "BIKER", "BABUSHKA", "TRAVOR" };

    /// <summary>
    /// scene must be one of Tracks. Otherwise Array.IndexOf returns -1 and the Coins lookup throws.
    /// </summary>
    static void Race(string scene)
    {
        // The bikes come first: MOTORBIKE1 makes the Manager in its Awake, before ReplayBut hides
        // the bikes that were not chosen.
        CheckPointDetector[] detectors = new CheckPointDetector[4];
        // Three bikes stand at z -5. Each gets the physics, checkpoint, tilt and sound scripts,
        // six body parts, and a rider with its collider and Animator.
        for (int k = 1; k <= 3; k++)
        {
            GameObject bike = Obj("MOTORBIKE" + k, null, 0, 0, -5);
            bike.AddComponent<BoxCollider>();
            bike.AddComponent<Rigidbody>().mass = 400f;
            bike.AddComponent<AudioSource>();
            detectors[k] = bike.AddComponent<CheckPointDetector>();
            bike.AddComponent<BikeTilt>();
            bike.AddComponent<SoundController>();
            Obj("FrontWheelBody", bike, 0, 0.3f, 0.8f);
            Obj("RearWheelBody", bike, 0, 0.3f, -0.8f);
            Obj("BikeBody", bike, 0, 0.6f, 0);
            Obj("ForkBody", bike, 0, 0.7f, 0.6f);
            Obj("Afterburner1", bike, -0.2f, 0.5f, -1f);
            Obj("Afterburner2", bike, 0.2f, 0.5f, -1f);
            GameObject rider = Obj(Riders[k].ToLower() + "_animated", bike, 0, 1f, 0);
            rider.AddComponent<BoxCollider>();
            rider.AddComponent<Animator>();
            rider.AddComponent<CharacterBodyCollision>();
            Obj(Riders[k] + "_RAGDOLL", bike, 0, 1f, 0);
        }

        GameObject road = Obj("Track");
        Obj("Ground", road, 0, -1, 350).AddComponent<BoxCollider>();
        Obj("StartCheckPoint", road, 0, 0, 0).AddComponent<BoxCollider>();
        // Checkpoints sit 100 apart, from z 100 to 600, between the start at 0 and the finish at
        // 700. The ground's centre at z 350 is halfway along.
        for (int k = 1; k <= 6; k++) Obj("CheckPoint" + k, road, 0, 0, 100 * k).AddComponent<BoxCollider>();
        Obj("FinishCheckPoint", road, 0, 0, 700).AddComponent<BoxCollider>();
        // Coins sit 15 apart from z 10. Sand_location_1 has 15 coins, so they run from z 10 to 10
        // + 15 × 14 = 220.
        for (int k = 0; k < Coins[Array.IndexOf(Tracks, scene)]; k++) Obj("Coin", road, 0, 1, 10 + 15 * k).AddComponent<BoxCollider>();
        GameObject nitro = Obj("Nitro", road, 0, 1, 50);
        nitro.AddComponent<BoxCollider>();
        nitro.AddComponent<Animation>();
        // All ten of these triggers sit together at z 300.
        foreach (string name in new[] { "FallingDoska", "FallingOpora", "FallingConstr", "FallingBarrel",
            "CheeringPoint", "LaughPoint", "OhPoint", "WowPoint", "YeahPoint", "FinishYeahPoint" })
            Obj(name, road, 0, 0, 300).AddComponent<BoxCollider>();
        // The barrel is tappable, carries BarrelExplode and sits at z 400.
        Button<BarrelExplode>("Barrel", road).transform.localPosition = new Vector3(0, 0, 400);

        GameObject camera = Obj("Race Camera", null, 7, 4, -6);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraLook>();
        Sound<SoundAmbiencePlay>("Music");
        Sound<SoundCrowdLoop>("Crowd");

        GameObject ui = Obj("UI Root");
        // The line sits at y 300, and its texture fill starts at 0. prog1 to prog6 sit at x 70 to
        // 420.
        GameObject progressLine = Obj("ProgressLine", ui, 0, 300);
        progressLine.AddComponent<UITexture>().fillAmount = 0f;
        Obj("BikeMini", progressLine).AddComponent<UI2DSprite>();
        for (int k = 1; k <= 6; k++) Obj("prog" + k, progressLine, 70 * k).AddComponent<UI2DSprite>();
        // All three detectors share this one progress line.
        for (int k = 1; k <= 3; k++) detectors[k].progressLine = progressLine;
        Label("TimeLabel", ui);
        Label("CoinsLabel", ui);
        GameObject temno = Obj("temno", ui);
        // An alpha of 1 out of 255 leaves this black sprite almost fully transparent.
        temno.AddComponent<UI2DSprite>().color = new Color32(0, 0, 0, 1);
        GameObject lose = Obj("LoseLabel1", ui);
        // LoseLabel1 starts at zero scale, with its Animation and TweenRotation disabled.
        lose.transform.localScale = Vector3.zero;
        lose.AddComponent<UILabel>();
        lose.AddComponent<perevod>();
        lose.AddComponent<Animation>().enabled = false;
        lose.AddComponent<TweenRotation>().enabled = false;

        // The back buttons before PauseBut, so one Escape is not both opened and closed in a frame.
        GameObject pause = Obj("PauseSub", ui);
        // Each pause control is a GameButClick button with a texture and a sprite.
        foreach (string name in new[] { "PauseBackToGameBut", "PauseExitBut", "PauseRetryBut", "MusicBut", "SoundBut" })
            Control(name, pause).AddComponent<UISprite>();
        Obj("PauseReplay", pause).AddComponent<UITexture>();
        Bars(pause);
        // This button and ReplayBut2 start at y 2000.
        Control("ShopBackToGameBut", ui).transform.localPosition = new Vector3(0, 2000, 0);

        GameObject go = Control("GoBut", ui);
        go.AddComponent<TweenScale>();
        Mark(Obj("arrow", go));
        Control("StopBut", ui);
        foreach (string tilt in new[] { "LeftTiltBut", "RightTiltBut" })
        {
            // Each tilt button holds an oval: a faint sprite with an Animator and with its scale
            // and alpha tweens disabled.
            GameObject oval = Obj("oval", Control(tilt, ui));
            oval.AddComponent<UI2DSprite>().color = new Color32(255, 255, 255, 1);
            oval.AddComponent<TweenScale>().enabled = false;
            oval.AddComponent<TweenAlpha>().enabled = false;
            oval.AddComponent<Animator>();
        }
        Mark(Obj("kvad", Control("ReplayBut", ui)));
        Control("PauseBut", ui);
        Control("ReplayBut2", ui).transform.localPosition = new Vector3(0, 2000, 0);

        GameObject result = Obj("ResultSub", ui);
        // Star1 to Star3 sit at x -100, 0 and 100.
        for (int k = 1; k <= 3; k++) Obj("Star" + k, result, 100 * (k - 2));
        Label("PreciousLabel", result);
        // The result buttons' TweenScale components start disabled.
        foreach (string name in new[] { "NextBut", "ExitBut", "RetryBut" })
            Control(name, result).AddComponent<TweenScale>().enabled = false;

        GameObject internet = Obj("Internet", ui);
        Control("InternetClose", internet);
        Obj("PurchaseError", ui).AddComponent<PurchaseError>();
        Obj("Labels", ui).AddComponent<LoadLabels>();
    }

    // A race button: a textured, tappable widget run by GameButClick.
    static GameObject Control(string name, GameObject parent)
    {
        GameObject go = Button<GameButClick>(name, parent);
        go.AddComponent<UITexture>();
        return go;
    }

    // A tutorial highlight: a faint sprite with its attention animation.
    static void Mark(GameObject go)
    {
        // White with alpha 1 out of 255, so the mark starts barely visible.
        go.AddComponent<UI2DSprite>().color = new Color32(255, 255, 255, 1);
        go.AddComponent<Animation>();
    }
}
