/*
 * Builds each scene's objects in code and registers one builder per scene name with Host. The
 * order of registration gives the build indexes. Each builder creates objects through Obj, Add and
 * Label, then wires the scripts' public fields to one another. Host.Load runs a builder with its
 * building flag set, so no Awake fires until the whole scene exists. Gameplay serves three scenes,
 * differing only in the mission count, which sizes the per-mission arrays.
 */
using System.Linq;
using Pathfinding;
using UnityEngine;
using UnityEngine.PostProcessing;

/// <summary>
/// The host's part of each scene: the objects, names, tags, children and components that the
/// scene file would hold, and the public fields wired as the editor would. Art is a blank
/// placeholder with a name. No game logic lives here.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Set on the first call so a repeated Register does not append the seven scenes again.
    /// </summary>
    static bool registered;
    /// <summary>
    /// One factory is shared by every load of the Wheel scene.
    /// </summary>
    static readonly MaterialFactory PostFX = new MaterialFactory();
    /// <summary>
    /// Indexed by bike number minus one: bike 1 costs 0 and bike 6 costs 5000.
    /// </summary>
    static readonly int[] Prices = { 0, 500, 1000, 2000, 3000, 5000 };

    /// <summary>
    /// Registers the builders in build order: 0 MainMenu, 1 Tracks, 2 Store, 3 Jungle, 4 Snow,
    /// 5 City Test scaled, 6 Wheel.
    /// </summary>
    public static void Register()
    {
        if (registered)
            return;
        registered = true;
        Host.Register("MainMenu", MainMenu);
        Host.Register("Tracks", Tracks);
        Host.Register("Store", Store);
        // Jungle and Snow get identical five-mission layouts; only their names and indexes differ.
        Host.Register("Jungle", () => Gameplay(5));
        Host.Register("Snow", () => Gameplay(5));
        Host.Register("City Test scaled", () => Gameplay(20));
        Host.Register("Wheel", Wheel);
    }

    public static void MainMenu()
    {
        MainCamera();
        Main main = Add<Main>("Main");
        main.Moregame = Obj("MoreGamesButton", null, false);
        main.Adds = Obj("Adds");
        Add<MenuManager>("MenuManager").L = Label("LoadingLabel");
        GameObject select = Obj("Select Language");
        select.AddComponent<UnityEngine.UI.Text>().text = select.name;
        // Two labels carry their English text as the key, and the third object carries a UI.Text
        // instead of a UILabel.
        Add<Localize>("Localize").stringsToBeLocalized = new[] { Label("Play", null, "Play").gameObject, Label("More Games", null, "More Games").gameObject, select };
        Add<TestAds>("TestAds");
    }

    public static void Tracks()
    {
        MainCamera();
        TracksManager tracks = Add<TracksManager>("TracksManager");
        tracks.Loading = Obj("Loading", null, false);
        tracks.MainPanel = Obj("MainPanel");
        // The lock sits under MainPanel, so hiding the panel hides it too.
        tracks.LockLevel2 = Obj("LockLevel2", tracks.MainPanel);
        tracks.MissionsPanel1 = Obj("MissionsPanel1", null, false);
        tracks.MissionsPanel2 = Obj("MissionsPanel2", null, false);
        tracks.T1Missions = Pages(tracks.MissionsPanel1, "Missions1");
        tracks.T2Missions = Pages(tracks.MissionsPanel2, "Missions2");
        tracks.NT1 = Obj("NT1", tracks.MissionsPanel1);
        tracks.PT1 = Obj("PT1", tracks.MissionsPanel1, false);
        tracks.NT2 = Obj("NT2", tracks.MissionsPanel2);
        tracks.PT2 = Obj("PT2", tracks.MissionsPanel2, false);
        tracks.Notif = Notice();
    }

    static GameObject[] Pages(GameObject panel, string missions)
    {
        // Only the first page receives the mission buttons; the second stays empty.
        GameObject[] pages = { Obj("Page1", panel), Obj("Page2", panel) };
        GameObject group = Obj(missions, pages[0]);
        for (int n = 1; n <= 5; n++)
        {
            // Buttons are named "1" to "5". Only button 1 has its UIButton enabled and its Lock
            // child inactive; buttons 2 to 5 show an active Lock.
            GameObject button = Obj("" + n, group);
            button.AddComponent<ButtonLock>();
            button.AddComponent<UIButton>().enabled = n == 1;
            Obj("Lock", button, n != 1);
        }
        return pages;
    }

    public static void Store()
    {
        MainCamera();
        StoreMenu store = Add<StoreMenu>("StoreManager");
        // Range passes 1 to 6, giving six inactive showroom bikes named "1" to "6".
        store.CarsToDisplay = Enumerable.Range(1, 6).Select(ShowRoomBike).ToArray();
        store.RaceBtn = Add<UIButton>("RaceBtn");
        Obj("Locked", store.RaceBtn.gameObject);
        store.BuyBtn = Add<UIButton>("BuyBtn");
        store.UpgradeBtn = Add<UIButton>("UpgradeBtn", Obj("UpgradePanel"));
        store.FullyUpgraded = Obj("FullyUpgraded", Obj("FullyUpgradedPanel"));
        store.CostOfUpgradeT = Label("CostOfUpgrade");
        // The label and this object are the same object.
        store.CostOfUpgrade = store.CostOfUpgradeT.gameObject;
        store.MainSound = new AudioClip { name = "StoreMusic" };
        store.Notify = Notice();
        store.PriceTag = Obj("PriceTag");
        store.Price = Label("Price");
        store.TotalPrice = Label("TotalPrice");
        store.myAds = Add<TestAds>("TestAds");
        store.Loading = Obj("Loading", null, false);
        store.LoadingBar = Obj("LoadingBar", store.Loading);
        store.SpeedT = Obj("SpeedBar").transform;
        store.PowT = Obj("PowerBar").transform;
        store.WeightT = Obj("WeightBar").transform;
        store.GripT = Obj("GripBar").transform;
    }

    static GameObject ShowRoomBike(int n)
    {
        GameObject bike = Obj("" + n, null, false);
        ShowRoomDisplay display = bike.AddComponent<ShowRoomDisplay>();
        // Bike 3, for example, gets Prices[2] = 1000.
        display.MyPrice = Prices[n - 1];
        display.MyMats = new[] { Paint("Red"), Paint("Blue"), Paint("Black") };
        // The renderer's setter clones only the array, so its first slot holds the same Material
        // instance as MyMats[0].
        bike.AddComponent<Renderer>().materials = new[] { display.MyMats[0], Paint("Chrome") };
        return bike;
    }

    /// <summary>
    /// Jungle and Snow hold five missions, City Test scaled twenty, on one layout.
    /// </summary>
    public static void Gameplay(int missions)
    {
        GameObject camera = MainCamera();
        camera.AddComponent<ScreenAdjust>().Cam = camera.GetComponent<Camera>();
        GameManager gm = Add<GameManager>("GameManager");
        GameTimer gt = Add<GameTimer>("GameTimer");
        MissionHandler mh = Add<MissionHandler>("MissionHandler");
        Sounds sounds = Add<Sounds>("Sounds");
        sounds.gameObject.AddComponent<AudioSource>();
        sounds.GameLose = Clip("GameLose");
        sounds.GameWin = Clip("GameWin");
        sounds.Three = Clip("Three");
        sounds.Two = Clip("Two");
        sounds.One = Clip("One");
        sounds.Go = Clip("Go");
        sounds.EngineSound = Clip("Engine");

        // GameManager, GameTimer and MissionHandler reference one another, so all three are
        // created before any field is set.
        gm.S = sounds;
        gm.GT = gt;
        gm.MH = mh;
        gm.myAds = Add<TestAds>("TestAds");
        gm.MainScore = Label("MainScore");
        gm.pause = Add<UIPanel>("Pause", null, false);
        gm.LoseGame = Add<UIPanel>("LoseGame", null, false);
        gm.Wingame = Add<UIPanel>("WinGame", null, false);
        gm.HelpPanel = Add<UIPanel>("Help");
        // The reason label and the revive offer sit under LoseGame, so they show only when that
        // panel does.
        gm.ReasonMissionFail = Label("Reason", gm.LoseGame.gameObject);
        GameObject revive = Obj("ReviveOffer", gm.LoseGame.gameObject, false);
        gm.ReviveLabel = new[] { Label("Revive", revive, "Revive"), Label("Retry", revive, "Retry") };
        GameObject hud = Obj("HUD");
        // Ten HUD buttons are created; index 7 is named Park, and that same object is the parking
        // button.
        gm.HudElements = Enumerable.Range(0, 10).Select(i => Add<UIButton>(i == 7 ? "Park" : "Hud" + i, hud).gameObject).ToArray();
        gm.ParkingBtn = gm.HudElements[7];
        gm.CarsToDisplay = Enumerable.Range(1, 6).Select(n => Bike(n, gm)).ToArray();
        // The first bike is the active car even though its object starts inactive.
        gm.ActiveCar = gm.CarsToDisplay[0];
        gm.EnemyCarsToDisplay = new[] { Enemy("Enemy1"), Enemy("Enemy2") };
        // Three car cameras are created, and only camera 0 starts active.
        gm.CarCameras = Enumerable.Range(0, 3).Select(CarCamera).ToArray();
        gm.DashBoard = Obj("DashBoard", null, false);
        gm.BikeInput = Obj("BikeInput", null, false);
        gm.BikeCamera = Obj("BikeCamera", null, false);
        gm.BikeCamera.AddComponent<BikeCamera>();
        gm.BlastParticles = Obj("Blast", null, false);
        gm.Lives = Enumerable.Range(1, 3).Select(i => Add<UITexture>("Life" + i)).ToArray();
        gm.Stars = Enumerable.Range(1, 3).Select(i => Add<UITexture>("Star" + i)).ToArray();
        gm.Stars2 = Enumerable.Range(1, 3).Select(i => Add<UITexture>("WinStar" + i, gm.Wingame.gameObject)).ToArray();
        gm.Lading = Obj("Lading", Obj("LoadingPanel"), false);
        gm.LoadingBar = Obj("LoadingBar", gm.Lading);

        gt.GM = gm;
        gt.S = sounds;
        gt.CountDownLabel = Label("CountDown");
        gt.CurrentTimeLabel = Label("Time");
        // This count also sets how many checkpoints the loop below builds.
        gt.TotalCPs = 3;
        gt.ScoreWin = Label("ScoreWin", gm.Wingame.gameObject);
        gt.TimerWin = Label("TimerWin", gm.Wingame.gameObject);
        gt.TimerBestWin = Label("TimerBestWin", gm.Wingame.gameObject);

        mh.GM = gm;
        mh.CurrentMissLabel = Label("MissionNumber");
        mh.CurrentLevel = Label("LevelNumber");
        mh.Lock = Obj("MissionLock", null, false);
        // Mission index i starts at x = 10i, so index 2 starts at (20, 0, 5); every mission faces
        // 90 degrees about y.
        mh.PlayerPositions = Enumerable.Range(0, missions).Select(i => new Vector3(10 * i, 0, 5)).ToArray();
        mh.PlayerRotations = Enumerable.Range(0, missions).Select(i => new Vector3(0, 90, 0)).ToArray();
        mh.Levels = Enumerable.Range(1, missions).Select(Level).ToArray();

        IntroCamera intro = Add<IntroCamera>("IntroCamera");
        intro.Center = Obj("Center").transform;
        intro.MH = mh;
        intro.GT = gt;
        gm.IntroCamera = intro.gameObject;

        InputOptions io = Add<InputOptions>("InputOptions");
        io.GM = gm;
        io.GT = gt;
        io.SL = Add<UISlider>("Intensity");
        io.UseG = Add<UIToggle>("UseGear");
        io.HUD = hud;
        io.Navigators = new[] { Obj("Left", hud), Obj("Right", hud) };
        io.NoGear = Obj("NoGear", hud, false);
        io.RaceBtn = Obj("RaceBtn", hud);
        io.BrakeBtn = Obj("BrakeBtn", hud);
        io.Controls = Obj("Controls", null, false);
        io.Challenges = Obj("Challenges", null, false);
        io.Offs = new[] { Obj("SteerOn", io.Controls), Obj("TiltOn", io.Controls), Obj("ButtonsOn", io.Controls) };

        DirectionArrow arrow = Add<DirectionArrow>("Arrow", Obj("ArrowHolder"));
        // Bound at build time to bike 1, the active car set above.
        arrow.AC = gm.ActiveCar;
        UILabel way = Label("Way");
        GameObject checkpoints = Obj("CheckPoints");
        for (int n = 1; n <= gt.TotalCPs; n++)
        {
            // Checkpoints are named "1" to "3" at z = 100, 200 and 300, and only the first starts
            // active. Each has a child "0" that starts active and a child "1" that starts
            // inactive.
            GameObject point = Obj("" + n, checkpoints, n == 1);
            point.transform.position = new Vector3(0, 0, 100 * n);
            point.AddComponent<CheckPoints>().GT = gt;
            Obj("0", point);
            Obj("1", point, false);
            WrongWay wrongWay = point.AddComponent<WrongWay>();
            wrongWay.Way = way;
            wrongWay.GM = gm;
            wrongWay.DA = arrow;
        }

        Add<ParkingCollider>("ParkingSpot").GM = gm;
        Add<RanAwayCollider>("RanAwayCollider").GM = gm;
        Add<ScoreImplementation>("Coin");
        // These tags are the only tagged objects in the scene besides Player and MainCamera.
        Obj("Pedestrian").tag = "Passenger";
        Obj("Road").tag = "Road";
        Obj("Cliff").tag = "DeathCollider";
        Obj("Barrier").AddComponent<MySpecificCollision>();

        ParkingStretagy taxi = Add<ParkingStretagy>("Taxi");
        taxi.GM = gm;
        taxi.Anims = new[] { new RuntimeAnimatorController { name = "PassengerIdle" }, new RuntimeAnimatorController { name = "PassengerWalk" } };
        // There is one passenger per mission, each starting with the idle controller, and all of
        // them are children of the taxi.
        taxi.Passengers = Enumerable.Range(1, missions).Select(i => Add<Animator>("Passenger" + i, taxi.gameObject)).Select(a => { a.runtimeAnimatorController = taxi.Anims[0]; return a.gameObject; }).ToArray();
        // The pick and drop points start inactive, one of each per mission.
        taxi.PickingPoints = Enumerable.Range(1, missions).Select(i => Obj("Pick" + i, taxi.gameObject, false)).ToArray();
        taxi.DroppingPoints = Enumerable.Range(1, missions).Select(i => Obj("Drop" + i, taxi.gameObject, false)).ToArray();

        GameObject mirrors = Obj("Mirrors");
        mirrors.AddComponent<RearCamerasClick>();
        Add<UITexture>("MirrorLeft", mirrors);
        Add<UITexture>("MirrorRight", mirrors);
    }

    static GameObject Bike(int n, GameManager gm)
    {
        // The bike root is inactive, and its "Car" child is tagged Player and carries the
        // collision scripts.
        GameObject bike = Obj("" + n, null, false);
        bike.AddComponent<BikeControl>();
        CollisionHandler car = Add<CollisionHandler>("Car", bike);
        car.gameObject.tag = "Player";
        car.GM = gm;
        car.gameObject.AddComponent<CarObstacleCollider>().CrashSound = Clip("Crash");
        return bike;
    }

    static GameObject Enemy(string name)
    {
        GameObject enemy = Obj(name);
        Obj("Body", enemy);
        return enemy;
    }

    static GameObject CarCamera(int i)
    {
        GameObject camera = Obj("CarCamera" + i, null, i == 0);
        // The Cam sits 2 up and 5 behind its Pivot.
        Obj("Cam", Obj("Pivot", camera)).transform.localPosition = new Vector3(0, 2, -5);
        return camera;
    }

    static GameObject Level(int mission)
    {
        GameObject level = Obj("Level" + mission, null, false);
        // Mission 2, for example, places its points at (20, 0, 50) and (50, 0, 80).
        Transform first = Obj("Point1", level).transform, second = Obj("Point2", level).transform;
        first.position = new Vector3(10 * mission, 0, 50);
        second.position = new Vector3(10 * mission + 30, 0, 80);
        level.AddComponent<MyCheckPoints>().myCheckPoints = new[] { first, second };
        return level;
    }

    public static void Wheel()
    {
        MainCamera();
        GameObject wheel = Obj("Wheel");
        wheel.AddComponent<Rigidbody>();
        ExampleWheelController controller = wheel.AddComponent<ExampleWheelController>();
        controller.acceleration = 2f;
        controller.motionVectorRenderer = Add<Renderer>("MotionVectors", wheel);
        // The material is fetched from the shared factory by shader name.
        controller.motionVectorRenderer.material = PostFX.Get("Hidden/Post FX/Motion Vectors");
    }

    static GameObject MainCamera()
    {
        GameObject camera = Obj("Main Camera");
        // The tag lets Camera.main find this camera.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        return camera;
    }

    static Notification Notice()
    {
        // The notification starts inactive, with its label as a child.
        Notification notice = Add<Notification>("Notification", null, false);
        notice.MyLabel = Label("NotificationLabel", notice.gameObject);
        return notice;
    }

    /// <summary>
    /// A new object; each has a collider, so that any of them can be hit or enter a trigger.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        // Every object gets a collider, so Host.Trigger and Host.Collide can be used with any of
        // them.
        go.AddComponent<Collider>();
        if (parent != null)
            go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    static UILabel Label(string name, GameObject parent = null, string text = "")
    {
        // Labels are always created active; only their parent decides whether they show.
        UILabel label = Add<UILabel>(name, parent);
        label.text = text;
        return label;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    static Material Paint(string name)
    {
        return new Material(Shader.Find("Standard")) { name = name };
    }
}
