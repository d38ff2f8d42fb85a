// The host's part (Unity's scene loading): builds the game's two scenes in code, as Unity would load
// them from their files, and sets every field that the scripts read. A scene is built under an
// inactive root, then activated. Missing art is an empty object. Not a game of its own.
using System.Reflection;
using SWS;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

public static class Scenes
{
    // What a caller presses or reads in the scene built last.
    public static MainMenuHandler menu;
    public static MainMenuLive menuBackground;
    public static LevelSelectionScript levels;
    public static LoadingHandler fade;
    public static GamePlayManager game;
    public static PlayerComponetsHandler jetHandler;
    // Seconds on the clock of every level.
    public static float levelTime = 120;

    /// <summary>
    /// Make uses this as the parent when none is given, and Begin replaces it for each scene. It
    /// stays inactive while the scene method sets fields, so in Unity no script's Awake runs until
    /// every reference it reads has been assigned.
    /// </summary>
    static GameObject root;

    /// <summary>
    /// Engine.scenes is keyed by scene name, so loading "MainMenu" or "GamePlay" calls the matching
    /// build method below.
    /// </summary>
    public static void Register()
    {
        Engine.scenes["MainMenu"] = MainMenu;
        Engine.scenes["GamePlay"] = GamePlay;
    }

    /// <summary>
    /// When parent is null the object goes under root, so Begin must have run first. The active
    /// flag sets only this object's own state, and children of an inactive object stay inactive in
    /// the hierarchy.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject o = new GameObject(name);
        o.transform.SetParent((parent ?? root).transform);
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// Returns the new component rather than its object, so callers reach the object through
    /// .gameObject.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// The position is local to the parent. For example, At("Start", level, 0, 0, -2) sits two
    /// units behind that level's own origin, wherever the level is placed.
    /// </summary>
    static GameObject At(string name, GameObject parent, float x, float y, float z, bool active = true)
    {
        GameObject o = Make(name, parent, active);
        o.transform.localPosition = new Vector3(x, y, z);
        return o;
    }

    /// <summary>
    /// Each scene begins with a fresh inactive root and its own SoundManager.
    /// </summary>
    static void Begin()
    {
        root = new GameObject("Scene");
        root.SetActive(false);
        SoundManager sounds = Add<SoundManager>("SoundManager");
        // Reflection gives every public AudioSource field of SoundManager its own AudioSource on
        // the same object, so a new AudioSource field is filled without a change here.
        foreach (FieldInfo f in typeof(SoundManager).GetFields())
            if (f.FieldType == typeof(AudioSource)) f.SetValue(sounds, sounds.gameObject.AddComponent<AudioSource>());
    }

    public static void MainMenu()
    {
        Begin();
        GSSInAppPurchases store = Add<GSSInAppPurchases>("Store");
        store.SKUS = new[] { new GSSInAppPurchases.SKU { ID = "remove_ads" }, new GSSInAppPurchases.SKU { ID = "unlock_all_levels" } };
        fade = Add<LoadingHandler>("LoadingOverlay");
        fade.LoadingLayer = fade.gameObject.AddComponent<Image>();
        fade.alphaDecreaseAmount = 0.3f;

        menuBackground = Add<MainMenuLive>("MenuBackground");
        GameObject bg = menuBackground.gameObject;
        // Only the ground car and its camera start active. The converter, the flying car, its
        // camera and the enemy spawner start inactive.
        menuBackground.groundcar = Make("GroundCar", bg);
        menuBackground.converter = Make("Converter", bg, false);
        menuBackground.groundcam = Make("GroundCam", bg);
        menuBackground.flyingcar = Make("FlyingCar", bg, false);
        menuBackground.flyingcar.transform.localRotation = Quaternion.Euler(10, 20, 30);
        menuBackground.flyingcarcam = Make("FlyingCarCam", bg, false);
        menuBackground.enemyspawner = Make("EnemySpawner", bg, false);

        levels = Add<LevelSelectionScript>("LevelSelection", null, false);
        GameObject ls = levels.gameObject;
        levels.simpleLevels = Make("SimpleLevels", ls);
        levels.levelCards = levels.simpleLevels.transform;
        // Builds 19 cards, Level0 to Level18, each with Lock and LockOverlay children. That count
        // matches the 19 levels, timers and plane arrays built in GamePlay.
        for (int i = 0; i <= 18; i++)
        {
            GameObject card = Make("Level" + i, levels.simpleLevels);
            Make("Lock", card);
            Make("LockOverlay", card);
        }
        levels.unlockAllButton = Make("UnlockAllButton", ls);
        // realLoading and robotSelection are placed under the scene root, not under
        // LevelSelection, so they do not share that panel's hidden state.
        levels.realLoading = Make("Loading", null, false);
        levels.robotSelection = Make("RobotSelection", null, false);

        menu = Add<MainMenuHandler>("MainMenu");
        menu.aboutUsDialogue = Make("AboutUs", menu.gameObject, false);
        menu.settingsDialogue = Make("Settings", menu.gameObject, false);
        menu.rateUsDialogue = Make("RateUs", menu.gameObject, false);
        menu.levelSelection = ls;
        menu.dummyEnvironment = Make("DummyEnvironment");
        // Activation comes last, after every field is set; this is when the scene's scripts start.
        root.SetActive(true);
    }

