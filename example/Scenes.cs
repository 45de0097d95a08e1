// The scenes and prefabs of the example, built in code from the game's scripts with their public fields set as
// a scene sets them, and blank placeholder art and sounds. One layout serves every level.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using XmlLanguage;

/// <summary>
/// Builds each scene in code when SceneManager loads its index. Register must run first, because
/// the scenes use the sprites, sound and prefabs it makes.
/// </summary>
public static class Scenes
{
    // Layers: 8 pillars and hazards the arrow meets, 9 arrows, 10 the goal, 11 Cupid, 12 the trajectory tab.
    const int PillarLayer = 1 << 8, GoalLayer = 1 << 10;
    /// <summary>
    /// Scene indices follow the order of Register: 0 is the main menu, 1 the level selection, and 2
    /// to 6 are levels 1 to 5. That makes StarMenu 7 and Intro, the first demo scene, 8.
    /// </summary>
    public const int Levels = 5, StarMenu = Levels + 2, Intro = Levels + 3;

    /// <summary>The ad units AdManager asks for: $ADMOB_VIDEO_ID and $ADMOB_INTERSTITIAL_ID, empty by default.</summary>
    public static string VideoAdId = Environment.GetEnvironmentVariable("ADMOB_VIDEO_ID") ?? "";
    public static string InterstitialAdId = Environment.GetEnvironmentVariable("ADMOB_INTERSTITIAL_ID") ?? "";

    /// <summary>
    /// Placeholders made in Register and shared by every scene. Blank fills empty rune and tile
    /// slots, locked is the starting sprite of each level tile, and sound is the clip behind every
    /// audio field set here.
    /// </summary>
    static Sprite blank, locked;
    static AudioClip sound;
    /// <summary>
    /// Prefabs made once in Register and given to script fields as references.
    /// </summary>
    static GameObject levelManager, arrow, heartShot, talisman, unusedRune, pillarButton, runeSlot;

    public static void Register()
    {
        blank = new Sprite { name = "Blank" };
        locked = new Sprite { name = "Locked" };
        sound = new AudioClip { name = "Blank" };
        // Registers a sprite under Icons/ for each of the four listed names and for every Pillars
        // name, so a lookup by any of these finds one.
        foreach (string id in new[] { "Split", "Charge", "Ghost", "Redirect" }.Concat(Enum.GetNames(typeof(Pillars))))
            Resources.assets["Icons/" + id] = new Sprite { name = id };
        // Each Pillars value gets the prefab that PillarPrefab builds, stored under Pillars/ and
        // the value's name.
        foreach (Pillars kind in Enum.GetValues(typeof(Pillars)))
            Resources.assets["Pillars/" + kind] = PillarPrefab(kind);

        // The SaveSystem is added first so that ScoreManager can be given it, and ScoreManager
        // before LevelManager for the same reason.
        levelManager = Prefab("LevelManager");
        var save = levelManager.Add<SaveSystem>(s => { s.emptyAbilityRune = blank; s.emptyPillarRune = blank; });
        var score = levelManager.Add<ScoreManager>(s => s.playerSave = save);
        levelManager.Add<XMLAbilityManager>();
        levelManager.Add<XMLPillarManager>();
        levelManager.Add<LevelManager>(l => l.scoreManager = score);

        // The arrow is a 1 by 0.3 box on layer 9 with the tag Arrow. Its Tip child sits 0.5 units
        // ahead of the centre, at the front edge of the box.
        arrow = Prefab("Arrow").Box(1, 0.3f, 9, "Arrow");
        arrow.Add<Rigidbody2D>();
        arrow.Add<Arrow>(a => { a.collidableMask = PillarLayer; a.tip = Obj("Tip", arrow.transform, 0.5f).transform; });
        heartShot = Prefab("HeartShot").Box(0.6f, 0.6f, 9, "HeartShot");
        heartShot.Add<Rigidbody2D>();
        heartShot.Add<HeartShot>();
        talisman = Prefab("Talisman");
        // The Image is added inside the setter, once the script exists. A click then calls
        // RemoveFromQueue with no argument.
        talisman.Clicks<Talismon>("RemoveFromQueue", null, t => t.image = talisman.Add<Image>());
        unusedRune = Prefab("UnusedRune");
        unusedRune.Clicks<UnusedAbilityRune>("OnClick", null, u => { u.runeImage = unusedRune.Add<Image>(); u.count = Label("Count", unusedRune.transform); });
        pillarButton = Prefab("PillarButton");
        pillarButton.Add<Image>();
        pillarButton.Clicks<PillarButton>("OnClick");
        runeSlot = Prefab("RuneSlot");
        // The slot's icon is a child object, and its GameObject rather than its Image is handed to
        // the script.
        runeSlot.Clicks<RuneSlot>("OnClick", null, r => r.rune1 = Obj("Icon", runeSlot.transform).Add<Image>().gameObject);

        // This registration order fixes the indices used by LoadButton, by the "2" of PlayFirst
        // and by the constants above.
        Engine.scenes.Add(("MainMenu", MainMenu));
        Engine.scenes.Add(("LevelSelection", LevelSelection));
        // The names run from Level1 to Level5, at indices 2 to 6.
        for (int i = 1; i <= Levels; i++) Engine.scenes.Add(("Level" + i, Level));
        Engine.scenes.Add(("StarMenu", StarScreen));
        Engine.scenes.Add(("GA FREE - Demo00 (960x600px)", Demo));
        // The second demo scene holds only a camera and a Back button that loads scene 0.
        Engine.scenes.Add(("GA FREE - Demo01 (960x600px)", () => { Camera(); LoadButton("Back", Canvas(), 0); }));
    }

