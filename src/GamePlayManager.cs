/*
 * Coordinates one gameplay scene by listening to static events raised by level, UI, weapon, enemy
 * and player scripts and turning them into calls on the robot controller, the UI manager and scene
 * objects. Shared state lives in the singleton instance, a progress counter compared against a
 * target count to decide level completion, and static flags such as isBoostPressed and
 * GameConstants.isShowingWarning. Switching between ground car, robot and jet follows one pattern.
 * The source is hidden and an animated proxy plays for timeToTransform seconds in a coroutine.
 * Then the target is placed and activated, the minimap is retargeted and controls are restored.
 * Awake caches the controller and camera components that most handlers rely on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

public class GamePlayManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first manager to run Awake; a later one leaves it untouched. The static EnemyDied
    /// routes kills through it.
    /// </summary>
    public static GamePlayManager instance = null;
    /// <summary>
    /// Set while a boost is held and cleared on release by both boost pairs; static so other
    /// scripts can read it without a reference.
    /// </summary>
    public static bool isBoostPressed;

    /// <summary>
    /// Cached from myPlayer in Awake; the flying, pickup, combat and joystick handlers all go
    /// through playerController.
    /// </summary>
    private HeroCamera playerCamera;
    private HeroCtrl playerController;
    public HeroControllerExtension playerControllerExtension;    

    public GameObject myTiger;
    public GameObject myTigerCam;
    public GameObject myTigerDustParticles;
    public GameObject myPlayer;
    public GameObject playerCam;
    /// <summary>
    /// Shake component on playerCam, cached in Awake and driven by OnLandingEffect.
    /// </summary>
    private ShakeCamera camObj;
    public GameObject dustParticles;

    public MiniGun_FireScript_Handler miniGunFireHandler;
    public MiniGun_FireScript_Handler miniGunFireHandler2;

    public LauncherMechanics_Handler rocketLauncherHandler;


    public MiniGun_FireScript_Handler tigerMiniGunFireHandler;
    public MiniGun_FireScript_Handler tigerMiniGunFireHandler2;

    public LauncherMechanics_Handler tigerRocketLauncherHandler;

    public GpUiManager gpUiManager;
    public LevelHandler levelHandler;
    /// <summary>
    /// Stored by SetPickUpPosition and read by OnPickingPosition, which needs it assigned first.
    /// </summary>
    private Transform pickingUpPosition;


    /// <summary>
    /// Target set through SetEnemiesToKill. It is compared with enemiesKilledSoFar by equality, so
    /// completion triggers only on the exact matching count.
    /// </summary>
    private int totalEnemiesToKill;
    /// <summary>
    /// Shared progress counter: enemy kills, cleared parkings and cleared stunts all increment it,
    /// and UpdateEnemyBar shows it as killed/total.
    /// </summary>
    public int enemiesKilledSoFar;
    /// <summary>
    /// Level type pushed by LevelHandler; a value of 3 stops EnemyKilled from completing the level
    /// on its own.
    /// </summary>
    private int currentLevelType;

    public Texture[] robotBodyTexture;
    public Texture[] robotHatTexture;
    public Material[] flyingCarBodyTexture;
    public Material[] flyingCarWingsTexture;
    public MeshRenderer _groundCarMesh;
    public MeshRenderer[] _transformationCarMesh;
    public MeshRenderer _flyingCarMesh;
    public MeshRenderer _flyingDummyCarMesh;
    public MeshRenderer[] _flyingCarWingsMesh;
    public MeshRenderer[] _flyingDummyCarWingsMesh;
    public Material carMaterial;
    public Material wigsMaterial;
    public Material groundCarMaterial;
    public Material transformationCarMaterial;

    public Material robotHat;
    public Material robotBody;

    public GameObject groundCar;
    public GameObject convertedcar;
    public Animation convertedFlyingcarAnim;
    public Animation convertedRobocarAnim;

    public GameObject rccCamera;

    public GameObject jet;
    public GameObject jetcam;

    public GameObject transferRobo;

    public GameObject jetControls;
    public GameObject enemySpawner;

    public GameObject flyingcarActiveButton;
    public GameObject flyingcarDeActiveButton;
    public GameObject carButton;
    public GameObject robotButton;

    public GameObject jetParent;
    public GameObject groundcarParent;
    public GameObject dummyEnv;

    public AudioSource robotConversionSound;


    private Animation jetToRobotAnim;
    private Animation robotToJetAnim;

    public GameObject boostButton;

    public AudioSource boostSound;
    public GameObject boostParticles;

    public Image healthBarFiller;

    public Animation Gun;
    public Animation Gun1;
    public GameObject map;
    public GameObject map2;
    /// <summary>
    /// Seconds each conversion proxy plays before the target vehicle or player is activated; every
    /// conversion coroutine waits this long.
    /// </summary>
    public float timeToTransform = 2.5f;

    public GameObject robotDeathScene;
    public GameObject flareParticles;

    public bl_MiniMap bl_MiniMaphandler;
    public bl_MiniMap bl_MiniMaphandler2;

    public GameObject flyingConversionButtons;
    public GameObject robocarConversionButtons;

    public Transform _playerCar;
    public Transform _robotCarTransformation;
    public Transform _playerRobot;
    public Transform _playerBike;
    public Transform _robotBikeTransformation;
    public Transform _playerRobotCam;
    public Transform _carCam;
    public Transform _bikeCam;
    public Transform[] _AllPlayers;
    public Transform[] _AllTransformations;
    public Transform[] _AllShields;
    public Transform[] _AllCam;
    public Transform _transformationToPlay;
    public Transform _currentPlayer;
    public PlayerComponetsHandler _currentPlayerComponetsHandler;
    public Transform _attackStateDialog;
    public GTimer _gTimer;
    /// <summary>
    /// Time limits indexed by GameConstants.currentLevel in Awake, so it needs an entry at every
    /// level index in use.
    /// </summary>
    public float[] _timerPerLevel;
    /// <summary>
    /// Handle of the running FireCoroutine, kept so OnFireUp can cancel a gun opening that has not
    /// started firing yet.
    /// </summary>
    Coroutine fireCo;

    #region Events
    /// <summary>
    /// Static events outlive this object, so each subscription made here is removed again in
    /// OnDisable. Adding one without its matching removal would leave a reloaded scene calling into
    /// a destroyed manager.
    /// </summary>
    void OnEnable()
    {
        // The timer calls the UI's fail dialogue directly, so running out of time fails the level
        // without passing through this class.
        _gTimer.TimerFinished+= gpUiManager.ShowLevelFailDialogue;

        LevelHandler.SetPickUpPosition += SetPickUpPosition;
        LevelHandler.SetLevelType += SetLevelType;
        LevelHandler.SetLevelObjectiveText += SetLevelObjectiveText;
        LevelHandler.ShowWeaponary += ShowWeaponary;
        LevelHandler.SetStartPosition += SetStartPosition;
        LevelHandler.SetEnemiesToKill += SetEnemiesToKill;
        // Several sources feed the same handlers: two level scripts can set the kill target, and
        // many mission scripts share ShowLevelObjective.
        RobotBattleHandler.SetEnemiesToKill += SetEnemiesToKill;
        RobotBattleHandler.ShowLevelObjective += ShowLevelObjective;



        GpUiManager.OnFlyPressed += OnFlyPressed;
        GpUiManager.OnFirePressed += OnFirePressed;
        GpUiManager.OnEquipWeaponPressed += OnEquipWeaponPressed;
        GpUiManager.OnRocketFirePressed += OnRocketFirePressed;
        GpUiManager.OnPickUpPressed += OnPickUpPressed;
        GpUiManager.DisableJoyStick += DisableJoyStick;
        GpUiManager.StopRobotFlying += StopRobotFlying;
        GpUiManager.ShowWarning += ShowWarning;
        GpUiManager.CancelWarning += CancelWarning;
        GpUiManager.OnRobotDied += OnRobotDied;

        LauncherMechanics_Handler.SetRocketButton += SetRocketButton;

        HeroControllerExtension.NormalizedHealthLeft += NormalizedHealthLeft;
        HeroControllerExtension.HasPickedUpPerson += HasPickedUpPerson;
        HeroControllerExtension.OnLandingEffect += OnLandingEffect;

        NPCAttack.ConsumePlayerHealth += ConsumePlayerHealth;

        MiniGun_FireScript_Handler.GunBulletsFired += GunBulletsFired;
        MiniGun_FireScript_Handler.SetYAxis += SetYAxis;

        HomingMissile_Launcher.RocketFired += RocketFired;

        ObjectiveDialogueHandler.ShowControls += ShowControls;

        PickUpHandler.OnPickingPosition += OnPickingPosition;

        AccidentHandler.ShowLevelObjective += ShowLevelObjective;

        HiestHandler.ShowLevelObjective += ShowLevelObjective;

        petrolPumpBlastHandler.ShowLevelObjective += ShowLevelObjective;

        PersonHitHandler.ShowLevelObjective += ShowLevelObjective;

        AmbulanceHandler.ShowLevelObjective += ShowLevelObjective;

        RoofTopFireHandler.ShowLevelObjective += ShowLevelObjective;

        TriosLevelHandler.ShowLevelObjective += ShowLevelObjective;


        FinalSpotHandler.LevelCompleteHandler += LevelCompleteHandler;

        CharacterDamage.EnemyKilled += EnemyKilled;

        LevelEndHandler.OnNextPressed += OnNextPressed;
        LevelEndHandler.OnRestartPressed += OnRestartPressed;

        HeroCtrl.RobotFlyingStopped += RobotFlyingStopped;
        PauseHandler.ShowGameControls += ShowControls;
        PauseHandler.OnRestartPressed += OnRestartPressed;

        TutorialHandler.LevelCompleteHandler += TutuorialEnd;
        TutorialHandler.DisableJoyStick += DisableJoyStick;

        TriosLevelHandler.SetPickUpPosition += SetPickUpPosition;
        DropPerson.OnDropingPosition += OnDropingPosition;

        // Mode buttons map onto the conversion routines. Robot mode leaves the ground car and jet
        // mode returns to it. The flying pair swaps between ground car and jet.
        GpUiManager.OnSwitchToRobotMode += ConverToRobot;
        GpUiManager.OnSwitchTojetMode += ConvertToGroundcar;
        GpUiManager.OnFlyingCarMode += FlyingCarActive;
        GpUiManager.OnGroundCarMode += GroundCarActive;
        GpUiManager.OnBoost += BoostActive;
        GpUiManager.OnBoostDeactive += BoostDeActive;
    }

    /// <summary>
    /// Mirrors OnEnable removal for removal; keep both lists in step when adding an event.
    /// </summary>
    void OnDisable()
    {
        _gTimer.TimerFinished-= gpUiManager.ShowLevelFailDialogue;

        GpUiManager.OnFlyPressed -= OnFlyPressed;
        GpUiManager.OnFirePressed -= OnFirePressed;
        GpUiManager.OnEquipWeaponPressed -= OnEquipWeaponPressed;
        GpUiManager.OnRocketFirePressed -= OnRocketFirePressed;
        GpUiManager.OnPickUpPressed -= OnPickUpPressed;
        GpUiManager.DisableJoyStick -= DisableJoyStick;
        GpUiManager.StopRobotFlying -= StopRobotFlying;
        GpUiManager.CancelWarning -= CancelWarning;
        GpUiManager.ShowWarning -= ShowWarning;
        GpUiManager.OnRobotDied -= OnRobotDied;

        LauncherMechanics_Handler.SetRocketButton -= SetRocketButton;

        HeroControllerExtension.NormalizedHealthLeft -= NormalizedHealthLeft;
        HeroControllerExtension.HasPickedUpPerson -= HasPickedUpPerson;
        HeroControllerExtension.OnLandingEffect -= OnLandingEffect;

        NPCAttack.ConsumePlayerHealth -= ConsumePlayerHealth;

        MiniGun_FireScript_Handler.GunBulletsFired -= GunBulletsFired;
        MiniGun_FireScript_Handler.SetYAxis -= SetYAxis;

        HomingMissile_Launcher.RocketFired -= RocketFired;

        LevelHandler.SetLevelType -= SetLevelType;
        LevelHandler.SetLevelObjectiveText -= SetLevelObjectiveText;
        LevelHandler.ShowWeaponary -= ShowWeaponary;
        LevelHandler.SetStartPosition -= SetStartPosition;
        LevelHandler.SetPickUpPosition -= SetPickUpPosition;
        LevelHandler.SetEnemiesToKill -= SetEnemiesToKill;

        ObjectiveDialogueHandler.ShowControls -= ShowControls;

        PickUpHandler.OnPickingPosition -= OnPickingPosition;

        AccidentHandler.ShowLevelObjective -= ShowLevelObjective;

        HiestHandler.ShowLevelObjective -= ShowLevelObjective;

        petrolPumpBlastHandler.ShowLevelObjective -= ShowLevelObjective;

        PersonHitHandler.ShowLevelObjective -= ShowLevelObjective;

        AmbulanceHandler.ShowLevelObjective -= ShowLevelObjective;

        RoofTopFireHandler.ShowLevelObjective -= ShowLevelObjective;

        FinalSpotHandler.LevelCompleteHandler -= LevelCompleteHandler;

        TriosLevelHandler.ShowLevelObjective -= ShowLevelObjective;

        CharacterDamage.EnemyKilled -= EnemyKilled;

        LevelEndHandler.OnNextPressed -= OnNextPressed;
        LevelEndHandler.OnRestartPressed -= OnRestartPressed;

        HeroCtrl.RobotFlyingStopped -= RobotFlyingStopped;
        PauseHandler.ShowGameControls -= ShowControls;
        PauseHandler.OnRestartPressed -= OnRestartPressed;

        TutorialHandler.LevelCompleteHandler -= TutuorialEnd;
        TutorialHandler.DisableJoyStick -= DisableJoyStick;

        TriosLevelHandler.SetPickUpPosition -= SetPickUpPosition;
        DropPerson.OnDropingPosition -= OnDropingPosition;

        RobotBattleHandler.SetEnemiesToKill -= SetEnemiesToKill;
        RobotBattleHandler.ShowLevelObjective -= ShowLevelObjective;

        GpUiManager.OnSwitchToRobotMode -= ConverToRobot;
        GpUiManager.OnSwitchTojetMode -= ConvertToGroundcar;
        GpUiManager.OnFlyingCarMode -= FlyingCarActive;
        GpUiManager.OnGroundCarMode -= GroundCarActive;
        GpUiManager.OnBoost -= BoostActive;
        GpUiManager.OnBoostDeactive -= BoostDeActive;
    }
    #endregion


    void Awake()
    {
        ConsoliGSSUtills.hideBanner();
        if (dummyEnv)
        {
            dummyEnv.SetActive(false);
        }
        // Only the first manager claims instance; a second one still initialises itself, but
        // EnemyDied keeps calling the first.
        if (instance == null)
        {
            instance = this;
        }
        playerController = myPlayer.GetComponent<HeroCtrl>();
        playerControllerExtension = myPlayer.GetComponent<HeroControllerExtension>();
        playerCamera = myPlayer.GetComponent<HeroCamera>();
        camObj = playerCam.GetComponent<ShakeCamera>();
        // Both setters index their arrays by GameConstants.currentRobot, so each array needs an
        // entry for every robot index.
        SetTexture();
        SetCarMaterial();
        _gTimer.SetTimer(_timerPerLevel[GameConstants.currentLevel]);
    }

    void Start()
    {
        SoundManager.instance.SetGp(true);
        // Shows the killed/total text after ten seconds, using whatever counts the level scripts
        // have set by then.
        StartCoroutine(UpdateEnemyBar(10));
        // The flag written here is read back by the conversion coroutines to choose which minimap
        // follows the active vehicle.
        PlayerPrefs.SetInt("missionClicked", 1);
        if (PlayerPrefs.GetInt("missionClicked", 0) == 1)
        {
            map.SetActive(true);
            if (map2)
            {
                map2.SetActive(false);
            }

        }
        else
        {
            map.SetActive(false);
            map2.SetActive(true);
        }
        // Zero delay, so the parking player is activated when the coroutine first resumes on the
        // next frame.
        StartCoroutine(ConversionButtonsHandler(0));
    }

    /// <summary>
    /// Activates the player, its camera and its controls at levelModel.currentParking; the three
    /// lists are parallel and must share that index.
    /// </summary>
    IEnumerator ConversionButtonsHandler(float time)
    {
        yield return new WaitForSeconds(time);
        int crntPlayer = levelHandler.levelModel.currentParking;
        levelHandler.levelModel._levelPlayers[crntPlayer].gameObject.SetActive(true);
        levelHandler.levelModel._levelPlayersCam[crntPlayer].gameObject.SetActive(true);
        levelHandler.levelModel._levelPlayersControls[crntPlayer].gameObject.SetActive(true);
    }

    /// <summary>
    /// Places the death scene at the robot's pose, swaps it in for the robot and starts the timed
    /// sequence that ends in the fail dialogue.
    /// </summary>
    void OnRobotDied()
    {
        robotDeathScene.transform.position = myPlayer.transform.position;
        robotDeathScene.transform.rotation = myPlayer.transform.rotation;
        myPlayer.SetActive(false);
        robotDeathScene.SetActive(true);
        StartCoroutine(ManageDeathScene());
    }

    /// <summary>
    /// Spark sound for 3 seconds, then the power-off sound for 1 second, so the fail dialogue
    /// appears about 4 seconds after the robot died.
    /// </summary>
    IEnumerator ManageDeathScene()
    {
        SoundManager.instance.PlaySparkSound(true);
        yield return new WaitForSeconds(3.0f);
        SoundManager.instance.PlaySparkSound(false);

        SoundManager.instance.PlayRobotOffSound(true);
        flareParticles.SetActive(false);

        yield return new WaitForSeconds(1.0f);
        SoundManager.instance.PlayRobotOffSound(false);
        gpUiManager.ShowLevelFailDialogue();

    }

    /// <summary>
    /// The static flag keeps repeated warnings from stacking beep loops. OffBeepSound silences the
    /// beep after 10 seconds but leaves the flag set, so further calls do nothing until
    /// CancelWarning clears it.
    /// </summary>
    void ShowWarning()
    {
        if (!GameConstants.isShowingWarning)
        {
            GameConstants.isShowingWarning = true;
            SoundManager.instance.PlayWarningBeepSound(true);
            // Started by name because CancelWarning stops it by name; StopCoroutine with a string
            // only stops coroutines started with that string.
            StartCoroutine("DisplayWarning");
            StartCoroutine(OffBeepSound());
        }


    }

    void CancelWarning()
    {
        GameConstants.isShowingWarning = false;
        SoundManager.instance.PlayWarningBeepSound(false);
        StopCoroutine("DisplayWarning");
        // Also reapplies the selected robot's hat and body textures.
        SetTexture();
    }

    /// <summary>
    /// Waits 1.5 seconds in total, then starts a fresh copy of itself while the flag is set; once
    /// the flag is cleared, the next copy ends at once.
    /// </summary>
    IEnumerator DisplayWarning()
    {
        if (GameConstants.isShowingWarning)
        {
            yield return new WaitForSeconds(0.75f);
            yield return new WaitForSeconds(0.75f);
            StartCoroutine("DisplayWarning");
        }
    }

    IEnumerator OffBeepSound()
    {
        yield return new WaitForSeconds(10f);
        SoundManager.instance.PlayWarningBeepSound(false);
    }

    private void SetTexture()
    {
        robotHat.mainTexture = robotHatTexture[GameConstants.currentRobot];
        robotBody.mainTexture = robotBodyTexture[GameConstants.currentRobot];

    }
    private void SetCarMaterial()
    {
        _flyingCarMesh.material = flyingCarBodyTexture[GameConstants.currentRobot];
        _flyingDummyCarMesh.material = flyingCarBodyTexture[GameConstants.currentRobot];
    }

    /// <summary>
    /// Treats a true PlayerState as airborne and toggles between StartFlying and StopFlying. It
    /// then pushes the new state to the UI.
    /// </summary>
    void OnFlyPressed()
    {
        if (!playerController.PlayerState())
        {
            playerController.StartFlying();
            SetFlying(playerController.PlayerState());
        }
        else
        {
            playerController.StopFlying();
            SetFlying(playerController.PlayerState());
        }
    }

    IEnumerator flyHandler()
    {
        yield return new WaitForSeconds(0.1f);
        playerController.doFly = !playerController.doFly;
        SetFlying(playerController.PlayerState());

    }

    /// <summary>
    /// Sets the vertical angle limits of the robot camera as requested by the minigun script.
    /// </summary>
    void SetYAxis(int minY, int maxY)
    {
        playerCamera.minAngleY = minY;
        playerCamera.maxAngleY = maxY;
    }
    void OnFirePressed(bool check)
    {
        miniGunFireHandler.fireButton_State(check);
        miniGunFireHandler2.fireButton_State(check);
    }

    /// <summary>
    /// Pressing fire opens both gun animations at five times speed, and firing starts only 0.7
    /// seconds later, once the guns are open.
    /// </summary>
    public void OnFireDown()
    {
        fireCo = StartCoroutine(FireCoroutine());
    }

    IEnumerator FireCoroutine()
    {
        Gun["gun_open"].speed = 5;
        Gun.Play("gun_open");
        Gun1["gun_open"].speed = 5;
        Gun1.Play("gun_open");
        yield return new WaitForSeconds(0.7f);
        OnFirePressed(true);
    }

    /// <summary>
    /// Releasing before those 0.7 seconds stops FireCoroutine, so firing never begins; either way
    /// firing is switched off and both guns close.
    /// </summary>
    public void OnFireUp()
    {
        if (fireCo != null)
        {
            StopCoroutine(fireCo);
        }
        OnFirePressed(false);
        Gun["gun_close"].speed = 5;
        Gun.Play("gun_close");
        Gun1["gun_close"].speed = 5;
        Gun1.Play("gun_close");
    }

    void OnPickUpPressed()
    {
        playerController.PickUpPerson();
    }

    /// <summary>
    /// Flips doCombat, and equipWeaponHandler flips it back 0.1 seconds later, so the controller
    /// sees a short pulse rather than a lasting change.
    /// </summary>
    void OnEquipWeaponPressed()
    {
        playerController.doCombat = !playerController.doCombat;
        StartCoroutine("equipWeaponHandler");
    }

    IEnumerator equipWeaponHandler()
    {
        yield return new WaitForSeconds(0.1f);
        playerController.doCombat = !playerController.doCombat;
    }

    void OnRocketFirePressed()
    {
        rocketLauncherHandler.rocketLauncher_Clicked();
    }

    void SetRocketButton(bool check)
    {
        gpUiManager.setRocketLauncherButton(check);
    }

    void ConsumePlayerHealth(float damage)
    {
        playerControllerExtension.ApplyDamage(damage);
    }

    void NormalizedHealthLeft(float healthLeft)
    {
        gpUiManager.UpdateHealthBar(healthLeft);
    }

    /// <summary>
    /// Each minigun hit applies Random.Range(3, 8) damage; the int overload excludes the upper
    /// bound, so a hit deals 3 to 7. The enemy must carry a CharacterDamage component.
    /// </summary>
    void GunBulletsFired(GameObject enemy)
    {
        enemy.GetComponent<CharacterDamage>().ApplyDamage(
                    Random.Range(3, 8),
                    Vector3.zero,
                    Vector3.zero,
                    myPlayer.transform,
                    true
        );
    }

    /// <summary>
    /// Destroys the missile object first, then applies 2000 damage to the enemy it hit.
    /// </summary>
    void RocketFired(GameObject enemy, HomingMissile_Launcher referenceObject)
    {
        referenceObject.DestroyGameobject();
        enemy.GetComponent<CharacterDamage>().ApplyDamage(
                    2000,
                    Vector3.zero,
                    Vector3.zero,
                    myPlayer.transform,
                    true,
                    false
        );
    }

    void SetLevelType(int type)
    {
        currentLevelType = type;
        gpUiManager.SetLevelType(type);
    }

    void SetLevelObjectiveText(string objectiveText)
    {
        gpUiManager.ShowObjectiveDialogue(objectiveText);
    }

    void ShowControls(GameObject dialogueReference)
    {
        gpUiManager.ShowControls(dialogueReference);
    }

    void ShowWeaponary()
    {
        playerControllerExtension.ShowWeaponary();

    }

    void SetStartPosition(Transform startPosition)
    {
        myPlayer.transform.position = startPosition.position;
        myPlayer.transform.rotation = startPosition.rotation;
    }

    void SetPickUpPosition(Transform pickingPosition)
    {
        pickingUpPosition = pickingPosition;
    }

    /// <summary>
    /// Moves the robot to the point stored by SetPickUpPosition, which must have run first, then
    /// refreshes the flying state shown in the UI.
    /// </summary>
    void OnPickingPosition()
    {
        gpUiManager.ManagePickUp();
        myPlayer.transform.position = pickingUpPosition.position;
        myPlayer.transform.rotation = pickingUpPosition.rotation;
        SetFlying(playerController.PlayerState());
    }

    void OnDropingPosition()
    {

    }

    void HasPickedUpPerson()
    {
        gpUiManager.HasPickedUp();
    }

    /// <summary>
    /// Zeroes the controller's input axes so the robot stops moving when the joystick is taken
    /// away.
    /// </summary>
    void DisableJoyStick()
    {
        playerController.h = 0;
        playerController.v = 0;
    }

    /// <summary>
    /// Shared by many mission scripts; each asks LevelHandler to show its current objective text.
    /// </summary>
    void ShowLevelObjective()
    {
        levelHandler.SetObjectiveText();
    }

    void LevelCompleteHandler()
    {
        gpUiManager.ShowLevelCompleteDialogue();
    }

    void TutuorialEnd()
    {

    }

    /// <summary>
    /// Replaces the target but keeps the count so far, then refreshes the bar on the next frame.
    /// </summary>
    void SetEnemiesToKill(int enemyCount)
    {
        totalEnemiesToKill = enemyCount;
        StartCoroutine(UpdateEnemyBar(0.0f));
    }

    /// <summary>
    /// Counts a kill. For levels up to TotalLevels it refreshes the bar and completes the level 1.5
    /// seconds after the count reaches the target. With a target of 5, the fifth kill schedules
    /// completion. Level type 3 skips this.
    /// </summary>
    public void EnemyKilled()
    {
        enemiesKilledSoFar++;

        if (GameConstants.currentLevel <= GameConstants.TotalLevels)
        {
            StartCoroutine(UpdateEnemyBar(0.0f));
            if (enemiesKilledSoFar == totalEnemiesToKill)
            {

                if (currentLevelType == 3)
                {
                    return;
                }
                // Invoked by method name, so renaming LevelCompleteHandler would break this call
                // without a compile error.
                Invoke("LevelCompleteHandler", 1.5f);


            }
        }
        else
        {
            // Beyond TotalLevels, reaching the target resets the counter and restores health: 20
            // in total, or 10 when currentLevel is 17.
            if (enemiesKilledSoFar == totalEnemiesToKill)
            {
                {

                    enemiesKilledSoFar = 0;

                    playerControllerExtension.AddHealth(10f);
                    if (GameConstants.currentLevel != 17)
                    {
                        playerControllerExtension.AddHealth(10f);
                    }
                }
            }
        }


    }

    /// <summary>
    /// Formats progress as killed/total, so 3 kills out of 10 shows 3/10.
    /// </summary>
    IEnumerator UpdateEnemyBar(float wait)
    {
        yield return new WaitForSeconds(wait);
        gpUiManager.UpdateEnemyBar(enemiesKilledSoFar.ToString() + "/" + totalEnemiesToKill.ToString());
    }

    /// <summary>
    /// Next and restart both show the loading screen and reload the GamePlay scene asynchronously.
    /// </summary>
    void OnNextPressed()
    {
        gpUiManager.ShowLoading();
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("GamePlay");
    }

    void OnRestartPressed()
    {
        gpUiManager.ShowLoading();
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("GamePlay");
    }

    void StopRobotFlying()
    {
        playerController.StopFlying();
    }

    void SetFlying(bool value)
    {
        gpUiManager.SetFlying(value);
    }

    void SetGamePaused(bool value)
    {
        gpUiManager.SetGamePaused(value);
    }

    void RobotFlyingStopped()
    {
        SetFlying(playerController.PlayerState());
    }

    /// <summary>
    /// Shows dust and shakes the camera at intensity 0.2 on landing; HideParticles hides the dust
    /// again after 0.5 seconds.
    /// </summary>
    void OnLandingEffect()
    {
        Debug.Log("ShakingCam");
        dustParticles.SetActive(true);
        camObj.shakeIntensity = 0.2f;
        camObj.DoShake();
        StartCoroutine(HideParticles());
    }

    IEnumerator HideParticles()
    {
        yield return new WaitForSeconds(0.5f);
        dustParticles.SetActive(false);
    }

    /// <summary>
    /// Static entry point for scripts without a reference; it needs instance set by Awake.
    /// </summary>
    public static void EnemyDied()
    {
        instance.EnemyKilled();
    }

    /// <summary>
    /// Each call removes 0.2 of the bar while the jet's HP is above 0, so five calls take a full
    /// bar to empty.
    /// </summary>
    public void JethealthBar()
    {
        if (jet.GetComponent<DamageManager>().HP > 0)
        {
            healthBarFiller.fillAmount -= 0.2f;
        }
    }

    // Car2Robo
    public void ConverToRobot()
    {
        // Ground car to robot. Hiding the robot button keeps the conversion from being
        // retriggered. The transferRobo proxy is placed on the car and its animation plays with
        // sound while the car is hidden. ActivateRobot finishes after timeToTransform.
        robotButton.SetActive(false);
        gpUiManager.RccControlsHide();
        transferRobo.transform.position = groundCar.transform.position;
        transferRobo.transform.localRotation = groundCar.transform.localRotation;
        transferRobo.SetActive(true);
        convertedRobocarAnim.Play("converttorobot");
        robotConversionSound.Play();
        groundcarParent.SetActive(false);
        StartCoroutine(ActivateRobot());
    }


    /// <summary>
    /// Copies the proxy's local pose to the robot and switches from the car camera to the robot
    /// camera. It then retargets the active minimap and shows robot controls. The car button
    /// returns 2 seconds later.
    /// </summary>
    IEnumerator ActivateRobot()
    {
        yield return new WaitForSeconds(timeToTransform);
        Debug.Log("pos " + transferRobo.transform.localPosition);
        myPlayer.transform.localPosition = transferRobo.transform.localPosition;
        myPlayer.transform.localRotation = transferRobo.transform.localRotation;

        transferRobo.SetActive(false);

        playerCam.SetActive(true);
        myPlayer.SetActive(true);
        rccCamera.SetActive(false);
        if (PlayerPrefs.GetInt("missionClicked", 0) == 1)
        {
            bl_MiniMaphandler.m_Target = myPlayer;
        }
        else
        {
            bl_MiniMaphandler2.m_Target = myPlayer;
        }


        gpUiManager.RobotControlsActive();
        gpUiManager.EnableCriminalCount(true);
        yield return new WaitForSeconds(2f);
        carButton.SetActive(true);
    }

    // Robo2car
    public void ConvertToGroundcar()
    {
        // Robot to ground car, the reverse of ConverToRobot, which also zeroes the jet's
        // FlightSystem speed. The robot and its camera stay hidden until Activategroundedcar
        // places the car where the proxy stands.
        carButton.SetActive(false);
        transferRobo.transform.position = myPlayer.transform.position;
        transferRobo.transform.rotation = myPlayer.transform.rotation;
        gpUiManager.RobotControlsHide();
        gpUiManager.EnableCriminalCount(false);
        jet.GetComponent<FlightSystem>().Speed = 0f;
        transferRobo.SetActive(true);
        convertedRobocarAnim.Play("converttocar");
        robotConversionSound.Play();
        playerCam.SetActive(false);
        myPlayer.SetActive(false);
        StartCoroutine(Activategroundedcar());
    }

    /// <summary>
    /// After timeToTransform, activates the car at the proxy's pose under groundcarParent and
    /// switches to the car camera and car controls. The robot button returns 2 seconds later.
    /// </summary>
    IEnumerator Activategroundedcar()
    {
        yield return new WaitForSeconds(timeToTransform);
        groundCar.transform.position = transferRobo.transform.position;
        groundCar.transform.localRotation = transferRobo.transform.localRotation;
        groundcarParent.SetActive(true);
        transferRobo.SetActive(false);

        groundCar.SetActive(true);

        rccCamera.SetActive(true);
        if (PlayerPrefs.GetInt("missionClicked", 0) == 1)
        {
            bl_MiniMaphandler.m_Target = groundCar;
        }
        else
        {
            bl_MiniMaphandler2.m_Target = groundCar;
        }

        gpUiManager.RccControlsActive();
        yield return new WaitForSeconds(2f);
        robotButton.SetActive(true);
    }

    // groundcar2flyingcar
    public void FlyingCarActive()
    {
        // Ground car to jet: copies the car's local pose to the convertedcar proxy, stops the jet,
        // plays startfly and hides the car.
        flyingcarActiveButton.SetActive(false);
        convertedcar.transform.localPosition = groundCar.transform.localPosition;
        convertedcar.transform.localEulerAngles = groundCar.transform.localEulerAngles;
        gpUiManager.RccControlsHide();
        jet.GetComponent<FlightSystem>().Speed = 0f;
        boostSound.Play();
        convertedcar.SetActive(true);
        convertedFlyingcarAnim.Play("startfly");
        groundCar.SetActive(false);
        StartCoroutine(ActivateFlyingcar());

    }

    IEnumerator ActivateFlyingcar()
    {
        yield return new WaitForSeconds(timeToTransform);
        jet.transform.localEulerAngles = convertedcar.transform.localEulerAngles;
        // The jet appears offset from the proxy, so a proxy at local (0, 0, 0) puts the jet at
        // (50, 237.12, -170).
        jet.transform.localPosition = new Vector3(convertedcar.transform.localPosition.x + 50, convertedcar.transform.localPosition.y + 237.12f, convertedcar.transform.localPosition.z - 170f);
        jetParent.SetActive(true);
        jetcam.SetActive(true);
        rccCamera.SetActive(false);
        jet.SetActive(true);
        if (PlayerPrefs.GetInt("missionClicked", 0) == 1)
        {
            bl_MiniMaphandler.m_Target = jet;
        }
        else
        {
            bl_MiniMaphandler2.m_Target = jet;
        }
        convertedcar.SetActive(false);
        gpUiManager.JetControlsActive();
        gpUiManager.EnableCriminalCount(true);
        yield return new WaitForSeconds(2f);
        flyingcarDeActiveButton.SetActive(true);

    }

    // flyingcar2groundcar
    public void GroundCarActive()
    {
        // Jet to ground car: hides jet controls, stops the jet and moves the proxy to the jet's
        // local pose before groundcarpos runs.
        flyingcarDeActiveButton.SetActive(false);
        gpUiManager.JetControlsHide();
        jet.GetComponent<FlightSystem>().Speed = 0f;
        flyingcarDeActiveButton.SetActive(false);
        robotConversionSound.Play();
        convertedcar.transform.localPosition = jet.transform.localPosition;
        convertedcar.transform.localRotation = jet.transform.localRotation;
        StartCoroutine(groundcarpos());

    }

    /// <summary>
    /// Places the car under the jet and plays endfly at once. The car and its camera return after
    /// timeToTransform, controls after 1 more second and the fly button after another, so the swap
    /// takes timeToTransform plus 2 seconds.
    /// </summary>
    IEnumerator groundcarpos()
    {
        groundCar.transform.localPosition = convertedcar.transform.localPosition;
        groundCar.transform.localRotation = convertedcar.transform.localRotation;

        jet.SetActive(false);

        convertedcar.SetActive(true);
        convertedFlyingcarAnim.Play("endfly");
        jetcam.SetActive(false);
        yield return new WaitForSeconds(timeToTransform);


        convertedcar.SetActive(false);
        rccCamera.SetActive(true);
        groundCar.SetActive(true);
        yield return new WaitForSeconds(1f);
        gpUiManager.RccControlsActive();
        yield return new WaitForSeconds(1f);
        flyingcarActiveButton.SetActive(true);

    }

    /// <summary>
    /// Per-player boost: enables chromatic aberration on that player's camera, shows its particles
    /// and raises its FlightSystem speed to 500. BoostReleased sets the speed to 2 and undoes the
    /// effects.
    /// </summary>
    public void BoosPressed(PlayerComponetsHandler playerComponetsHandler)
    {
        isBoostPressed = true;
        playerComponetsHandler._playerCam.GetComponent<PostProcessingBehaviour>().profile.chromaticAberration.enabled = true;
        playerComponetsHandler.boostParticles.SetActive(true);
        boostSound.Play();
        playerComponetsHandler.newPlayer.GetComponent<FlightSystem>().Speed = 500f;
    }

    public void BoostReleased(PlayerComponetsHandler playerComponetsHandler)
    {
        isBoostPressed = false;
        playerComponetsHandler.boostParticles.SetActive(false);
        playerComponetsHandler._playerCam.GetComponent<PostProcessingBehaviour>().profile.chromaticAberration.enabled = false;
        playerComponetsHandler.newPlayer.GetComponent<FlightSystem>().Speed = 2;
    }

    /// <summary>
    /// Same boost for the scene's jet, driven by the UI boost events instead of a player handler.
    /// </summary>
    public void BoostActive()
    {
        isBoostPressed = true;
        jetcam.GetComponent<PostProcessingBehaviour>().profile.chromaticAberration.enabled = true;
        boostParticles.SetActive(true);
        boostSound.Play();
        jet.GetComponent<FlightSystem>().Speed = 500f;

    }

    public void BoostDeActive()
    {
        isBoostPressed = false;
        boostParticles.SetActive(false);
        jetcam.GetComponent<PostProcessingBehaviour>().profile.chromaticAberration.enabled = false;
        jet.GetComponent<FlightSystem>().Speed = 2;
    }

    /// <summary>
    /// GetChild(9) depends on the order of the jet's children. WaitForSeconds uses scaled time, so
    /// at timeScale 0.6 the 2-second wait lasts about 3.3 real seconds before time returns to
    /// normal.
    /// </summary>
    IEnumerator JetEndCamActive()
    {
        jet.transform.GetChild(9).gameObject.SetActive(true);
        jetcam.SetActive(false);
        gpUiManager.JetControlsHide();
        yield return new WaitForSeconds(0.2f);
        Time.timeScale = 0.6f;
        yield return new WaitForSeconds(2f);
        Time.timeScale = 1f;

    }

    /// <summary>
    /// Swaps the robot for the tiger at the robot's pose, switches to the tiger camera and
    /// retargets a minimap according to missionClicked.
    /// </summary>
    public void ZeeConvertToTiger()
    {
        myTiger.transform.position = myPlayer.transform.position;
        myTiger.transform.localRotation = myPlayer.transform.localRotation;

        myPlayer.SetActive(false);
        myTiger.SetActive(true);
        playerCam.SetActive(false);
        myTigerCam.SetActive(true);
        if (PlayerPrefs.GetInt("missionClicked", 0) == 1)
        {
            bl_MiniMaphandler.m_Target = myTiger;
        }
        else
        {
            bl_MiniMaphandler2.m_Target = groundCar;
        }


    }

    /// <summary>
    /// Change the Player from one to another
    /// </summary>
    public void TransformPlayer(PlayerComponetsHandler _playercomponentHandler)
    {
        // CheckAttackState returns false, so the body runs on each call. Every player and
        // transformation object is moved to _currentPlayer's local position and hidden, along with
        // all cameras and shields. Only then is the chosen transformation shown and animated.
        if (!CheckAttackState())
        {
            _currentPlayerComponetsHandler = _playercomponentHandler;
            _currentPlayerComponetsHandler.UpdatePlayerData();

            foreach (Transform obj in _AllPlayers)
            {
                obj.localPosition = _currentPlayer.localPosition;
                obj.localRotation = _currentPlayer.localRotation;
                obj.gameObject.SetActive(false);
            }
            foreach (Transform obj in _AllTransformations)
            {
                obj.localPosition = _currentPlayer.localPosition;
                obj.gameObject.SetActive(false);
            }
            foreach (Transform obj in _AllCam)
            {
                obj.gameObject.SetActive(false);
            }
            foreach (Transform obj in _AllShields)
            {
                obj.gameObject.SetActive(false);
            }
            // UI controls stay off until ActivatePlayer turns on the new player's own controls
            // after timeToTransform.
            gpUiManager.EnableControls(false);
            _transformationToPlay.gameObject.SetActive(true);
            _currentPlayerComponetsHandler.PlayAnimation();

            StartCoroutine(ActivatePlayer(_transformationToPlay, _currentPlayer, timeToTransform));
        }
    }


    /// <summary>
    /// After the delay, enables the chosen player's components and controls through its handler and
    /// hides the transformation object.
    /// </summary>
    IEnumerator ActivatePlayer(Transform _transformedobj, Transform _currentPlayer, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        _currentPlayerComponetsHandler.EnablePlayerComponents(true);
        _transformedobj.gameObject.SetActive(false);
        _currentPlayerComponetsHandler.EnableControls(true);

        yield return new WaitForSeconds(1.0f);
    }

    public bool CheckAttackState()
    {
        return false;
    }


    /// <summary>
    /// Hides every camera and player, then activates the player, camera and controls at
    /// currentParking. It also points the first minimap at that player and re-enables the parking
    /// point.
    /// </summary>
    IEnumerator ActivateNextPlayer(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        foreach (Transform obj in _AllCam)
        {
            obj.gameObject.SetActive(false);
        }
        foreach (Transform obj in _AllPlayers)
        {
            obj.gameObject.SetActive(false);
        }
        gpUiManager.EnableControls(false);
        int crntPlayer = levelHandler.levelModel.currentParking;
        levelHandler.levelModel._levelPlayers[crntPlayer].gameObject.SetActive(true);
        levelHandler.levelModel._levelPlayersCam[crntPlayer].gameObject.SetActive(true);
        levelHandler.levelModel._levelPlayersControls[crntPlayer].gameObject.SetActive(true);
        levelHandler.EnableParkingPoint(true);
        bl_MiniMaphandler.m_Target = levelHandler.levelModel._levelPlayers[crntPlayer].gameObject;
        levelHandler.EnableSplineMove(false);
    }

    /// <summary>
    /// Each cleared parking adds to the shared counter. Reaching the target stops the timer so it
    /// cannot fail the level, and completion follows 1.3 seconds later. Otherwise the next parking
    /// player comes up after 0.5 seconds.
    /// </summary>
    public void ParkingCleared()
    {
        enemiesKilledSoFar++;
        if (GameConstants.currentLevel <= GameConstants.TotalLevels)
        {
            StartCoroutine(UpdateEnemyBar(0.0f));
            if (enemiesKilledSoFar == totalEnemiesToKill)
            {
                _gTimer.TimerEnabled = false;
                Invoke("LevelCompleteHandler", 1.3f);
            }
            else
            {
                StartCoroutine(ActivateNextPlayer(0.5f));
            }
        }
    }
    /// <summary>
    /// Stunts use the same counter. Reaching levelModel.totalStunts marks the stunts cleared, and
    /// reaching the target stops the timer and completes the level after 1 second.
    /// </summary>
    public void StuntsCleared()
    {
        enemiesKilledSoFar++;
        if (enemiesKilledSoFar == levelHandler.levelModel.totalStunts)
        {
            levelHandler.levelModel.isStuntsCleared = true;
        }
        if (GameConstants.currentLevel <= GameConstants.TotalLevels)
        {
            StartCoroutine(UpdateEnemyBar(0.0f));
            if (enemiesKilledSoFar == totalEnemiesToKill)
            {
                _gTimer.TimerEnabled = false;
                Invoke("LevelCompleteHandler", 1.0f);
            }
        }
    }
    /// <summary>
    /// Public way to stop flying that also refreshes the UI flying state, which StopRobotFlying
    /// does not.
    /// </summary>
    public void StopFlying()
    {
        playerController.StopFlying();
        SetFlying(playerController.PlayerState());
    }
}