    public static void GamePlay()
    {
        Begin();
        game = Add<GamePlayManager>("GamePlayManager");
        GamePlayManager g = game;
        GameObject gm = g.gameObject;
        // The chained assignment stores the UI both in g.gpUiManager and in the local ui that the
        // lines below fill.
        GpUiManager ui = g.gpUiManager = Add<GpUiManager>("UI");
        GameObject u = ui.gameObject;
        ui.controls = Make("Controls", u);
        ui.robotControls = Make("RobotControls", u);
        ui.rccControls = Make("RccControls", u, false);
        ui.jetControls = Make("JetControls", u, false);
        ui.weaponControls = Make("WeaponControls", u, false);
        ui.rocketLauncherButton = Make("RocketButton", u);
        ui.criminalCount = Make("CriminalCount", u);
        ui.flyButton = Make("FlyButton", u);
        ui.landButton = Make("LandButton", u, false);
        ui.pickUpButton = Make("PickUpButton", u, false);
        ui.healthBar = Add<Image>("HealthBar", u);
        ui.enemyBar = Add<Text>("EnemyBar", u);
        ui.loading = Make("Loading", u, false);
        // The dialogue is stored as a GameObject, not as its LevelEndHandler. Program reads its
        // activeSelf to learn whether the level was won.
        ui.levelCompleteDialogue = Add<LevelEndHandler>("LevelCompleteDialogue", u, false).gameObject;
        ui.levelFailDialogue = Add<LevelEndHandler>("LevelFailDialogue", u, false).gameObject;
        ui.pauseDialogue = Add<PauseHandler>("PauseDialogue", u, false);
        ui.pauseDialogue.jetmap = Make("JetMap", u, false);
        ObjectiveDialogueHandler objective = ui.objectiveDialogue = Add<ObjectiveDialogueHandler>("ObjectiveDialogue", u, false);
        // The objective text field is a Text on the dialogue's own object.
        // GpUiManager.ShowObjectiveDialogue writes to it through SetObjectiveText.
        objective.objectiveTextField = objective.gameObject.AddComponent<Text>();
        objective.commoncontrols = new[] { Make("Joystick", u), Make("ActionButtons", u) };
        objective._GamePlayManager = g;
        g.carButton = Make("CarButton", u);
        g.robotButton = Make("RobotButton", u, false);
        g.flyingcarActiveButton = Make("FlyingCarButton", u);
        g.flyingcarDeActiveButton = Make("GroundCarButton", u, false);
        g.healthBarFiller = Add<Image>("JetHealthBar", u);
        g.map = Make("Map", u, false);
        g.bl_MiniMaphandler = Add<bl_MiniMap>("MiniMap", u);

        g._gTimer = Add<GTimer>("Timer");
        g._gTimer.timerImage = g._gTimer.gameObject.AddComponent<Image>();
        // One timer per level index, 0 to 18, and every level gets levelTime seconds.
        g._timerPerLevel = new float[19];
        for (int i = 0; i <= 18; i++) g._timerPerLevel[i] = levelTime;

        // The robot, its guns and rocket launcher.
        GameObject robot = g.myPlayer = Make("Robot");
        // FinalSpotHandler completes a rescue only when a collider tagged "Player" enters it, so
        // this tag is what lets the robot finish that level.
        robot.tag = "Player";
        robot.AddComponent<Collider>().size = new Vector3(1, 2, 1);
        robot.AddComponent<HeroCtrl>();
        robot.AddComponent<HeroCamera>();
        robot.AddComponent<HeroControllerExtension>().weaponary = Make("Weapons", robot, false);
        // The mover starts disabled and points at a target 100 units ahead along z.
        MoveTowards mover = robot.AddComponent<MoveTowards>();
        mover.enabled = false;
        mover._animator = robot.AddComponent<Animator>();
        mover.target = At("PlaneTarget", null, 0, 0, 100).transform;
        g.playerCam = Add<ShakeCamera>("PlayerCam").gameObject;
        g.dustParticles = Make("DustParticles", robot, false);
        g.robotDeathScene = Make("RobotDeathScene", null, false);
        g.flareParticles = Make("Sparks", g.robotDeathScene);
        GameObject prefabs = Make("Prefabs", null, false);
        // The shell and spark objects sit under the inactive Prefabs object. Both miniguns share
        // them, and only the shell is tagged EmptyShell.
        GameObject shell = Make("Shell", prefabs), spark = Make("Spark", prefabs);
        shell.tag = "EmptyShell";
        // The two guns hang one unit left and one unit right of the robot, one unit up. Only the
        // first is marked gunOne.
        g.miniGunFireHandler = MiniGun(g, "MiniGun1", -1, shell, spark, true);
        g.miniGunFireHandler2 = MiniGun(g, "MiniGun2", 1, shell, spark, false);
        // Gun and Gun1 are the Animation components that MiniGun adds to each gun's object.
        g.Gun = g.miniGunFireHandler.GetComponent<Animation>();
        g.Gun1 = g.miniGunFireHandler2.GetComponent<Animation>();
        g.rocketLauncherHandler = Add<LauncherMechanics_Handler>("RocketLauncher", robot);
        // The launch point is the launcher's own transform, a child of the robot at local zero.
        // Rockets therefore start at the robot's position and follow it as it moves.
        g.rocketLauncherHandler.launchPoint = g.rocketLauncherHandler.transform;
        // The missile template lives under the inactive Prefabs object. LauncherMechanics_Handler
        // instantiates copies of it, each carrying a HomingMissile_Launcher.
        g.rocketLauncherHandler.missile = Make("Missile", prefabs);
        g.rocketLauncherHandler.missile.AddComponent<HomingMissile_Launcher>();
        g.rocketLauncherHandler.missile.tag = "Missile";
        g.robotHat = new Material();
        g.robotBody = new Material();
        g.robotHatTexture = new[] { new Texture() };
        g.robotBodyTexture = new[] { new Texture() };
        g.flyingCarBodyTexture = new[] { new Material() };
        g.myTiger = Make("Tiger", null, false);
        g.myTigerCam = Make("TigerCam", null, false);

        // The car, the flying car and the jet.
        g.groundcarParent = Make("GroundCarParent", null, false);
        g.groundCar = Make("GroundCar", g.groundcarParent);
        g.rccCamera = Make("RccCamera", null, false);
        g.transferRobo = Make("TransferRobo", null, false);
        g.convertedRobocarAnim = g.transferRobo.AddComponent<Animation>();
        g.convertedcar = Make("ConvertedCar", null, false);
        g.convertedFlyingcarAnim = g.convertedcar.AddComponent<Animation>();
        g._flyingDummyCarMesh = g.convertedcar.AddComponent<MeshRenderer>();
        g.jetParent = Make("JetParent", null, false);
        g.jet = Make("Jet", g.jetParent);
        g.jet.AddComponent<FlightSystem>();
        g.jet.AddComponent<DamageManager>();
        g._flyingCarMesh = g.jet.AddComponent<MeshRenderer>();
        g.jetcam = Add<PostProcessingBehaviour>("JetCam", null, false).gameObject;
        g.jetcam.GetComponent<PostProcessingBehaviour>().profile = new PostProcessingProfile();
        g.boostParticles = Make("BoostParticles", null, false);
        g.robotConversionSound = gm.AddComponent<AudioSource>();
        g.boostSound = gm.AddComponent<AudioSource>();
        // These arrays list robot, car and jet in the same order, with each one's camera at the
        // matching index in _AllCam.
        g._AllPlayers = new[] { robot.transform, g.groundCar.transform, g.jet.transform };
        g._AllTransformations = new[] { g.transferRobo.transform, g.convertedcar.transform };
        g._AllCam = new[] { g.playerCam.transform, g.rccCamera.transform, g.jetcam.transform };
        // There are no shields, and the game starts with the robot as the current player.
        g._AllShields = new Transform[0];
        g._currentPlayer = robot.transform;

        // The jet's handler is also kept in Scenes.jetHandler so callers can reach it.
        PlayerComponetsHandler jh = jetHandler = g.jet.AddComponent<PlayerComponetsHandler>();
        jh._playerCam = g.jetcam.transform;
        jh.crntTransformation = g.convertedcar.transform;
        jh.newPlayer = g.jet.transform;
        jh._controls = ui.jetControls.transform;
        jh._transformationControls = Make("TransformationControls", u, false).transform;
        jh._GamePlayManager = g;
        jh._animation = g.convertedFlyingcarAnim;
        jh.boostParticles = g.boostParticles;
        jh._MoveTowards = mover;
        // Both arrays have 19 entries, one per level, and the level loop fills entry i with
        // children of level i.
        jh._planeCamera = new Transform[19];
        jh._planeStartPosition = new Transform[19];

        PersonSwitchingHandler persons = ui.personSwitchingHandler = Add<PersonSwitchingHandler>("PersonSwitching");
        persons.level2PersonInHand = Make("PersonInHand", robot, false);

        // The levels: child N of LevelHandler is level N.
        g.levelHandler = Add<LevelHandler>("Levels");
        for (int i = 0; i <= 18; i++)
        {
            LevelModel level = Add<LevelModel>("Level" + i, g.levelHandler.gameObject, false);
            GameObject l = level.gameObject;
            level.objectiveText = "Objective of level " + i;
            level.startPosition = At("Start", l, 0, 0, -2).transform;
            level._plane = Make("Plane", l, false).transform;
            // Each level starts with the robot as its only player, camera and control set. Parking
            // later replaces these arrays for level 4.
            level._levelPlayers = new[] { robot.transform };
            level._levelPlayersCam = new[] { g.playerCam.transform };
            level._levelPlayersControls = new[] { ui.robotControls.transform };
            // Every level is a shooting level except levels 1 and 2.
            level.isShootingLevel = i != 1 && i != 2;
            level.criminalCount = 2;
            jh._planeCamera[i] = Make("PlaneCamera", l, false).transform;
            jh._planeStartPosition[i] = At("PlaneStart", l, 0, 50, -100).transform;
            // && binds tighter than ||, so this reads (shooting and not 3 and not 4) or level 2.
            // That gives criminals to levels 0, 2 and 5 to 18, and none to levels 1, 3 and 4.
            if (level.isShootingLevel && i != 3 && i != 4 || i == 2)
            {
                Enemy(l, robot, 10);
                Enemy(l, robot, 20);
            }
            // Only levels above TotalLevels (16), that is 17 and 18, get a battle handler that
            // needs two kills.
            if (i > GameConstants.TotalLevels) l.AddComponent<RobotBattleHandler>().enemiesToKill = 2;
        }
        // GetChild(n) finds level n because the loop added the levels in index order. Level 1
        // becomes the rescue level, 2 the dual level, 3 the stunt level and 4 the parking level.
        LevelModel rescue = g.levelHandler.transform.GetChild(1).GetComponent<LevelModel>();
        rescue.isRescueLevel = true;
        Rescue(rescue, persons);
        LevelModel dual = g.levelHandler.transform.GetChild(2).GetComponent<LevelModel>();
        dual.isDualLevel = true;
        dual.pickingPosition = At("PickingPosition", dual.gameObject, 0, 0, 5).transform;
        LevelModel stunts = g.levelHandler.transform.GetChild(3).GetComponent<LevelModel>();
        stunts.isStuntLevel = true;
        stunts.totalStunts = 2;
        stunts._stunts = Make("Stunts", stunts.gameObject, false).transform;
        Parking(g.levelHandler.transform.GetChild(4).GetComponent<LevelModel>(), ui);
        root.SetActive(true);
    }