    /// <summary>
    /// SetParent with false keeps the local transform, so x and y are offsets from the parent, or
    /// world coordinates when there is no parent. z is always 0.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    /// <summary>
    /// Prefabs go through Engine.Asset instead of being built inside a scene.
    /// </summary>
    static GameObject Prefab(string name) => Engine.Asset(new GameObject(name));

    /// <summary>
    /// The setter runs as soon as the component is added, before the next one is. A setter can
    /// therefore refer to components already on the object, or add more of them.
    /// </summary>
    static T Add<T>(this GameObject go, Action<T> set = null) where T : Component, new()
    {
        T c = go.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    /// <summary>
    /// Sets the layer and tag first, then adds a 2D box collider of the given size centred on the
    /// object.
    /// </summary>
    static GameObject Box(this GameObject go, float width, float height, int layer = 0, string tag = "Untagged")
    {
        go.layer = layer;
        go.tag = tag;
        go.Add<BoxCollider2D>(c => c.size = new Vector2(width, height));
        return go;
    }

    /// <summary>
    /// The target is stored as it is when the scene is built, so passing AdManager.s stores
    /// whatever that field holds at that moment.
    /// </summary>
    static GameObject Clicks(this GameObject go, Component target, string method, string argument = null)
    {
        go.Add<Button>(b => { b.target = target; b.method = method; b.argument = argument; });
        return go;
    }

    /// <summary>A button whose click calls a method of its own script.</summary>
    static T Clicks<T>(this GameObject go, string method, string argument = null, Action<T> set = null) where T : Component, new()
    {
        // The script is added and set up before the Button that points at it.
        T target = go.Add(set);
        go.Clicks(target, method, argument);
        return target;
    }

    static Text Label(string name, Transform parent, string text = "") => Obj(name, parent).Add<Text>(t => t.text = text);
    /// <summary>
    /// Three black images, Star1 to Star3. They are used for both the star rows and the heart rows.
    /// </summary>
    static Image[] Stars(Transform parent) => Enumerable.Range(1, 3).Select(i => Obj("Star" + i, parent).Add<Image>(s => s.color = Color.black)).ToArray();
    /// <summary>
    /// A root object named Canvas. Game.Show leaves out the positions of everything under it.
    /// </summary>
    static Transform Canvas() => Obj("Canvas").transform;

    /// <summary>
    /// Tagged MainCamera so that Camera.main finds it. It sits at z -10, in front of the z 0 plane
    /// where the scene objects are placed.
    /// </summary>
    static Camera Camera()
    {
        var go = Obj("Main Camera", null, 0, 0);
        go.tag = "MainCamera";
        go.transform.position = new Vector3(0, 0, -10);
        go.Add<AudioSource>();
        return go.Add<Camera>(c => c.orthographicSize = 18);
    }

    /// <summary>
    /// The scene index is stored as text and converted to the parameter type of LoadSceneByIndex
    /// when the button is clicked.
    /// </summary>
    static void LoadButton(string name, Transform parent, int scene) =>
        Obj(name, parent).Clicks<LoadSceneOnClick>("LoadSceneByIndex", scene.ToString(), l => l.buttonPress = sound);

    /// <summary>A pillar prefab: the root, its pillar script on child 0 and the PillarTop colliders it bounces with.</summary>
    static GameObject PillarPrefab(Pillars kind)
    {
        // The root carries the kind's name, and its child "Pillar" holds the script. Portals
        // rename that child below.
        GameObject root = Prefab(kind.ToString()), pillar = Obj("Pillar", root.transform);
        // Every part the arrow bounces off is a Top on layer 8 with the tag PillarTop.
        GameObject Top(Transform parent, float w, float h, float y = 0) => Obj("Top", parent, 0, y).Box(w, h, 8, "PillarTop");
        switch (kind)
        {
            case XmlLanguage.Pillars.Default:
                pillar.Add<DefaultPillarController>();
                Top(pillar.transform, 1, 4);
                break;
            case XmlLanguage.Pillars.Impact:
                pillar.Add<ImpactController>(c => c.collidable = PillarLayer);
                Top(pillar.transform, 1, 4);
                // The Stop is a larger box, 1.6 by 4.6 against the top's 1 by 4, and stays on the
                // default layer with the tag Untagged.
                Obj("Stop", pillar.transform).Box(1.6f, 4.6f).Add<ImpactPillarStop>();
                break;
            case XmlLanguage.Pillars.Portal:
                pillar.name = "Portal";
                pillar.Add<PortalPillar>();
                // The two ends are built in a loop. PortalIn sits 3 units below and is turned 90
                // degrees; PortalOut sits 3 units above and is turned -90. Each has a flat 2 by
                // 0.5 top.
                for (int end = 0; end < 2; end++)
                {
                    GameObject portalEnd = Obj(end == 0 ? "PortalIn" : "PortalOut", pillar.transform, 0, end == 0 ? -3 : 3);
                    portalEnd.transform.localRotation = Quaternion.Euler(0, 0, end == 0 ? 90 : -90);
                    portalEnd.Add<PortalController>();
                    Top(portalEnd.transform, 2, 0.5f);
                }
                break;
            case XmlLanguage.Pillars.Spring:
                // The spring is tilted 45 degrees. Its 1 by 3.5 body is itself a Top, renamed
                // Body, and a second flat top sits 2 units up.
                pillar.transform.localRotation = Quaternion.Euler(0, 0, 45);
                Transform body = Top(pillar.transform, 1, 3.5f).transform;
                body.name = "Body";
                Top(pillar.transform, 2, 0.5f, 2);
                // The Animator is added inside the setter, so it sits on the same pillar object as
                // the controller.
                pillar.Add<SpringController>(c => { c.ani = pillar.Add<Animator>(); c.body = body; });
                break;
            default:
                // Wall_Metal gets its own script; every other kind that reaches this branch gets
                // Wall_Wood. Both get a 1 by 6 top.
                if (kind == XmlLanguage.Pillars.Wall_Metal) pillar.Add<Wall_Metal>();
                else pillar.Add<Wall_Wood>();
                Top(pillar.transform, 1, 6);
                break;
        }
        // Looks for a Pillar script on the pillar object and on its direct children, and gives
        // each one found the placeholder sounds.
        foreach (Pillar p in new[] { pillar }.Concat(pillar.transform.Cast<Transform>().Select(t => t.gameObject)).Select(g => g.GetComponent<Pillar>()).Where(p => p != null))
        {
            p.defaultSound = sound;
            p.abilitySound = sound;
        }
        return root;
    }

    static void MainMenu()
    {
        Camera();
        // The main menu's StartLevelManager receives the prefab that carries the save, score and
        // XML managers.
        Obj("StartLevelManager").Add<StartLevelManager>(s => s.levelManager = levelManager);
        Obj("AudioManager").Add<AudioManager>();
        // The banner unit is the fixed text "banner", while the video units come from the
        // environment values above.
        Obj("AdManager").Add<AdManager>(a =>
        {
            a.bannerID_Android = "banner";
            a.videoID_Android = VideoAdId;
            a.nonRewardVideoID_Android = InterstitialAdId;
        });
        Transform canvas = Canvas();
        // Play loads index 1, the level selection, and Intro loads the first demo scene.
        LoadButton("Play", canvas, 1);
        LoadButton("Intro", canvas, Intro);
        Obj("Quit", canvas).Clicks<ApplicationManager>("Quit");
        Label("NewUpgrades", canvas, "New upgrades!").gameObject.Add<NewUpgradeAlert>();
    }

    static void LevelSelection()
    {
        Camera();
        Transform canvas = Canvas(), groups = Obj("LevelGroups", canvas).transform;
        // One clip serves all three GUI sounds. The level groups field points at the container
        // that holds Group1.
        var gui = Obj("LevelSelectionGUIManager").Add<LevelSelectionGUIManager>(g =>
        {
            g.mainMenu = g.loadLevel = g.tabButtons = sound;
            g.levelGroups = groups;
        });
        Obj("MainMenu", canvas).Clicks(gui, "MainMenu");
        // The "2" is the scene index of Level1, which the click converts to the method's parameter
        // type.
        Obj("PlayFirst", canvas).Clicks(gui, "LoadLevelBySceneNumber", "2");
        Obj("RemoveBanner", canvas).Clicks(AdManager.s, "RemoveBanners");
        Label("TotalStars", canvas).gameObject.Add<StarDisplayUpdater>();

        // All five tiles sit in one Tiles object under Group1.
        Transform tiles = Obj("Tiles", Obj("Group1", groups).transform).transform;
        for (int i = 1; i <= Levels; i++)
        {
            GameObject tile = Obj("Tile" + i, tiles);
            // Each tile starts with the locked sprite. LockTile is given the blank sprite and the
            // tile's number label.
            tile.Add<Image>(t => t.sprite = locked);
            Text number = Label("Number", tile.transform);
            GameObject stars = Obj("Stars", tile.transform);
            // Each tile has a star row and a heart row, built by the same Stars helper.
            stars.Add<HS_StarDisplay>(h => h.stars = Stars(stars.transform));
            GameObject hearts = Obj("Hearts", tile.transform);
            hearts.Add<LevelHeartDisplay>(h => h.hearts = Stars(hearts.transform));
            tile.Clicks<LockTile>("LoadLevel", null, l => { l.blankTile = blank; l.levelNumber = number; l.buttonSound = sound; });
        }

        GameObject reward = Obj("StarReward", canvas);
        reward.Clicks<StarReward>("OnClick", null, r =>
        {
            // The level label starts at Levels, that is "5", and the reward text at "+5 bundles".
            r.level = Label("Level", reward.transform, Levels.ToString());
            r.rewardText = Label("RewardText", reward.transform, "+5 bundles");
            r.starProgressText = Label("Progress", reward.transform);
            r.rewardLocked = Obj("Locked", reward.transform);
            r.arrows = Obj("Arrows", reward.transform);
        });

        // Only the Abilities tab starts active. The three tab buttons pass 0, 1 and 2 to
        // SwitchTab.
        GameObject book = Obj("RuneBook", canvas), tabs = Obj("Tabs", book.transform);
        var holder = book.Add<ShopTabHolder>(h => h.upgradeHolder = tabs.transform);
        Obj("Abilities", tabs.transform).Add<RuneAbility_GUI>(r => r.runeSlot = runeSlot);
        Obj("Pillars", tabs.transform).Add<RunePillar_GUI>(r => r.runeSlot = runeSlot).gameObject.SetActive(false);
        Obj("Items", tabs.transform).SetActive(false);
        for (int i = 0; i < 3; i++) Obj("Tab" + i, book.transform).Clicks(holder, "SwitchTab", i.ToString());
        GameObject descriptions = Obj("Descriptions", canvas);
        descriptions.Clicks<DescriptionsManager>("OnClick", null, d => d.descriptive = Label("Description", descriptions.transform));
    }

    static void Level()
    {
        Camera cam = Camera();
        // The camera controller is handed to GameManager below, which uses it for panning, zooming
        // and resetting.
        var cameraCtrl = cam.gameObject.Add<CameraController>(c => c.orthoZoomSpeed = 1);
        cam.gameObject.Add<CameraAspectRatio>();

        // Cupid is a 2 by 3 box on layer 11, at the far left of the level at (-20, -5).
        GameObject cupid = Obj("Cupid", null, -20, -5).Box(2, 3, 11);
        Transform pivot = Obj("Pivot", cupid.transform).transform;
        GameObject bow = Obj("Bow", pivot, 1);
        // The bow sits 1 unit out from the pivot and the release point 1 unit beyond it. Both turn
        // with the pivot.
        Transform release = Obj("ReleasePoint", bow.transform, 1).transform;
        // The trajectory tab sits 12 units behind the pivot on layer 12, so it turns with the bow.
        GameObject tab = Obj("TrajectoryTab", pivot, -12).Box(1, 1, 12);
        tab.Add<LineRenderer>();
        tab.Add<TrajectoryTabHandler>(t => t.releasePoint = release);
        // A root object, not under the bow. It carries an Arrow marked deadArrow, which
        // TrajectoryLine uses as the body it plots with.
        GameObject body = Obj("TrajectoryBody");
        body.Add<Rigidbody2D>();
        bow.Add<LineRenderer>();
        // The trajectory line collides with pillars and the goal, while its plotting body and the
        // real arrow use the pillar layer only.
        bow.Add<TrajectoryLine>(t => { t.collidable = PillarLayer | GoalLayer; t.linePosBody = body.Add<Arrow>(a => { a.deadArrow = true; a.collidableMask = PillarLayer; }); });
        bow.Add<Bow>(b =>
        {
            b.arrowPrefab = arrow;
            b.releasePoint = release;
            b.collidable = PillarLayer;
            b.shootSound = sound;
            b.trajectoryTab = tab;
            b.arrowsAvailable = 1;
        });
        var player = cupid.Add<CupidController>(c => c.bow = bow);
        // Selectable layers are 8 for pillars, 11 for Cupid and 12 for the trajectory tab, the
        // layers GameManager tests a starting touch against.
        Obj("GameManager").Add<GameManager>(g => { g.Player = player; g.CameraCtrl = cameraCtrl; g.selectable = PillarLayer | 1 << 11 | 1 << 12; });

        // The goal is a 2 by 4 box on layer 10 with the tag Goal, at the far right at (25, -5).
        Obj("Goal", null, 25, -5).Box(2, 4, 10, "Goal").Add<Goal>();
        Obj("Heart", null, 0, 8).Box(1.5f, 1.5f).Add<ObjectiveHeart>();
        Obj("Balloon", null, 10, 8).Box(1.5f, 1.5f, 0, "PickUp").Add<PickUp>();
        // The platform is on layer 8, like the pillars, so the arrow's mask includes it.
        var platform = Obj("Platform").Box(3, 0.5f, 8).Add<Platform>(p => { p.delayTime = 0.5f; p.cycledTransit = true; });
        GameObject route = Obj("PlatformRoute");
        // Three waypoints. The platform starts at index 0, (-10, -15), and its transit is cycled.
        foreach (var (x, y) in new[] { (-10, -15), (0, -15), (0, -10) }) Obj("Waypoint", route.transform, x, y);
        route.Add<PlatformShapeManager>(m => { m.platforms = new List<Platform> { platform }; m.platformStartPositions = new List<int> { 0 }; });
        // The crusher carries both a 2D box on layer 8 and a 3D box. The obstruction below has
        // only a 3D box and a tag.
        GameObject crusher = Obj("CrushingPillar", null, 10, 16).Box(2, 2, 8);
        crusher.Add<BoxCollider>(c => c.size = new Vector3(2, 2, 1));
        crusher.Add<CrushingPillar>();
        GameObject obstruction = Obj("Obstruction", null, 10, 8);
        obstruction.tag = "Obstruction";
        obstruction.Add<BoxCollider>(c => c.size = new Vector3(4, 1, 1));
        Obj("PillarBuilder").Add<PillarBuilder>();

        Transform canvas = Canvas();
        var menu = Obj("Menu", canvas).Add<IngameMenuManager>();
        // Shoot is placed under FirePanel because FireButton.SetFireButton shows or hides its
        // parent object.
        Obj("Shoot", Obj("FirePanel", canvas).transform).Clicks(menu, "Shoot").Add<FireButton>();
        Obj("Reload", canvas).Clicks(menu, "ReloadLevel");
        Obj("LevelSelection", canvas).Clicks(menu, "LoadLevelSelection");
        GameObject pause = Obj("PauseMenu", canvas);
        var toggler = pause.Add<ActiveStateToggler>();
        // The pause menu starts hidden, and the Pause button calls ToggleActive on the toggler
        // attached to it.
        pause.Add<MenuVisibilityctrl>(m => m.background = Obj("InvisibleBG", pause.transform).Add<InvisibleBGCtrl>());
        pause.SetActive(false);
        Obj("Pause", canvas).Clicks(toggler, "ToggleActive");
        var holder = Obj("RuneHolder", canvas).Add<AbilityHolder>(h => h.unusedRune = unusedRune);
        GameObject talismans = Obj("Talismans", canvas);
        // One placeholder clip serves all four ability sounds.
        talismans.Add<Abilities>(a => { a.heartShot = heartShot; a.splitSoundClip = a.ghostSoundClip = a.chargeSoundClip = a.redirectSoundClip = sound; });
        talismans.Add<AbilityManager>(m => { m.talismanReference = talisman; m.abilityHolder = holder; });
        Obj("PillarBar", canvas).Add<PillarBarController>(p => p.pillarReference = pillarButton);
        GameObject complete = Obj("CompleteLevel", canvas);
        complete.Clicks<CompleteLevelButton>("OpenStarMenu", null, c => c.finishLevelAudio = sound);
        Label("Bundles", canvas).gameObject.Add<ArrowsLeftTextGUI>();
        Obj("ArrowCount", canvas).Add<ArrowCountDisplay>();
        GameObject refill = Obj("BuyRefillMenu", canvas);
        refill.Add<BuyRefillMenu>();
        // AdWindow sits inside the refill menu and starts hidden. MoreArrows opens it, and
        // WatchVideo calls ShowVideo on AdManager.s as it stood when the level was built.
        GameObject adWindow = Obj("AdWindow", refill.transform);
        Obj("MoreArrows", refill.transform).Clicks<OpenAdWindow>("Open", null, o => o.adWindow = adWindow);
        Obj("WatchVideo", adWindow.transform).Clicks(AdManager.s, "ShowVideo");
        adWindow.SetActive(false);
        Obj("DurationBar", canvas).Add<DurationBar>();
        GameObject line = Obj("AbilityLine", canvas);
        // The LineRenderer is added before the script, which reads it with GetComponent in Awake.
        line.Add<LineRenderer>();
        line.Add<AbilityLineRenderer>();
    }

    static void StarScreen()
    {
        Camera();
        Transform canvas = Canvas();
        GameObject score = Obj("Score", canvas);
        score.Add<StarMenuScoreGUI>(s =>
        {
            s.lvlNumber = Label("LevelNumber", score.transform);
            s.Score = Label("ScoreValue", score.transform);
            s.HighScore = Label("HighScore", score.transform);
            s.bundlesEarned = Label("BundlesEarned", score.transform);
        });
        // Two star rows: the run's stars, and the best stars marked isHighScore.
        GameObject run = Obj("RunStars", canvas), best = Obj("HighScoreStars", canvas);
        run.Add<StarDisplayGUI>(s => s.stars = Stars(run.transform));
        best.Add<StarDisplayGUI>(s => { s.isHighScore = true; s.stars = Stars(best.transform); });
        // Continue returns to the level selection at index 1.
        LoadButton("Continue", canvas, 1);
    }

    /// <summary>The GUI asset's intro, with the small scene components of its demo.</summary>
    static void Demo()
    {
        Camera();
        Obj("Intro").Add<GA_FREE_Demo00>();
        Transform canvas = Canvas();
        Label("Panel (Middle Center)", canvas, "Cupid");
        // BuildEditMode's object is placed at (4.2, 5).
        Obj("Snapped", null, 4.2f, 5).Add<BuildEditMode>();
        // ChangeColor is put on one object with a Renderer and one with a Light, and the slider
        // calls SetRed on the cube's script with "0.5".
        var cube = Obj("ColorCube").Add<Renderer>().gameObject.Add<ChangeColor>();
        Obj("ColorLight").Add<Light>().gameObject.Add<ChangeColor>();
        Obj("RedSlider", canvas).Clicks(cube, "SetRed", "0.5");
        GameObject label = Obj("SliderLabel", canvas);
        // The Text is added before ShowSliderValue, on the same object.
        label.Add<Text>();
        label.Clicks<ShowSliderValue>("UpdateLabel", "0.5");
        Obj("TiltWindow", canvas).Add<TiltWindow>();
        GameObject buildMenu = Obj("BuildMenu", canvas);
        var gui = buildMenu.Add<BuildMenuGUI>();
        // "1 2" becomes a Vector3 of (1, 2, 0) when the parameter of PlaceBuildMenuGUI is a
        // Vector3.
        Obj("PlaceBuildMenu", canvas).Clicks(gui, "PlaceBuildMenuGUI", "1 2");
        Obj("DisableBuildMenu", buildMenu.transform).Clicks(gui, "DisableMenu");
        Obj("EnableBuildMenu", canvas).Clicks(gui, "EnableMenu");
        GameObject item = Obj("BuildMenuItem", buildMenu.transform);
        // The menu item's ID label starts as "Default".
        Label("ID", item.transform, "Default");
        item.Add<BuildMenuClickEvent>();
    }
}
