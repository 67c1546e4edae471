// The three scenes of the game, built in code from the game's own components with the objects and
// fields that their code uses, as the engine's scenes would hold them. Art is a blank placeholder;
// positions are plain numbers, so that a reader can drive to a checkpoint.
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Builds every scene's object tree in code. Register creates the shared assets and hands each
/// builder to EngineHost under a scene name and a build index. Each builder then wires components
/// to one another through public fields. Objects built with active false start hidden, so lookups
/// that filter on activeInHierarchy skip them and everything under them.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Register creates these once and every scene build reuses them, so the SetSetting,
    /// SettingDialog and PauseDialogController of both scenes refer to the same two mixer objects.
    /// </summary>
    public static AudioMixer sfxMixer, musicMixer;
    /// <summary>
    /// Register makes this two-minute clip, and Music gives it to the MusicPlayer of each scene.
    /// </summary>
    static AudioClip defaultMusic;

    /// <summary>Registers "Loader" (0), "Menu" (1) and "GamePlay" (2), and the GeneralData asset.</summary>
    public static void Register()
    {
        // Register has to run before the first scene loads, as Program orders it, because the
        // scene builders read these statics and Car reads GeneralData.Instance.
        sfxMixer = new AudioMixer { name = "SFX" };
        musicMixer = new AudioMixer { name = "Music" };
        // 120 seconds at 44100 Hz gives 5,292,000 samples.
        defaultMusic = Clip("default music", 120);
        GeneralData data = ScriptableObject.CreateInstance<GeneralData>();
        // These are five 4 by 4 label textures named 0 to 4. Car(i) sets lables[i] as each car
        // body's secondary texture, and the builders call Car with i from 0 to 2.
        data.lables = new Texture2D[5];
        for (int i = 0; i < data.lables.Length; i++)
            data.lables[i] = new Texture2D(4, 4) { name = i + "" };
        data.beeps = new[] { Clip("beep0", 1), Clip("beep1", 1), Clip("beep2", 1) };
        EngineHost.RegisterResource("GeneralData", data);
        // The Loader scene is a single object. On Start its Loader opens the scene named by the
        // Scene preference, or Menu when none is stored.
        EngineHost.RegisterScene("Loader", 0, () => Go("Loader").AddComponent<Loader>());
        EngineHost.RegisterScene("Menu", 1, Menu);
        EngineHost.RegisterScene("GamePlay", 2, GamePlay);
    }

    /// <summary>
    /// The parent is set before localPosition, so x, y and z are relative to the parent; for a root
    /// object they are world coordinates. Activation comes last, so an object made with active
    /// false is already hidden when Comp or a caller adds components to it.
    /// </summary>
    static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null)
            g.transform.SetParent(parent);
        g.transform.localPosition = new Vector3(x, y, z);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Each call makes a fresh object, named as given, at its parent's origin, carrying one new
    /// component of type T.
    /// </summary>
    static T Comp<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Go(name, parent, active: active).AddComponent<T>();
    }

    /// <summary>
    /// The clip is mono, 44100 Hz and not streamed. The sample count is truncated to an int, so 0.2
    /// seconds gives 8820 samples and 600 seconds gives 26,460,000.
    /// </summary>
    static AudioClip Clip(string name, float seconds)
    {
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }

    /// <summary>
    /// With no clip the source is left empty, as for the music player and the garage's beep and
    /// engine sources.
    /// </summary>
    static AudioSource Audio(GameObject g, AudioClip clip = null)
    {
        AudioSource source = g.AddComponent<AudioSource>();
        source.clip = clip;
        return source;
    }

    /// <summary>
    /// Each part gets its own new Standard material, so colour or float changes on one part's
    /// material leave every other part untouched.
    /// </summary>
    static GameObject Part(string name, Transform parent, Color color)
    {
        GameObject g = Go(name, parent);
        var material = new Material(Shader.Find("Standard"));
        material.SetColor("_Color", color);
        g.AddComponent<MeshRenderer>().material = material;
        return g;
    }

    /// <summary>
    /// All parts are black. Names count up from name0, so Parts("Hood", e, 2) gives Hood0 and
    /// Hood1.
    /// </summary>
    static GameObject[] Parts(string name, Transform parent, int count)
    {
        var parts = new GameObject[count];
        for (int i = 0; i < count; i++)
            parts[i] = Part(name + i, parent, new Color(0, 0, 0));
        return parts;
    }

    /// <summary>
    /// The transforms come back in the order of positions. Passing new Vector3[n] makes n points,
    /// all at the parent's origin, such as the nine sporting-view points.
    /// </summary>
    static Transform[] Points(string name, Transform parent, params Vector3[] positions)
    {
        var points = new Transform[positions.Length];
        for (int i = 0; i < points.Length; i++)
            points[i] = Go(name + i, parent, positions[i].x, positions[i].y, positions[i].z).transform;
        return points;
    }

    /// <summary>
    /// This is a ground-plane point: V(100, 200) is (100, 0, 200).
    /// </summary>
    static Vector3 V(float x, float z) { return new Vector3(x, 0, z); }

    /// <summary>
    /// Each scene gets its own Ads object holding all three components. TapsellManager is added
    /// before AdsManager, so its Awake has already set the instance that AdsManager.Start reads.
    /// </summary>
    static void Ads()
    {
        GameObject ads = Go("Ads");
        ads.AddComponent<AdadPlugin>();
        ads.AddComponent<TapsellManager>();
        ads.AddComponent<AdsManager>();
    }

    static void Music()
    {
        // The MusicPlayer's AudioSource sits on the MusicPlayer's own object and starts without a
        // clip.
        MusicPlayer music = Comp<MusicPlayer>("MusicPlayer");
        music.source = Audio(music.gameObject);
        music.defaultMusic = defaultMusic;
    }

    /// <summary>
    /// The Menu scene passes null because it has no RCC_Camera; GamePlay passes its rcc.
    /// </summary>
    static SetSetting Settings(RCC_Camera camera)
    {
        SetSetting setting = Comp<SetSetting>("SetSetting");
        setting.sfx = sfxMixer;
        setting.music = musicMixer;
        setting.camera = camera;
        return setting;
    }

    static Camera MainCamera()
    {
        // The camera is tagged MainCamera, which Unity's Camera.main looks up. It is placed 2 up
        // and 6 back and pitched 10 degrees down.
        Camera camera = Comp<Camera>("Main Camera");
        camera.gameObject.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 2, -6);
        camera.transform.rotation = Quaternion.Euler(new Vector3(10, 0, 0));
        return camera;
    }

    /// <summary>A car with its info, and its ExtraController two levels below it.</summary>
    static GameObject Car(int i, Transform parent)
    {
        GameObject car = Go("Car" + i, parent);
        CarBasicInfo info = car.AddComponent<CarBasicInfo>();
        info.nameId = "car" + i;
        // Costs are indexed by i, so Car accepts only i from 0 to 2; i = 3 would throw
        // IndexOutOfRangeException.
        info.cashCost = new[] { 20000, 30000, 60000 }[i];
        info.keyCost = i;
        // Traced for i = 2, the derived stats are keyCost 2, geoCost 40, speed 240, acceleration
        // 2600, control 50 and NOS 140; car 0 has geoCost 0.
        info.geoCost = 10 * i * i;
        info.class_id = i;
        info.soundEngine = Clip("engine" + i, 3);
        info.basicSpeed = 200 + 20 * i;
        info.basicAcceleration = 2000 + 300 * i;
        info.basicCongroll = 40 + 5 * i;
        info.basicNOS = 100 + 20 * i;
        // The Extra object sits at Car/Model/Extra, where Menu's GetComponentInChildren call finds
        // it for CarViewController.extra.
        ExtraController extra = Comp<ExtraController>("Extra", Go("Model", car.transform).transform);
        Transform e = extra.transform;
        extra.body = Part("Body", e, new Color(0.8f, 0.1f, 0.1f));
        // The material is read back from the renderer so the next settings land on the body part's
        // own material. Car i gets lables[i] as its label texture.
        Material body = extra.body.GetComponent<MeshRenderer>().material;
        body.SetColor("_Color2", new Color(1, 1, 1));
        body.SetTexture("_SecondaryTex", GeneralData.Instance.lables[i]);
        body.SetFloat("_Glossiness", 0.8f);
        body.SetFloat("_Metallic", 0.3f);
        extra.window = Part("Window", e, new Color(0, 0, 0, 0.5f));
        extra.window.GetComponent<MeshRenderer>().material.SetFloat("_Metallic", 0.1f);
        // Main is raised 0.3, the same value as basicHeight.
        extra.main = Go("Main", e, 0, 0.3f, 0);
        extra.basicHeight = 0.3f;
        extra.Plates = new[] { Comp<Text>("Front Plate", e), Comp<Text>("Back Plate", e) };
        extra.spoilers = Parts("Spoiler", e, 2);
        extra.Hoods = Parts("Hood", e, 2);
        extra.Roofs = Parts("Roof", e, 2);
        // These are eight rim meshes, named rim0 to rim7, separate from the four wheel renderers
        // below.
        extra.Rims = new Mesh[8];
        for (int r = 0; r < extra.Rims.Length; r++)
            extra.Rims[r] = new Mesh { name = "rim" + r };
        extra.RimsRenderer = Parts("Wheel", e, 4);
        // Part adds only a MeshRenderer, so each wheel gets a MeshFilter to hold a mesh.
        foreach (GameObject wheel in extra.RimsRenderer)
            wheel.AddComponent<MeshFilter>();
        return car;
    }

    /// <summary>
    /// Builds the garage scene: camera, ads, music and settings first. Then come the garage with
    /// its three cars, the sliders and plate field wired to it, the menu pages, dialogs, upgrade
    /// info, setting sliders and label merger.
    /// </summary>
    static void Menu()
    {
        MainCamera();
        Ads();
        Music();
        Settings(null);
        GarageSfxMaster sfx = Comp<GarageSfxMaster>("GarageSfx");
        // The click clip lives in clips, not on the AudioSource, which starts empty.
        Audio(sfx.gameObject);
        sfx.clips = new[] { Clip("click", 0.2f) };

        GarageController garage = Comp<GarageController>("Garage");
        garage.beep = Audio(Go("Beep", garage.transform));
        garage.audio = Audio(Go("Engine Sound", garage.transform));
        garage.cars = new GameObject[3];
        for (int i = 0; i < garage.cars.Length; i++)
        {
            // Each garage car is a child of Garage and also carries the CarViewController, whose
            // id equals the car's index in garage.cars.
            GameObject car = garage.cars[i] = Car(i, garage.transform);
            CarViewController view = car.AddComponent<CarViewController>();
            view.id = i;
            view.extra = car.GetComponentInChildren<ExtraController>();
            view.cameraPositions = Comp<CameraPositions>("CameraPositions", car.transform);
            // Each car gets eight camera spots, given as local offsets from the car such as (0, 1,
            // -4) and (0, 3, 0).
            view.cameraPositions.positions = Points("CameraPosition", view.cameraPositions.transform,
                new Vector3(0, 1, -4), new Vector3(2, 0.5f, 0), new Vector3(-2, 1.5f, 1), new Vector3(0, 3, 0),
                new Vector3(0, 1.5f, 3), new Vector3(0, 2, -3), new Vector3(3, 0.5f, 0), new Vector3(4, 2, 4));
            // The rotation is set in world space after Points creates the spots, so every spot
            // pitches 10 degrees down, like the main camera.
            foreach (Transform p in view.cameraPositions.positions)
                p.rotation = Quaternion.Euler(new Vector3(10, 0, 0));
            view.sportingPoints = Comp<SportingPointPositions>("SportingPoints", car.transform);
            // Each car gets nine ground-plane points, matching the nine points of the sporting
            // view. WorldSportingController.SetPoints copies only as many as the shorter array
            // holds.
            view.sportingPoints.positions = Points("SportingPoint", view.sportingPoints.transform,
                V(1, 1), V(0, -2), V(0, 0.5f), V(-1, 0), V(1, 0), V(0, 1.5f), V(0, -1.8f), V(0, 1.8f), V(0, 0.2f));
        }
        // Slider order fixes which GarageController field and setter each slider gets;
        // sliderNames[i] names sliders[i].
        Slider[] sliders = new Slider[8];
        string[] sliderNames = { "Body Metalic", "Body Smooth", "Lable Metalic", "Lable Smooth", "Rims Metalic", "Rims Smooth", "Window Metalic", "Height" };
        for (int i = 0; i < sliders.Length; i++)
            sliders[i] = Comp<Slider>(sliderNames[i], garage.transform);
        garage.bodyMetalic = sliders[0];
        garage.bodySmooth = sliders[1];
        garage.lableMetalic = sliders[2];
        garage.lableSmooth = sliders[3];
        garage.rimsMetalic = sliders[4];
        garage.rimsSmooth = sliders[5];
        garage.windowMetalic = sliders[6];
        garage.HeightSlider = sliders[7];
        // Each listener drops the slider value and calls a setter that takes no argument. The two
        // sliders of each pair share one setter, so Body Metalic and Body Smooth both call
        // SetBodyColor.
        sliders[0].onValueChanged.AddListener(v => garage.SetBodyColor());
        sliders[1].onValueChanged.AddListener(v => garage.SetBodyColor());
        sliders[2].onValueChanged.AddListener(v => garage.SetLableColor());
        sliders[3].onValueChanged.AddListener(v => garage.SetLableColor());
        sliders[4].onValueChanged.AddListener(v => garage.SetRims());
        sliders[5].onValueChanged.AddListener(v => garage.SetRims());
        sliders[6].onValueChanged.AddListener(v => garage.SetWindowColor());
        sliders[7].onValueChanged.AddListener(v => garage.SetHeight());
        // Each change to the text fires OnPlateTextChanged, and finishing an edit fires
        // OnPlateTextSetEnd. Program's Name=value path sets the text and then invokes onEndEdit
        // itself.
        garage.plateField = Comp<InputField>("Plate Field", garage.transform);
        garage.plateField.onValueChanged.AddListener(v => garage.OnPlateTextChanged());
        garage.plateField.onEndEdit.AddListener(v => garage.OnPlateTextSetEnd());

        MenuController menu = Comp<MenuController>("Menus");
        // The names are in index order. MenuController constants such as Main_Menu, Upgrade_Menu
        // and Setting pick entries of subMenus, so reordering this list moves pages under the
        // wrong index.
        string[] menuNames = { "Main Menu", "Sporting Menu", "Colors Menu", "Lables Menu", "Windows Menu", "Rims Menu",
            "Spoiler Menu", "Roof Menu", "Hood Menu", "Plate Menu", "Height Menu", "Upgrade Menu", "Shop Dialog",
            "Race Dialog", "Difficulty Dialog", "Beep Menu", "Setting Dialog" };
        menu.subMenus = new GameObject[menuNames.Length];
        for (int i = 0; i < menuNames.Length; i++)
        {
            // Only the page at MenuController.Main_Menu starts active; every page gets an
            // Animator.
            menu.subMenus[i] = Go(menuNames[i], menu.transform, active: i == MenuController.Main_Menu);
            menu.subMenus[i].AddComponent<Animator>();
        }
        // The sporting view starts hidden. Its WorldSportingController holds nine points at its
        // origin until SetPoints moves them onto a car's sporting positions.
        menu.sportingView = Go("Sporting View", menu.transform, active: false);
        menu.sportingView.AddComponent<Animator>();
        WorldSportingController sporting = menu.sportingView.AddComponent<WorldSportingController>();
        sporting.points = Points("Point", menu.sportingView.transform, new Vector3[9]);
        // The Telegram and rewarded-ad views start active.
        menu.telegramView = Go("Telegram View", menu.transform);
        menu.rewadAdsView = Go("Rewarded Ad View", menu.transform);

        MiniDialogsController dialogs = Comp<MiniDialogsController>("MiniDialogs");
        // Array order is the id that MiniDialogsController.Open takes, and both dialogs start
        // hidden.
        dialogs.dialogs = new[] { Go("Not Enough Money Dialog", dialogs.transform, active: false), Go("Vote Dialog", dialogs.transform, active: false) };

        // UpInfo lives under the Upgrade Menu page, which starts inactive, so its texts are not
        // active in hierarchy until that page is activated.
        UpInfoController info = Comp<UpInfoController>("UpInfo", menu.subMenus[MenuController.Upgrade_Menu].transform);
        info.viewColor = new Color32(255, 255, 255, 255);
        info.upColor = new Color32(0, 255, 0, 255);
        info.speed_text = Comp<Text>("Speed", info.transform);
        info.power_text = Comp<Text>("Power", info.transform);
        info.controll_text = Comp<Text>("Controll", info.transform);
        info.nos_text = Comp<Text>("NOS", info.transform);
        info.speed_text_up = Comp<Text>("Speed Up", info.transform);
        info.power_text_up = Comp<Text>("Power Up", info.transform);
        info.controll_text_up = Comp<Text>("Controll Up", info.transform);
        info.nos_text_up = Comp<Text>("NOS Up", info.transform);
        info.speed_fill = Comp<Image>("Speed Fill", info.transform);
        info.power_fill = Comp<Image>("Power Fill", info.transform);
        info.controll_fill = Comp<Image>("Controll Fill", info.transform);
        info.nos_fill = Comp<Image>("NOS Fill", info.transform);

        // SettingDialog is placed under the Setting Dialog page. Its two sliders call the volume
        // setters with no argument, and its mixers are the shared statics.
        SettingDialog setting = Comp<SettingDialog>("Settings", menu.subMenus[MenuController.Setting].transform);
        setting.music = Comp<Slider>("Music Volume", setting.transform);
        setting.sfx = Comp<Slider>("Sfx Volume", setting.transform);
        setting.musicM = musicMixer;
        setting.sfxM = sfxMixer;
        setting.music.onValueChanged.AddListener(v => setting.SetMusicVolume());
        setting.sfx.onValueChanged.AddListener(v => setting.SetSFXVolume());

        MergeLables merge = Comp<MergeLables>("MergeLables");
        // MergeLables gets an 8 by 8 label and an 8 by 2 watermark, with a white preview part
        // whose renderer is kept in test.
        merge.tex1 = new Texture2D(8, 8) { name = "lable" };
        merge.tex2 = new Texture2D(8, 2) { name = "watermark" };
        merge.test = Part("Lable Preview", merge.transform, new Color(1, 1, 1)).GetComponent<MeshRenderer>();
    }

    /// <summary>
    /// Builds the driving scene. The RCC camera wraps a new main camera, and GameState receives the
    /// player cars, the traffic and police masters, and the racing and mission controllers that the
    /// rest of the build creates.
    /// </summary>
    static void GamePlay()
    {
        RCC_Camera rcc = Comp<RCC_Camera>("RCC Camera");
        rcc.cam = MainCamera();
        Ads();
        Music();
        Settings(rcc);
        // A single No Geo Animator is shared through state.nogeo and reward.nogeo.
        GameObject noGeo = Go("No Geo");
        noGeo.AddComponent<Animator>();

        GameState state = Comp<GameState>("GameState");
        state.gamePlayStart = Go("GamePlay Start", state.transform);
        state.beep = Audio(Go("Horn", state.transform));
        state.nogeo = noGeo.GetComponent<Animator>();
        state.sampleMaterial = new Material(Shader.Find("Standard"));
        state.playerCars = new GameObject[3];
        for (int i = 0; i < state.playerCars.Length; i++)
        {
            // Player cars are root objects at the origin. Each has an RCC_CarControllerV3 and a
            // GameAudio-tagged child that starts playing a ten-minute engine loop during the
            // build.
            state.playerCars[i] = Car(i, null);
            state.playerCars[i].AddComponent<RCC_CarControllerV3>();
            GameObject carAudio = Go("Car Audio", state.playerCars[i].transform);
            carAudio.tag = "GameAudio";
            Audio(carAudio, Clip("engine loop", 600)).Play();
        }

        GameObject hud = Go("HUD");
        // Each HUD viewer object also carries a Text, Image or CanvasGroup beside the viewer
        // component.
        hud.AddComponent<CanvsScaler>();
        Comp<SpeedViewer>("Speed", hud.transform).gameObject.AddComponent<Text>();
        Comp<RPMViewer>("RPM", hud.transform).gameObject.AddComponent<Text>();
        Comp<GearViewer>("Gear", hud.transform).gameObject.AddComponent<Text>();
        Comp<SpeedEffector>("Speed Effect", hud.transform).gameObject.AddComponent<CanvasGroup>();
        NOSViwer nos = Comp<NOSViwer>("NOS", hud.transform);
        nos.fill = Comp<Image>("NOS Fill", nos.transform);
        NOSColor nosColor = Comp<NOSColor>("NOS Color", hud.transform);
        nosColor.gameObject.AddComponent<Image>();
        nosColor.normal = new Color32(255, 255, 255, 255);
        nosColor.highlight = new Color32(255, 0, 0, 255);
        Comp<NosPointer>("NOS Pointer", hud.transform).gameObject.AddComponent<CanvasGroup>();
        Comp<NOSEffector>("NOS Effect", hud.transform).gameObject.AddComponent<CanvasGroup>();
        // The minimap chain is MiniMap, then Map Rotation, then Map Position, with the markers
        // under Map Position. The three car markers start at its origin.
        MiniMapController map = Comp<MiniMapController>("MiniMap", hud.transform);
        map.mapRot = Go("Map Rotation", map.transform).transform;
        map.mapPos = Go("Map Position", map.mapRot).transform;
        map.carViewer = Points("Car Marker", map.mapPos, new Vector3[3]);
        // Rank starts hidden and is handed to the racing master as RankViewer.
        GameObject rank = Comp<RankViewer>("Rank", hud.transform, false).gameObject;
        rank.AddComponent<Text>();
        Comp<MusicNameTextController>("Music Name", hud.transform).gameObject.AddComponent<Text>();
        MusicIconPlayOrStopController icon = Comp<MusicIconPlayOrStopController>("Music Icon", hud.transform);
        icon.play = Go("Play Icon", icon.transform);
        icon.stop = Go("Stop Icon", icon.transform);
        SteerTypeSelector steer = Comp<SteerTypeSelector>("Steering", hud.transform);
        steer.arrows = Go("Arrows", steer.transform);
        steer.circle = Go("Steering Wheel", steer.transform);
        // The Compass gets the camera transform, and the Follower gets Map Position.
        Comp<Rotator>("Compass", hud.transform).p = rcc.cam.transform;
        Comp<Rotator2>("Upright", hud.transform).rot = new Vector3(0, 90, 0);
        Comp<SetPos>("Follower", hud.transform).p = map.mapPos;
        SFXViewer sfxView = Comp<SFXViewer>("SFX Button", hud.transform);
        sfxView.gameObject.AddComponent<Image>();
        sfxView.normal = new Color32(255, 255, 255, 255);
        sfxView.highlight = new Color32(128, 128, 128, 255);

        PoliceLights lights = Comp<PoliceLights>("Police Lights");
        lights.m1 = new Material(Shader.Find("Red"));
        lights.m2 = new Material(Shader.Find("Blue"));
        // The renderer starts with m1, the material built from the Red shader.
        lights.gameObject.AddComponent<MeshRenderer>().material = lights.m1;
        Comp<NavMeshTest>("NavMesh Agent").gameObject.AddComponent<UnityEngine.AI.NavMeshAgent>();
        Comp<GameRanker>("GameRanker");

        // The racing, mission, traffic and police roots start inactive, so those modes are not
        // active in hierarchy until activated. Racing and mission are tagged GameAudio.
        RacingMaster racing = Comp<RacingMaster>("Racing", null, false);
        racing.gameObject.tag = "GameAudio";
        Audio(racing.gameObject, Clip("checkpoint", 3));
        racing.dest = Comp<MapObject>("Checkpoint Marker", map.mapPos);
        racing.nextdest = Comp<MapObject>("Next Checkpoint Marker", map.mapPos);
        foreach (MapObject marker in new[] { racing.dest, racing.nextdest })
        {
            marker.gameObject.AddComponent<Image>();
            marker.test = 30;
            marker.distance = 30;
        }
        racing.RankViewer = rank;
        // Routes are children of Routes. Each route's waypoints are named from Waypoint0 upward,
        // in the order given.
        racing.waysParent = Go("Routes", racing.transform).transform;
        Route("Route0", racing.waysParent, V(0, 0), V(0, 100), V(100, 100), V(100, 200));
        // Both routes head north from the grid, which lies along the world axes behind waypoint 0.
        Route("Route1", racing.waysParent, V(0, 0), V(-50, 100), V(-150, 100), V(-150, 200));
        racing.carsAI = new GameObject[4];
        for (int i = 0; i < racing.carsAI.Length; i++)
        {
            // Four AI cars are made as prefabs through EngineHost.Prefab, each carrying an
            // RCC_AICarController.
            racing.carsAI[i] = EngineHost.Prefab(Go("AI Car" + i));
            racing.carsAI[i].AddComponent<RCC_AICarController>();
        }
        foreach (RacingViewObject.Type type in new[] { RacingViewObject.Type.dest, RacingViewObject.Type.next })
        {
            // Object names come from the enum value, giving dest Sign and next Sign.
            RacingViewObject view = Comp<RacingViewObject>(type + " Sign", racing.transform);
            view.type = type;
            view.gameObject.AddComponent<SpriteRenderer>();
        }

        MissitionsMaster mission = Comp<MissitionsMaster>("Missition", null, false);
        mission.gameObject.tag = "GameAudio";
        Audio(mission.gameObject, Clip("arrived", 3));
        mission.tagetViewer = Comp<MapObject>("Destination Marker", map.mapPos);
        mission.tagetViewer.gameObject.AddComponent<Image>();
        mission.sources = Go("Sources", mission.transform).transform;
        // There are three sources, the first at the origin where the player cars sit, and two
        // destinations 600 out along each axis.
        Points("Source", mission.sources, V(0, 0), V(-300, -100), V(500, 500));
        mission.destinations = Go("Destinations", mission.transform).transform;
        Points("Destination", mission.destinations, V(0, 600), V(600, 0));
        mission.destView = Go("Destination Sign", mission.transform);
        // The timer is a hidden HUD child. Its own Text is timer.text, a Timer Tenths child holds
        // miniTimeText, and mission.TimeViewer refers to the same object.
        MissitionTimerViwer timer = Comp<MissitionTimerViwer>("Timer", hud.transform, false);
        timer.text = timer.gameObject.AddComponent<Text>();
        timer.miniTimeText = Comp<Text>("Timer Tenths", timer.transform);
        mission.TimeViewer = timer.gameObject;
        // DingDing.Ding plays the ding clip on this object's AudioSource.
        mission.dingding = Comp<DingDing>("DingDing", mission.transform);
        Audio(mission.dingding.gameObject, Clip("ding", 3));

        WayPointMaster traffic = Comp<WayPointMaster>("AI Traffic", null, false);
        state.aITraffic = traffic.gameObject;
        traffic.maxCars = 3;
        // Traffic and police each get four pooled cars and their own copy of the two traffic
        // routes; maxCars is 3 for both.
        traffic.cars = Pool<CALVIRIO_AITraffic>("Traffic Car", traffic.transform);
        PoliceMaster police = Comp<PoliceMaster>("Police Traffic", null, false);
        state.policeTraffic = police.gameObject;
        police.maxCars = 3;
        police.cars = Pool<ILP_AIPolice>("Police Car", police.transform);
        // GameState is wired last, once racing and mission exist.
        state.racing = racing;
        state.missition = mission;

        PauseDialogController pause = Comp<PauseDialogController>("Pause");
        pause.gameObject.AddComponent<CanvasGroup>();
        pause.gameObject.AddComponent<Animator>();
        // The NOS recharge button is a child of the pause content.
        pause.content = Go("Pause Dialog", pause.transform);
        pause.nos = Go("Recharge NOS Button", pause.content.transform);
        pause.sfx = sfxMixer;

        EndGameView end = Comp<EndGameView>("EndGame");
        // Array order is the id that EndGameView.Show takes. All three views start hidden, and
        // their names end in View so Program lists them once they are active.
        end.views = new[] { Go("Mission Done View", end.transform, active: false), Go("Time Out View", end.transform, active: false),
            Go("Race Over View", end.transform, active: false) };

        RewardController reward = Comp<RewardController>("Reward");
        // The reward box starts hidden, and its Text fields are children of it.
        reward.content = Go("Reward Box View", reward.transform, active: false);
        reward.itemsParent = Go("Cards", reward.content.transform).transform;
        reward.name = Comp<Text>("Box Name", reward.content.transform);
        reward.chanceCostText = Comp<Text>("Chance Cost", reward.content.transform);
        reward.keys = Comp<Text>("Box Keys", reward.content.transform);
        reward.Monday = Comp<Text>("Box Monday", reward.content.transform);
        reward.chanceText = Comp<Text>("Chances", reward.content.transform);
        reward.nogeo = state.nogeo;
        // The Card prefab carries a RewardItem, an Image, a one-second card clip and 15 sprites
        // named card0 to card14; reward.SampleItem points at it.
        GameObject card = EngineHost.Prefab(Go("Card"));
        RewardItem item = card.AddComponent<RewardItem>();
        card.AddComponent<Image>();
        Audio(card, Clip("card", 1));
        item.images = new Sprite[15];
        for (int i = 0; i < item.images.Length; i++)
            item.images[i] = new Sprite { name = "card" + i };
        item.card = Go("Card Back", card.transform);
        item.halo = Comp<Animator>("Halo", card.transform);
        item.MondayText = Comp<Text>("Card Amount", card.transform);
        item.countText = Comp<Text>("Card Count", card.transform);
        reward.SampleItem = card;
    }

    static void Route(string name, Transform parent, params Vector3[] points)
    {
        RCC_AIWaypointsContainer route = Comp<RCC_AIWaypointsContainer>(name, parent);
        // The points are appended to the container's existing waypoints list, in argument order.
        route.waypoints.AddRange(Points("Waypoint", route.transform, points));
    }

    /// <summary>Four pooled cars, waiting inactive, and the master's routes.</summary>
    static T[] Pool<T>(string name, Transform master) where T : Component
    {
        var cars = new T[4];
        for (int i = 0; i < cars.Length; i++)
            cars[i] = Comp<T>(name + i, null, false);
        TrafficRoutes(master);
        return cars;
    }

    /// <summary>Waypoints 90 away from the first two sources, where traffic appears.</summary>
    static void TrafficRoutes(Transform parent)
    {
        // Route0 surrounds source 0 at the origin, with each waypoint 90 away along an axis.
        // Route1 surrounds source 1 at (-300, -100), at 90 toward +z, +x and -x. The height 0.6
        // matches the height at which Program's drive places the player car.
        Route("Traffic Route0", parent, new Vector3(0, 0.6f, 90), new Vector3(90, 0.6f, 0), new Vector3(0, 0.6f, -90), new Vector3(-90, 0.6f, 0));
        Route("Traffic Route1", parent, new Vector3(-300, 0.6f, -10), new Vector3(-210, 0.6f, -100), new Vector3(-390, 0.6f, -100));
    }
}