    /// <summary>
    /// Builds one minigun on the robot. The muzzle sits 30 units ahead, and the shell spawn, tracer
    /// and rotating barrel are children of the gun.
    /// </summary>
    static MiniGun_FireScript_Handler MiniGun(GamePlayManager g, string name, float x, GameObject shell, GameObject spark, bool gunOne)
    {
        GameObject o = At(name, g.myPlayer, x, 1, 0);
        MiniGun_FireScript_Handler gun = o.AddComponent<MiniGun_FireScript_Handler>();
        o.AddComponent<Animation>();
        At("Muzzle", o, 0, 0, 30);
        gun.startPosition = o.transform;
        gun.ParentTransform = o.transform;
        gun.gunOne = gunOne;
        gun.barrelRotationSpeed = 720;
        gun.emptyshells = shell;
        gun.fireParticle = spark;
        // Both shell spawn fields point at the same ShellSpawn object, whichever gun uses them.
        gun.emptyShellSpawn_location = gun.emptyShellSpawn_locationForGun2 = Make("ShellSpawn", o);
        gun.bulletTracer = Make("BulletTracer", o);
        gun.bulletTracer.AddComponent<ParticleSystem>();
        gun.miniGun_FrontSideRotator = Make("Barrel", o);
        Make("MuzzleFlash", gun.miniGun_FrontSideRotator).AddComponent<MeshRenderer>();
        // Both guns shake the same player camera.
        gun.cam = g.playerCam.GetComponent<ShakeCamera>();
        return gun;
    }

