/*
 * Builds the main scene in code: Load hands Build to Engine.LoadScene, and Build fills the scene.
 * Build registers the prefab assets, then creates the managers under Systems, the ground with the
 * red and blue placement areas, the battle HUD, the inactive placement root with its camera rig,
 * and last the main menu. The order matters because later steps look up or reference what earlier
 * ones made: the unit database reads the registered units, and the menu finds handlers made in
 * Systems and takes its reference camera from the placement rig. Private serialized fields are
 * filled by name through Make.Set, so those strings must match the component fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.CinematicEffects;

/// <summary>
/// MainScene as the scene file holds it: the game's systems, the field with its two placement
/// areas, the main menu with options and disclaimer, the placement menu with the builder and its
/// camera rig, and the battle UI. Build runs inside Engine.LoadScene.
/// </summary>
public static class MainScene
{
    public const string Name = "MainScene";

    public static void Load()
    {
        Engine.LoadScene(Name, 0, Build);
    }

    public static void Build()
    {
        // Registering first means the unit assets already exist under Units/Medieval when Systems
        // loads them into the UnitDatabase.
        Prefabs.Register();
        Systems();
        World();
        BattleUI();
        // Placement comes before MainMenu because the menu handler needs its root and the world
        // canvas needs the camera inside it.
        GameObject placement = Placement();
        MainMenu(placement);
    }

    static void Systems()
    {
        Transform systems = Make.Obj("Systems").transform;
        Make.Obj("Options", systems).AddComponent<Options>();
        Make.Obj("Localizer", systems).AddComponent<Localizer>();
        MenuSounds menuSounds = Make.Obj("MenuSounds", systems).AddComponent<MenuSounds>();
        Make.Set(menuSounds, "mHoverSound", "event:/UI/Hover");
        Make.Set(menuSounds, "mClickSound", "event:/UI/Click");
        Make.Obj("GameMode", systems).AddComponent<GameMode>();

        GameObject music = Make.Obj("MusicHandler", systems);
        MusicHandler musicHandler = music.AddComponent<MusicHandler>();
        Make.Set(musicHandler, "mWinMusic", "event:/Music/Win");
        Make.Set(musicHandler, "mLoseMusic", "event:/Music/Lose");
        Make.Set(musicHandler, "mGameMusic", new[] { "event:/Music/Menu", "event:/Music/Battle" });
        music.AddComponent<SceneMusicPlayer>();

        Make.Obj("WeaponSounds", systems).AddComponent<WeaponSoundHandler>().warMachinceHitSound = "event:/Warmachines/Hit";
        GameObject start = Make.Obj("StartManager", systems);
        start.AddComponent<StartManager>();
        start.AddComponent<WhilePlaying>();
        Make.Obj("LevelLoader", systems).AddComponent<LevelLoaderHandler>();
        Make.Obj("MainMenuHandler", systems).AddComponent<MainMenuHandler>();

        GameObject materials = Make.Obj("MaterialHandler", systems);
        // The tag lets other code find this object by tag. Each neon colour has one component of
        // 4, above the usual 0 to 1 range, and Make.Material uses it as both base and emission
        // colour.
        materials.tag = "MaterialHandler";
        MaterialHandler materialHandler = materials.AddComponent<MaterialHandler>();
        materialHandler.RedNeon = Make.Material("RedNeon", new Color(4, 0.4f, 0.4f, 1));
        materialHandler.BlueNeon = Make.Material("BlueNeon", new Color(0.4f, 0.8f, 4, 1));

        // Host's Hover, Click and SetToggle build their PointerEventData from EventSystem.current,
        // which this object supplies.
        Make.Obj("EventSystem", systems).AddComponent<EventSystem>();
        List<UnitHandler> units = new List<UnitHandler>();
        // LoadAll returns plain Objects; each is cast to GameObject, which throws for an asset of
        // another type, and GetComponent gives null for a GameObject without a UnitHandler.
        foreach (Object unit in Resources.LoadAll("Units/Medieval"))
        {
            units.Add(((GameObject)unit).GetComponent<UnitHandler>());
        }
        Make.Set(Make.Obj("UnitDatabase", systems).AddComponent<UnitDatabase>(), "m_units", units.ToArray());

        Make.Obj("HaxUtilityTransform", systems);
        Make.Obj("Players", systems).AddComponent<PlayerHandler>();
        GameObject pad = Make.Obj("PadExample", systems, new Vector3(0, 3, 20));
        pad.AddComponent<MeshRenderer>();
        pad.AddComponent<BasicExample.BasicExample>();
        Make.Obj("NetworkTest", systems).AddComponent<TestManager>();
        // The spawn markers at z -8 and 8 fall inside the areas built in World, which span z -15
        // to -3 for red and 3 to 15 for blue.
        Make.Obj("RedSpawn", systems, new Vector3(0, 0.1f, -8)).AddComponent<RedSpawnTAG>();
        Make.Obj("BlueSpawn", systems, new Vector3(0, 0.1f, 8)).AddComponent<BlueSpawnTAG>();
    }

    static void World()
    {
        Transform world = Make.Obj("World").transform;
        // The ground box is 1 high and centred at y -0.5, so its top face is at y 0. It sits on
        // MapLayer, the only layer in the groundMask that Prefabs.Unit gives PhysicsAnimation.
        GameObject ground = Make.Obj("Ground", world, new Vector3(0, -0.5f, 0));
        ground.layer = Make.MapLayer;
        Make.Box(ground, new Vector3(200, 1, 200));
        // Inside this class the name Area means the Area method, so global:: is needed to reach
        // the Area type and its TEAM enum.
        Area(world, "RedArea", global::Area.TEAM.RED, -9, 0);
        Area(world, "BlueArea", global::Area.TEAM.BLUE, 9, 180);
    }

    static void Area(Transform world, string name, Area.TEAM team, float z, float yaw)
    {
        GameObject go = Make.Obj(name, world, new Vector3(0, 0.05f, z));
        go.layer = Make.PlacementLayer;
        // The 180 degree yaw of BlueArea points its forward axis toward negative z, the red side;
        // the box is symmetric, so its footprint is the same either way.
        go.transform.rotation = Quaternion.Euler(0, yaw, 0);
        // A 0.1 thick trigger centred at y 0.05 spans y 0 to 0.1, just on top of the ground. For
        // RedArea at z -9 the 12 deep box covers z -15 to -3.
        Make.Box(go, new Vector3(30, 0.1f, 12), true);
        go.AddComponent<Area>().team = team;
    }

    static void BattleUI()
    {
        GameObject battleUI = Make.Obj("BattleUI");
        battleUI.AddComponent<BattleUIActivator>();
        Make.Label("BattleHUD", battleUI.transform, "Hold the left mouse for slow motion", false);
    }

    static void MainMenu(GameObject placement)
    {
        GameObject menu = Make.Obj("MainMenu");
        Animator menuAnimator = menu.AddComponent<Animator>();
        UIManager ui = menu.AddComponent<UIManager>();
        // MainMenuHandler and SceneMusicPlayer were created in Systems; FindObjectOfType finds
        // them only because Systems ran first and their objects are active.
        MainMenuHandler handler = Object.FindObjectOfType<MainMenuHandler>();
        Make.Set(handler, "mMainMenu", menu);
        Make.Set(handler, "mPlacementMenu", placement);
        SceneMusicPlayer music = Object.FindObjectOfType<SceneMusicPlayer>();

        GameObject buttons = Make.Obj("MenuButtons", menu.transform);
        // Both mode buttons start the scene music before handing over to the handler.
        Make.Button("SandboxButton", buttons.transform, "Sandbox", () => { music.Play(); handler.PlaySandbox(); });
        Make.Button("CampaignButton", buttons.transform, "Campaign", () => { music.Play(); handler.PlayCampaign(); });
        Make.Button("OptionsButton", buttons.transform, "Options", () => ui.OpenUICategory("options"));
        for (int map = 1; map <= 2; map++)
        {
            // The copy is needed because the for loop shares one map variable across iterations:
            // without it both lambdas would read it after the loop and call SelectMap(3).
            int nr = map;
            MapSelector selector = Make.Obj("MapSelector" + nr, buttons.transform).AddComponent<MapSelector>();
            Make.Button("Map" + nr, buttons.transform, "Map " + nr, () => selector.SelectMap(nr));
        }

        GameObject options = OptionsMenu(menu.transform, ui);
        // Two categories keyed by name: drafting shows the button column and hides the options
        // panel, options does the reverse. The Options and Back buttons open them with these exact
        // strings.
        UIManager.UIInfo drafting = new UIManager.UIInfo();
        drafting.m_name = "drafting";
        drafting.m_mainObject = buttons;
        drafting.m_activatedObjects = new GameObject[0];
        drafting.m_deactivatedObjects = new[] { options };
        UIManager.UIInfo optionsInfo = new UIManager.UIInfo();
        optionsInfo.m_name = "options";
        optionsInfo.m_mainObject = options;
        optionsInfo.m_activatedObjects = new GameObject[0];
        optionsInfo.m_deactivatedObjects = new[] { buttons };
        Make.Set(ui, "m_uiCategories", new[] { drafting, optionsInfo });

        // The disclaimer closes on Enter: the closer sits two levels below the panel it hides.
        GameObject disclaimer = Make.Obj("Disclaimer", menu.transform);
        Make.Label("DisclaimerText", disclaimer.transform, "Units are wobbly. Press Enter.");
        GameObject closer = Make.Obj("Closer", Make.Obj("Frame", disclaimer.transform).transform);
        closer.AddComponent<DisclaimerKeyboardCloser>();
        // EnableAnim on the closer holds a reference to the menu Animator, which is switched off a
        // few lines below.
        Make.Set(closer.AddComponent<EnableAnim>(), "mAnimator", menuAnimator);
        closer.AddComponent<DissableMe>();
        menuAnimator.enabled = false;

        GameObject canvas = Make.Obj("WorldCanvas", menu.transform);
        canvas.AddComponent<RectTransform>().sizeDelta = new Vector2(600, 600);
        // The placement root is inactive, so includeInactive true is needed to find any Camera.
        // The first one below it in hierarchy order is on camHolder, which CameraRig creates
        // before KeepInViewCam and AspectCam.
        Make.Set(canvas.AddComponent<WorldCanvasScaler>(), "m_referenceCamera", placement.GetComponentInChildren<Camera>(true));
    }

    static GameObject OptionsMenu(Transform menu, UIManager ui)
    {
        // The options panel starts inactive; the options category of UIManager shows it.
        GameObject options = Make.Obj("OptionsMenu", menu, default(Vector3), false);
        OptionsUI optionsUI = options.AddComponent<OptionsUI>();
        Transform buttons = Make.Obj("buttons", options.transform).transform;

        GameObject language = Make.Obj("Language", buttons);
        language.AddComponent<LanguageDropdown>();
        // Unity's Dropdown raises onValueChanged when its value changes, so Host.SetDropdown
        // setting value reaches OptionsUI.SetLanguage.
        language.AddComponent<Dropdown>().onValueChanged.AddListener(optionsUI.SetLanguage);

        // Volume sliders run 0 to 100, FOV 40 to 120 and sensitivity 0.1 to 10, each change going
        // straight to OptionsUI.
        Slider("Master", buttons, 0, 100, optionsUI.SetMasterVolume);
        Slider("Music", buttons, 0, 100, optionsUI.SetMusicVolume);
        Slider("SFX", buttons, 0, 100, optionsUI.SetEffectsVolume);
        // Host.SetToggle clicks one of these ToggleButtons only when its Value differs from the
        // wanted state.
        Toggle("SSAO", buttons, ToggleType.SSAO);
        Toggle("AA", buttons, ToggleType.AA);
        Toggle("DOF", buttons, ToggleType.DOF);
        Toggle("BLOOM", buttons, ToggleType.BLOOM);
        Slider("FOV", buttons, 40, 120, optionsUI.SetFov);
        Slider("Sens", buttons, 0.1f, 10, optionsUI.SetSensitivity);
        // The invert settings are plain Toggles on a child named Toggle under X and Y, not
        // ToggleButtons, so Host.SetToggle on X or Y falls through to
        // GetComponentInChildren<Toggle> and sets isOn.
        Make.Obj("Toggle", Make.Obj("X", buttons).transform).AddComponent<Toggle>().onValueChanged.AddListener(optionsUI.SetInvertedX);
        Make.Obj("Toggle", Make.Obj("Y", buttons).transform).AddComponent<Toggle>().onValueChanged.AddListener(optionsUI.SetInvertedY);

        Make.Button("Submit", options.transform, "Submit", optionsUI.SubmitOptions);
        Make.Button("Back", options.transform, "Back", () => ui.OpenUICategory("drafting"));
        return options;
    }

    /// <summary>
    /// One slider with its range and listener, plus a SliderValueUpdater that writes into a child
    /// Value label starting with empty text.
    /// </summary>
    static void Slider(string name, Transform parent, float min, float max, UnityEngine.Events.UnityAction<float> onChange)
    {
        GameObject go = Make.Obj(name, parent);
        Slider slider = go.AddComponent<Slider>();
        slider.minValue = min;
        slider.maxValue = max;
        slider.onValueChanged.AddListener(onChange);
        SliderValueUpdater updater = go.AddComponent<SliderValueUpdater>();
        Make.Set(updater, "m_sliderText", Make.Label("Value", go.transform, string.Empty));
        Make.Set(updater, "m_textFormat", "0");
    }

    /// <summary>
    /// A labelled ToggleButton; its Value text starts as On, so Host.Show on it first returns On.
    /// </summary>
    static void Toggle(string name, Transform parent, ToggleType type)
    {
        GameObject go = Make.Obj(name, parent);
        Make.Label("Value", go.transform, "On");
        Make.Set(go.AddComponent<ToggleButton>(), "m_toggleType", type);
    }

    /// <summary>
    /// The placement menu (inactive until a mode is chosen): its canvas with faction and unit
    /// buttons, the builder and the camera rig "camHolder".
    /// </summary>
    static GameObject Placement()
    {
        // No parent and inactive from the start. Host.Find looks only at active objects, so
        // nothing under this root can be found until it is turned on.
        GameObject root = Make.Obj("Placement", null, default(Vector3), false);
        PlacementMenu menu = root.AddComponent<PlacementMenu>();
        root.AddComponent<UIEffectHandler>();

        GameObject canvas = Make.Obj("BuilderCanvas", root.transform);
        Make.Set(menu, "mPlacementCanvas", canvas);
        menu.anim = Make.Obj("UnitBar", canvas.transform).AddComponent<Animator>();
        menu.textObj = Make.Obj("InfoText", canvas.transform).transform;
        Make.Label("Text", menu.textObj, string.Empty);
        menu.buttonGrid = Make.Obj("ButtonGrid", canvas.transform);

        // ButtonCell is an inactive template kept as buttonCellPrefab: thumbnail image, cost label
        // and the unit button wired to the menu.
        GameObject cell = Make.Obj("ButtonCell", canvas.transform, default(Vector3), false);
        Make.Obj("Thumbnail", cell.transform).AddComponent<UnitThumbnailTAG>().gameObject.AddComponent<Image>();
        Make.Label("Cost", cell.transform, "0");
        GameObject unitButton = Make.Obj("UnitButton", cell.transform);
        UnitButton button = unitButton.AddComponent<UnitButton>();
        button.mPlacementMenu = menu;
        // The EventTrigger implements the pointer handler interfaces, so Host.Click on UnitButton
        // runs the enter entry before the click entry: SendMe, then OnSubmit.
        Make.Trigger(unitButton, EventTriggerType.PointerEnter, delegate { button.SendMe(); });
        Make.Trigger(unitButton, EventTriggerType.PointerExit, delegate { button.TurnMeOff(); });
        Make.Trigger(unitButton, EventTriggerType.PointerClick, menu.OnSubmit);
        unitButton.AddComponent<UIHoverAndClick>();
        menu.buttonCellPrefab = cell;

        Faction(canvas.transform, menu, "Medieval");
        GameObject asian = Faction(canvas.transform, menu, "Asian");
        // Only the Asian faction gets a CampaignProgressCondition, with required progress 2 and
        // the inactive Locked label as its fail object.
        CampaignProgressCondition locked = asian.AddComponent<CampaignProgressCondition>();
        Make.Set(locked, "mRequiredProgress", 2);
        Make.Set(locked, "mFailObject", Make.Label("Locked", canvas.transform, "Win two campaign levels first", false).gameObject);

        Builder builder = Make.Obj("Builder", root.transform).AddComponent<Builder>();
        Make.Button("StartButton", canvas.transform, "Start", () => menu.StartLevel());
        Make.Button("BackButton", canvas.transform, "Back", menu.L_BackToMenu);
        GameObject campaignClear = Make.Button("ClearButton", canvas.transform, "Clear", builder.Clear).gameObject;
        GameObject sandboxClear = Make.Obj("ClearButtons", canvas.transform);
        // Sandbox has two Clear buttons, marked red and blue, and campaign has one; all three call
        // the same Builder.Clear, and PlacementMenu gets both sets through its private fields.
        Make.Button("ClearRed", sandboxClear.transform, "Clear", builder.Clear).gameObject.AddComponent<ClearButtonRed>();
        Make.Button("ClearBlue", sandboxClear.transform, "Clear", builder.Clear).gameObject.AddComponent<ClearButtonBlue>();
        Make.Set(menu, "mClearButtonCampaign", campaignClear);
        Make.Set(menu, "mClearButtonsSandbox", sandboxClear);
        Make.Label("LevelHint", canvas.transform, "Beat the blue army to reach the next level").gameObject.AddComponent<OnlyActiveIfCampaign>();

        DisplaySelectedMap maps = Make.Obj("MapDisplay", canvas.transform).AddComponent<DisplaySelectedMap>();
        // Two inactive map displays under MapDisplay, Field first and Hills second.
        maps.maps = new[] { Make.Obj("Field", maps.transform, default(Vector3), false), Make.Obj("Hills", maps.transform, default(Vector3), false) };

        Make.Label("CanvasFree", root.transform, "Free camera: WASD and mouse, Escape to leave");
        CameraRig(root.transform);
        return root;
    }

    /// <summary>
    /// The faction object is returned so the caller can add components to it, as Placement does
    /// with the Asian campaign condition.
    /// </summary>
    static GameObject Faction(Transform canvas, PlacementMenu menu, string name)
    {
        GameObject faction = Make.Obj(name, canvas);
        faction.AddComponent<FactionButton>();
        Make.Trigger(faction, EventTriggerType.PointerClick, menu.OnSubmit);
        faction.AddComponent<UIHoverAndClick>();
        return faction;
    }

    /// <summary>
    /// The main camera and its scripts: builder overview and free flight, and the battle scripts
    /// that GameCameraHandler turns on while a battle plays.
    /// </summary>
    static void CameraRig(Transform parent)
    {
        // Tagged MainCamera, so Camera.main resolves to this camera once the placement root is
        // active.
        GameObject rig = Make.Obj("camHolder", parent);
        rig.tag = "MainCamera";
        rig.AddComponent<Camera>();
        rig.AddComponent<AmbientOcclusion>();
        rig.AddComponent<Bloom>();
        rig.AddComponent<DepthOfField>();
        rig.AddComponent<AntiAliasing>();
        rig.AddComponent<CameraSettings>();
        rig.AddComponent<Lerper>();
        rig.AddComponent<ArmyBuilderCameraHandler>();
        rig.AddComponent<CameraBuildingMovement>();
        // PlaybackViewCam and MouseLook are turned off here and go into the battle list below;
        // MouseLookCustom and RemoveMouse also start off.
        rig.AddComponent<PlaybackViewCam>().enabled = false;
        rig.AddComponent<MouseLook>().enabled = false;
        rig.AddComponent<MouseLookCustom>().enabled = false;
        rig.AddComponent<RemoveMouse>().enabled = false;
        rig.AddComponent<FollowUnit>();
        rig.AddComponent<screenShake>();
        rig.AddComponent<TimeHandler>();

        FirstPersonCameraHandler firstPerson = rig.AddComponent<FirstPersonCameraHandler>();
        // The mask holds every layer except PlacementLayer 9, where the two placement areas sit;
        // the cast turns the int into a LayerMask.
        Make.Set(firstPerson, "mDefaultMask", (LayerMask)~(1 << Make.PlacementLayer));
        DamageEventCamera damageCamera = rig.AddComponent<DamageEventCamera>();
        Make.Set(damageCamera, "mDistance", new Vector3(0, 12, -12));
        FightEventsTracker tracker = rig.AddComponent<FightEventsTracker>();
        // BattleCenter and BattleCameraHome are siblings of camHolder, not children, so they stay
        // put when the camera moves.
        Make.Set(tracker, "mBattleCenterMarker", Make.Obj("BattleCenter", parent).transform);
        GameObject home = Make.Obj("BattleCameraHome", parent, new Vector3(0, 25, -25));
        // Pitched 45 degrees down from (0, 25, -25): 25 down over 25 forward, so its forward line
        // passes through the field centre at the origin.
        home.transform.rotation = Quaternion.Euler(45, 0, 0);
        Make.Set(tracker, "mDefaultCameraPositon", home.transform);
        Make.Set(tracker, "mTimeToCheckDamage", 3f);

        // The tracker's automatic camera would undo the damage camera's modes and the slow motion
        // every frame, so it waits switched off; it still collects the damage.
        tracker.enabled = false;
        // The damage camera's free mode turns on free flight and mouse look; as battle scripts they
        // go off again when play stops.
        MonoBehaviour[] battleScripts = { firstPerson, damageCamera, rig.GetComponent<PlaybackViewCam>(), rig.GetComponent<MouseLook>() };
        foreach (MonoBehaviour script in battleScripts)
        {
            script.enabled = false;
        }
        GameCameraHandler gameCamera = rig.AddComponent<GameCameraHandler>();
        Make.Set(gameCamera, "_scriptsToActivateWhenPlaying", battleScripts);
        Make.Set(gameCamera, "_scriptsToDeactivateWhenPlaying", new MonoBehaviour[] { rig.GetComponent<CameraBuildingMovement>() });

        // KeepInViewCam starts inactive, 10 up and 30 back, with its own Camera; its framing
        // script gets two marker transforms and a maximum zoom-in of 20.
        GameObject keepInView = Make.Obj("KeepInViewCam", parent, new Vector3(0, 10, -30), false);
        keepInView.AddComponent<Camera>();
        KeepShitInView framing = keepInView.AddComponent<KeepShitInView>();
        Make.Set(framing, "mTestPoint", Make.Obj("KeepInViewPoint", parent).transform);
        Make.Set(framing, "mBattleFieldCenter", Make.Obj("KeepInViewCenter", parent).transform);
        Make.Set(framing, "mMaxZoomIn", 20f);

        GameObject aspectCam = Make.Obj("AspectCam", parent);
        // This Camera is disabled from the start; CheckAspect gets four positions along z, 10, 12,
        // 11 and 10.5, and the orthographic flag.
        aspectCam.AddComponent<Camera>().enabled = false;
        CheckAspect aspect = aspectCam.AddComponent<CheckAspect>();
        aspect.StandardPos = new Vector3(0, 0, 10);
        aspect.otherPos = new Vector3(0, 0, 12);
        aspect.thirdPos = new Vector3(0, 0, 11);
        aspect.fourthPos = new Vector3(0, 0, 10.5f);
        aspect.ortographic = true;
        aspectCam.AddComponent<depthFixer>();
    }
}