    /// <summary>
    /// A criminal stands one unit up and z units ahead of its level's origin. It has a 4×4×1 box,
    /// the default 100 hit points from CharacterDamage, and an NPCAttack aimed at the robot.
    /// </summary>
    static void Enemy(GameObject level, GameObject robot, float z)
    {
        GameObject enemy = At("Criminal", level, 0, 1, z);
        enemy.tag = "Enemy";
        enemy.AddComponent<Collider>().size = new Vector3(4, 4, 1);
        enemy.AddComponent<CharacterDamage>();
        // The enemy's tag "Enemy" is also what the rocket launcher searches for when it picks a
        // target.
        enemy.AddComponent<NPCAttack>().target = robot.transform;
        Make("Head", enemy);
    }

    static void Rescue(LevelModel level, PersonSwitchingHandler persons)
    {
        GameObject l = level.gameObject;
        level.pickingPosition = At("PickingPosition", l, 30, 0, 5).transform;
        PersonHitHandler cutscene = l.AddComponent<PersonHitHandler>();
        cutscene.walkingDelay = 1;
        cutscene.hitDelay = 2;
        cutscene.walkingPerson = At("WalkingPerson", l, 20, 0, 0);
        cutscene.walkingPerson.AddComponent<Animator>();
        splineMove walk = cutscene.walkingPerson.AddComponent<splineMove>();
        walk.waypoints = new[] { At("Waypoint", l, 30, 0, 0).transform };
        cutscene.cutSceneCam = Make("CutSceneCam", l);
        GameObject hitCar = Make("HitCar", l);
        cutscene.wheelAnims = new[] { hitCar.AddComponent<Animation>() };
        // The injured person is shared: the same object is the cutscene's real injured person and
        // the switching handler's lying person.
        cutscene.realInjuredPerson = persons.level2LyingPerson = At("InjuredPerson", l, 30, 0, 0, false);
        cutscene.trafficCar = Make("TrafficCar", l);

        // The pick-up zone (x = 30) and the drop-off spot (x = -30) start inactive. Each is a
        // 4×4×4 trigger, and the drop-off completes the level when the Player enters it.
        PickUpHandler zone = At("PickUpZone", l, 30, 0, 0, false).AddComponent<PickUpHandler>();
        cutscene.pickingSpot = zone.gameObject;
        Collider area = zone.gameObject.AddComponent<Collider>();
        area.isTrigger = true;
        area.size = new Vector3(4, 4, 4);
        zone.mapPoint = Make("MapPoint", zone.gameObject);
        Make("Victim", zone.gameObject).AddComponent<SkinnedMeshRenderer>();
        zone.finalSpot = At("FinalSpot", l, -30, 0, 0, false);
        zone.finalSpot.AddComponent<FinalSpotHandler>();
        Collider drop = zone.finalSpot.AddComponent<Collider>();
        drop.isTrigger = true;
        drop.size = new Vector3(4, 4, 4);
    }

    static void Parking(LevelModel level, GpUiManager ui)
    {
        GameObject l = level.gameObject;
        level.isCarLevel = true;
        level.totalParkings = 2;
        level._parkingObjects = new Transform[2];
        level._parkingPoints = new Transform[2];
        // These replace the single-robot arrays that the level loop set for level 4. Index i of
        // each array belongs to parking i.
        level._levelPlayers = new Transform[2];
        level._levelPlayersCam = new Transform[2];
        level._levelPlayersControls = new Transform[2];
        for (int i = 0; i < 2; i++)
        {
            level._parkingObjects[i] = Make("ParkingObject", l, false).transform;
            level._parkingPoints[i] = Make("ParkingPoint", l, false).transform;
            level._levelPlayers[i] = Make("ParkingCar", l, false).transform;
            level._levelPlayersCam[i] = Make("ParkingCarCam", l, false).transform;
            // The parking controls are placed under the UI object, not under the level.
            level._levelPlayersControls[i] = Make("ParkingControls", ui.gameObject, false).transform;
        }
        // The traffic spline has a single waypoint, 100 units ahead of the level origin.
        level._splineMove = Make("Traffic", l).AddComponent<splineMove>();
        level._splineMove.waypoints = new[] { At("TrafficEnd", l, 0, 0, 100).transform };
    }
}
