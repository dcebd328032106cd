/*
 * Runs one play session of a side-scrolling driving game. Static fields hold per-run counters,
 * persisted entities and cached scene objects that other scripts read and write. The single
 * MonoBehaviour instance drives fuel, the gold-text pulse and the end-game animation each frame.
 * InitGame must supply both factories before Start runs, because Start uses them to build the
 * ground and the player and then caches UI objects found by hierarchy name. Death goes through
 * Dead (key prompt), StartDead and DeadInner, which freezes time, merges run counters into
 * lifetime statistics, builds a screenshot, saves, and sets ScreenShotTaken so the Update
 * coroutine plays the end panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class GameGraph : MonoBehaviour
{ 
    public static bool DebugMode = false;
    public static int SaveCount = 1;
    public static bool AutomaticGear = true;
    /// <summary>
    /// Gold granted in StartDead when the run ends through NeckFliped_Dead.
    /// </summary>
    public static int NeckFlipedGold = 2500;

    public static cMission CurrentMission;

    /// <summary>
    /// Set by DeadInner and cleared by ResetData and UseKeyForContinue. It gates the key prompt in
    /// Dead, the single pass of DeadInner, and whether Update_Coroutine waits before running.
    /// </summary>
    public static bool IsDead = false;
    public static bool KeyWaiting = false;
    /// <summary>
    /// Per-run counters from here down to MaxAirMeter are zeroed by ResetStatistics.
    /// SaveNewStatistics merges them into Statistics: totals are added and maxima are kept only
    /// when larger.
    /// </summary>
    public static int ScoreMeter;
    public static long TakenGold;
    public static int TotalAirTimeCount;
    public static int TotalBackFlipCount;
    public static int TotalFlipCount;
    public static int MaxFlipSameTime;
    public static int MaxBackFlipSameTime;
    public static long TotalAirPrice;
    public static long MaxAirPrice;

    /// <summary>
    /// The air-price totals in this group and the InGhostDriver group are split in
    /// AddAirGold_InGame by PlayerController.IsGhostDriver at the moment the gold is added.
    /// </summary>
    public static int NoGhostDriverTotalFlip;
    public static int NoGhostDriverMaxFlipCountSameTime;
    public static int NoGhostDriverMaxBackFlipCountSameTime;
    public static int NoGhostDriverTotalBackFlip;
    public static long NoGhostDriverTotalAirPrice;
    public static long NoGhostDriverMaxAirPrice;

    public static int InGhostDriverTotalFlip;
    public static int InGhostDriverMaxFlipCountSameTime;
    public static int InGhostDriverMaxBackFlipCountSameTime;
    public static int InGhostDriverTotalBackFlip;
    public static long InGhostDriverTotalAirPrice;
    public static long InGhostDriverMaxAirPrice;

    public static float LastMeterOnTheGround;
    public static int MaxAirMeter;

    /// <summary>
    /// Overwritten in Start with GroundFactory.GetStartPosition() before the player is created.
    /// </summary>
    public static Vector3 PlayerStartCoordinate = new Vector3(2100f, 10050f, 10f);
    public static bool Exiting;

    /// <summary>
    /// Each cause flag guards its own trigger, so Dead is requested once per cause. ResetData and
    /// UseKeyForContinue clear them.
    /// </summary>
    public static bool OutOfFuel_Dead;
    public static bool NeckFliped_Dead;

    UseKeyScript mUseKeyScript; 

    /// <summary>
    /// End-screen state: DeadInner sets ScreenShotTaken, and Update_Coroutine then advances
    /// ScreenShotAnimationStarted and ScreenShotAnimationStep. ResetData clears all of them.
    /// </summary>
    public static bool ScreenShotTaken = false;
    public static Texture2D ScreenShotTexture = null;
    static bool ScreenShotAnimationStarted = false;
    static int ScreenShotAnimationStep = 0;

    /// <summary>
    /// Assigned in Awake; the static helpers LoadFuelTank and HasFuel reach instance fields through
    /// it.
    /// </summary>
    public static GameGraph SingleInstance;
    public static cStatisticEntity Statistics;
    public static cSettingEntity Setting;
    public static cSkillUsedEntity SkillUsed;
    public static cGoldEntity Gold;
    public static GameObject Player;
    public static cBasePlayer PlayerController;
    public static cBasePlayerFactory PlayerFactory;
    public static cBaseGroundFactory GroundFactory;
    public static cGroundBuilder GroundBuilder;
    public static cGroundCreaterManager GroundCreaterManager;
    public static cCarGroundScoreEntity CarGroundMaxScore;

    /// <summary>
    /// Smoothed frames per second, computed in Update from an exponential average of frame time.
    /// </summary>
    public static float FPS = 0;
    float deltaTime = 0.0f;
  
    /// <summary>
    /// Fuel is time based. ReloadedFuelTime is the Time.time of the last refill, and
    /// CurrentCarFuelTime is how many seconds a full tank lasts.
    /// </summary>
    public float ReloadedFuelTime;
    public float CurrentCarFuelTime;

    cFuelProgressBar FuelProgressBar;
    /// <summary>
    /// Counts Update_Coroutine passes so that CalculateFuel runs on every fourth pass.
    /// </summary>
    static int FuelCalculateCounter = 0;

    /// <summary>
    /// UI references cached by name in Start. The static methods SetCurrentMeter,
    /// SetGameGold_InGame and RefreshMeterMultiply fail if they are called before that.
    /// </summary>
    static RectTransform CurrentScoreRectTransform;
    static RectTransform CarBestScoreRectTransform;
    static RectTransform BestScorePanelRectTransform;
    static Text CurrentScoreText;
    static Text CarBestScoreText;
    static Text BestScoreText;
    static Text MultiplyText;
 
    static string BestScoreString = string.Empty;

    static Text GoldText;

    static GameObject EndGamePanel;
    static CanvasRenderer EndGamePanelCanvasRendered;
    static GameObject ScreenShotPanel;
    public Sprite EndGameFrame;

    public GameObject RmpNeedle;
    public GameObject BoostNeedle;
    public GameObject SpeedNeedle;
    public Text GearText;

    Image EndImage;
    GameObject ForCameraScore;
    GameObject CameraScoreText;
    GameObject CameraLandText;
    GameObject CameraBestScoreText;
    GameObject CameraAirTimeText;

    GameObject HumanBody;
    GameObject HumanHead;

    Quaternion StartRotation;

    public static bool IsBought_ReplacementFuel = false;
    public static bool IsBought_FreeGhostDriver = false;
    public static bool IsBought_Rocket = false;
    public static bool IsBought_ThornyWheel = false;

    public static bool IsUsed_ReplacementFuel = false;
    public static bool IsUsed_FreeGhostDriver = false;
    public static bool IsUsed_Rocket = false;
    public static bool IsUsed_ThornyWheel = false;

    public static bool IsNewRecordShowed = false;

    /// <summary>
    /// Called once from DeadInner after time is frozen. Missions are evaluated first, then each run
    /// counter is folded into the lifetime Statistics entity, which is then persisted. Maxima keep
    /// the larger value: a stored 3 and a run value of 5 give 5, while a run value of 2 leaves 3.
    /// </summary>
    public static void SaveNewStatistics()
    {          
        PlayerController.SetMissionValue = true;
        PlayerController.CalculateMissions();
        Statistics.ScoreMeter += ScoreMeter;
        Statistics.TakenGold += TakenGold;
        Statistics.TotalAirTimeCount += TotalAirTimeCount;
        Statistics.TotalBackFlipCount += TotalBackFlipCount;
        Statistics.TotalFlipCount += TotalFlipCount;
        
        if (Statistics.MaxFlipSameTime < MaxFlipSameTime)
        {
            Statistics.MaxFlipSameTime = MaxFlipSameTime;
        }

        if (Statistics.MaxBackFlipSameTime < MaxBackFlipSameTime)
        {
            Statistics.MaxBackFlipSameTime = MaxBackFlipSameTime;
        }

        Statistics.TotalAirPrice += TotalAirPrice;
        if (Statistics.MaxAirPrice < MaxAirPrice)
        {
            Statistics.MaxAirPrice = MaxAirPrice;
        }

        Statistics.NoGhostDriverTotalFlipCount += NoGhostDriverTotalFlip;
        if (Statistics.NoGhostDriverMaxFlipCountSameTime < NoGhostDriverMaxFlipCountSameTime)
        {
            Statistics.NoGhostDriverMaxFlipCountSameTime = NoGhostDriverMaxFlipCountSameTime;
        }

        if (Statistics.NoGhostDriverMaxBackFlipCountSameTime < NoGhostDriverMaxBackFlipCountSameTime)
        {
            Statistics.NoGhostDriverMaxBackFlipCountSameTime = NoGhostDriverMaxBackFlipCountSameTime;
        }

        Statistics.NoGhostDriverTotalBackFlip += NoGhostDriverTotalBackFlip;
        Statistics.NoGhostDriverTotalAirPrice += NoGhostDriverTotalAirPrice;


        Statistics.InGhostDriverTotalFlipCount += InGhostDriverTotalFlip;
        if (Statistics.InGhostDriverMaxFlipCountSameTime < InGhostDriverMaxFlipCountSameTime)
        {
            Statistics.InGhostDriverMaxFlipCountSameTime = InGhostDriverMaxFlipCountSameTime;
        }

        if (Statistics.InGhostDriverMaxBackFlipCountSameTime < InGhostDriverMaxBackFlipCountSameTime)
        {
            Statistics.InGhostDriverMaxBackFlipCountSameTime = InGhostDriverMaxBackFlipCountSameTime;
        }

        Statistics.InGhostDriverTotalBackFlip += InGhostDriverTotalBackFlip;

        Statistics.InGhostDriverTotalAirPrice += InGhostDriverTotalAirPrice;
        if (Statistics.InGhostDriverMaxAirPrice < InGhostDriverMaxAirPrice)
        {
            Statistics.InGhostDriverMaxAirPrice = InGhostDriverMaxAirPrice;
        }


        if (Statistics.NoGhostDriverMaxAirPrice < NoGhostDriverMaxAirPrice)
        {
            Statistics.NoGhostDriverMaxAirPrice = NoGhostDriverMaxAirPrice;
        }

        if (Statistics.MaxAirMeter < MaxAirMeter)
        {
            Statistics.MaxAirMeter = MaxAirMeter;
        }

        Statistics.Save();
    }

    /// <summary>
    /// Clears only the per-run counters that SaveNewStatistics reads. LastMeterOnTheGround and the
    /// death and screenshot flags are left alone; ResetData handles those flags.
    /// </summary>
    public static void ResetStatistics()
    {
        ScoreMeter = 0;
        TakenGold = 0;
        TotalAirTimeCount = 0;
        TotalBackFlipCount = 0;
        TotalFlipCount = 0;
        MaxFlipSameTime = 0;
        MaxBackFlipSameTime = 0;
        TotalAirPrice = 0;
        MaxAirPrice = 0;

        NoGhostDriverTotalFlip = 0;
        NoGhostDriverMaxFlipCountSameTime = 0;
        NoGhostDriverMaxBackFlipCountSameTime = 0;
        NoGhostDriverTotalBackFlip = 0;
        NoGhostDriverTotalAirPrice = 0;
        NoGhostDriverMaxAirPrice = 0;

        InGhostDriverTotalFlip = 0;
        InGhostDriverMaxFlipCountSameTime = 0;
        InGhostDriverMaxBackFlipCountSameTime = 0;
        InGhostDriverTotalBackFlip = 0;
        InGhostDriverTotalAirPrice = 0;
        InGhostDriverMaxAirPrice = 0;

        MaxAirMeter = 0;
    }

    /// <summary>
    /// Reloads the bought and used skill flags from the persisted SkillUsed entity, discarding any
    /// in-run changes made to the static copies. It runs at the start of DeadInner and in Exit.
    /// </summary>
    public static void ResetSkills()
    {
        IsBought_ReplacementFuel = SkillUsed.IsBought_ReplacementFuel;
        IsBought_FreeGhostDriver = SkillUsed.IsBought_FreeGhostDriver;
        IsBought_Rocket = SkillUsed.IsBought_Rocket;
        IsBought_ThornyWheel = SkillUsed.IsBought_ThornyWheel;

        IsUsed_ReplacementFuel = SkillUsed.IsUsed_ReplacementFuel;
        IsUsed_FreeGhostDriver = SkillUsed.IsUsed_FreeGhostDriver;
        IsUsed_Rocket = SkillUsed.IsUsed_Rocket;
        IsUsed_ThornyWheel = SkillUsed.IsUsed_ThornyWheel;
    }

    /// <summary>
    /// One-time bootstrap that loads the persisted entities and copies the skill flags, repeating
    /// what ResetSkills does. Setting must be loaded before its MusicEnabled check. The registries
    /// are initialised in a fixed order, and Gold is loaded last.
    /// </summary>
    public static void StartUp()
    {
        Setting = cSettingEntity.GetSettingEntity();
        Statistics = cStatisticEntity.GetStatisticEntity(); 
        SkillUsed = cSkillUsedEntity.GetSkillUsedEntity(); 

        IsBought_ReplacementFuel = SkillUsed.IsBought_ReplacementFuel;
        IsBought_FreeGhostDriver = SkillUsed.IsBought_FreeGhostDriver;
        IsBought_Rocket = SkillUsed.IsBought_Rocket;
        IsBought_ThornyWheel = SkillUsed.IsBought_ThornyWheel;

        IsUsed_ReplacementFuel = SkillUsed.IsUsed_ReplacementFuel;
        IsUsed_FreeGhostDriver = SkillUsed.IsUsed_FreeGhostDriver;
        IsUsed_Rocket = SkillUsed.IsUsed_Rocket;
        IsUsed_ThornyWheel = SkillUsed.IsUsed_ThornyWheel;

        if (Setting.MusicEnabled)
        {
            EnteranceMusicController.Instance.Play();
        }
        GoldTypes.Initialize();
        CarIDs.Initialize();
        GroundIDs.Initialize();

        CarFactoryGraph.Initialize();
        GroundFactoryGraph.Initialize();
        AwardManager.Initialize();
        MissionManager.Initialize();

        LanguageManager.InitializeLanguages();

        Gold = cGoldEntity.GetGoldEntity();
    }

    /// <summary>
    /// Leaves the run. It submits the best meter for ranked maps, restores the skill flags, swaps
    /// the game music for the entrance music and saves the scores and gold. Time.timeScale is set
    /// back to 1 before the upgrade scene loads, because death freezes time and timeScale is global
    /// across scene loads.
    /// </summary>
    public static void Exit()
    {
        if (GroundFactory.GroundData.IsRankedMap)
        {
            FacebookManager.Instance.SetScore(GroundFactory.GroundData.BestMeter);
        }

        ResetSkills();

        GameMusicController.Instance.Pause();
        GhostDriverMusicController.Instance.Pause();
        if (Setting.MusicEnabled)
        {
            EnteranceMusicController.Instance.RestartMusic();
        }

        Exiting = true;

        CarGroundMaxScore.Save();
        GroundFactory.GroundData.Save();
        Gold.Save();

        Time.timeScale = 1;
        Application.LoadLevel("CarUpgradePage2Scene");
    }

    /// <summary>
    /// Menu-side setter that persists at once. It needs a GoldTextInEnterance in the loaded scene,
    /// since FindObjectOfType returns null otherwise and Refresh would throw.
    /// </summary>
    public static void SetGameGold(long _Gold)
    {
        Gold.Gold = _Gold;
        Gold.Save();
        FindObjectOfType<GoldTextInEnterance>().Refresh();
    }

    /// <summary>
    /// In-game setter that changes only the value and its label. Persisting happens later in Exit
    /// or DeadInner.
    /// </summary>
    public static void SetGameGold_InGame(long _Gold)
    {
        Gold.Gold = _Gold;
        GoldText.text = UIUtils.GoldToString(Gold.Gold);
    }

    /// <summary>
    /// Air gold is counted in TotalAirPrice and in exactly one of the ghost or non-ghost buckets.
    /// It then goes through AddGold_InGame, so it also counts toward TakenGold and the balance.
    /// </summary>
    public static void AddAirGold_InGame(long _Gold)
    {
        TotalAirPrice += _Gold;
        if (GameGraph.PlayerController.IsGhostDriver)
        {
            InGhostDriverTotalAirPrice += _Gold;
        }
        else
        {
            NoGhostDriverTotalAirPrice += _Gold;
        }
        AddGold_InGame(_Gold);
    }

    /// <summary>
    /// Adds to the run's TakenGold and the live balance, then pulses the label. Update_Coroutine
    /// shrinks the label by 0.02 per pass while its x scale is above 1, so a pulse lasts about five
    /// passes.
    /// </summary>
    public static void AddGold_InGame(long _Gold)
    {
        TakenGold += _Gold;
        Gold.Gold += (_Gold);
        GoldText.text = UIUtils.GoldToString(Gold.Gold);

        Vector3 s = GoldText.transform.localScale;
        s.x = 1.1f;
        s.y = 1.1f;
        GoldText.transform.localScale = s;
    }

    public static void RefreshMeterMultiply()
    {
        // Label is the formatted Setting.MeterMultiply followed by " X".
        MultiplyText.text = UIUtils.MeterMultiplierFormatter(GameGraph.Setting.MeterMultiply) + " X"; 
    }

    void Awake()
    {
        // The settings are applied before SingleInstance is published. Start relies on
        // SingleInstance being set, because Awake runs before any Start.
        AppylPerformanceSetting();
        SingleInstance = this;
    }

    void AppylPerformanceSetting()
    { 
        // vSync is turned off so that the 60 fps targetFrameRate takes effect; Unity ignores
        // targetFrameRate while vSync is on.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;

        QualitySettings.antiAliasing = 0;
        QualitySettings.shadowCascades = 0;
        QualitySettings.shadowDistance = 15;


        // A value of -1 equals SleepTimeout.NeverSleep, which keeps the device screen on during
        // play.
        Screen.sleepTimeout = -1;
    }

    /// <summary>
    /// Stops the transporttation fuel and reload it from the start
    /// </summary>
    public static void LoadFuelTank()
    {
        // Restarting the fuel clock refills the tank completely, because Progress is measured from
        // this timestamp.
        SingleInstance.ReloadedFuelTime = Time.time;
    }

    void Update()
    {
        // Moves the average 10% toward the latest frame time. Starting from 0.016 with a 0.033
        // frame, it becomes 0.0177, so FPS is about 56.5.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        FPS = 1.0f / deltaTime;

        // A new coroutine starts every frame. While alive, each one waits 0.05 s of scaled time,
        // so several overlap and their bodies run about once per frame after a delay.
        StartCoroutine(Update_Coroutine());
    }


    IEnumerator Update_Coroutine()
    {
        // The wait is skipped after death. WaitForSeconds uses scaled time and would never finish
        // once timeScale is 0, and the end-panel animation below must keep running while time is
        // frozen.
        if (!IsDead)
        {
            yield return new WaitForSeconds(0.05f);
            yield return new WaitForEndOfFrame();
        }

        // Percent of fuel left. A 60 s tank with 30 s elapsed gives 50. The value keeps falling
        // below 0 after the tank is empty.
        FuelProgressBar.Progress = 100 - ((Time.time - ReloadedFuelTime) / (CurrentCarFuelTime)) * 100;
        // Allows 4 seconds of grace after empty. A 60 s tank triggers death once more than 64 s
        // have passed since the last refill. OutOfFuel_Dead keeps Dead from being requested again
        // on later passes.
        if (Time.time - ReloadedFuelTime > CurrentCarFuelTime + 4 && !OutOfFuel_Dead)
        {
            OutOfFuel_Dead = true;
            Dead();
        }
        if(GoldText.transform.localScale.x >1)
        {
            Vector3 __Scale = GoldText.transform.localScale;
            __Scale.x -= 0.02f;
            __Scale.y -= 0.02f;
            GoldText.transform.localScale = __Scale;
        }

        FuelCalculateCounter++;

        if (FuelCalculateCounter > 3)
        {
            CalculateFuel();
            FuelCalculateCounter = 0;
        }

        // First pass once the screenshot exists: the end panel is shown at alpha 0 with the
        // captured texture as its sprite, and time is frozen.
        if (IsDead && ScreenShotTaken && !ScreenShotAnimationStarted)
        {
            EndGamePanel.SetActive(true);
            EndGamePanelCanvasRendered.SetAlpha(0f);
            EndImage.sprite = Sprite.Create(ScreenShotTexture, new Rect(0, 0, ScreenShotTexture.width, ScreenShotTexture.height), new Vector2(0.0f, 0f));
            ScreenShotAnimationStarted = true;
           Time.timeScale = 0;
        }
        else if (ScreenShotAnimationStarted)
        {
            // Alpha moves 25% of the way toward 0.75 each pass (0, 0.19, 0.33, 0.43 and so on), so
            // it crosses 0.7 after about ten passes. The target is above 0.7 so the threshold is
            // actually reached.
            if (EndGamePanelCanvasRendered.GetAlpha() < 0.7)
            {
                float __Alpha = Mathf.Lerp(EndGamePanelCanvasRendered.GetAlpha(), 0.75f, 0.25f);
                EndGamePanelCanvasRendered.SetAlpha(__Alpha);
            }
            //End game panel blur..
            else if (ScreenShotAnimationStep == 0)
            {
                // The photo starts at double size with a full-turn rotation and is then eased in
                // by step 1.
                ScreenShotPanel.SetActive(true);
                ScreenShotPanel.transform.localScale = new Vector3(2f, 2f, 1f);
                ScreenShotPanel.transform.eulerAngles = new Vector3(0f, 0f,360f);
                ScreenShotAnimationStep++;
            }
            //Photo scaling...
            else if (ScreenShotAnimationStep == 1)
            {
                Vector3 __Scale = ScreenShotPanel.transform.localScale;
                // Scale eases 20% toward 1 per pass, from 2 to 1.8, 1.64 and so on, and drops
                // under 1.05 after about fourteen passes. The tilt eases toward 18 degrees in the
                // same passes.
                __Scale.x = Mathf.Lerp(__Scale.x, 1f, 0.2f);
                __Scale.y = __Scale.x;
                ScreenShotPanel.transform.localScale = __Scale;

                ScreenShotPanel.transform.eulerAngles = new Vector3(0f, 0f, Mathf.Lerp(ScreenShotPanel.transform.eulerAngles.z,18f,0.2f));
                if(ScreenShotPanel.transform.localScale.x < 1.05)
                {
                    ScreenShotAnimationStep++;
                }
            }
            else if(ScreenShotAnimationStep == 2)
            {
                // Step 2 fires the text effect once. Step 3 has no branch, so the animation stays
                // idle after that.
                FindObjectOfType<ViaDeadTextScript>().StartEffect();
                ScreenShotAnimationStep++;
            }
        }


        yield return null;
    }

    /// <summary>
    /// Tells the fuel bar how many meters away the nearest fuel tank is, or 0 when there is none or
    /// it is too far.
    /// </summary>
    void CalculateFuel()
    {
        GameObject __FuelTank = FuelPooling.Manager.GetNearestFuel();
        if (__FuelTank == null)
        {
            FuelProgressBar.NewFuelMeter = 0;
        }
        else
        {
            // World units are divided by 10 to get meters and then scaled by MeterMultiply. A tank
            // 500 units ahead with a multiplier of 1 gives 50.
            int __Meter = (int)(((__FuelTank.transform.position.x - Player.transform.position.x) / 10) * GameGraph.Setting.MeterMultiply);
            // Only tanks within about 100 scaled meters are shown. With a multiplier of 1, 50
            // passes and 150 gives 0. A tank behind the player gives a negative value, which also
            // passes this check.
            if (__Meter < (int)(100 * GameGraph.Setting.MeterMultiply + 1))
            {
                // When a tank is flagged DestroyNow, the previous NewFuelMeter is left unchanged.
                if (!__FuelTank.GetComponent<cFuelPickedUp>().DestroyNow)
                {
                    FuelProgressBar.NewFuelMeter = __Meter;
                }
            }
            else
            {
                FuelProgressBar.NewFuelMeter = 0;
            }
        }

    }

    /// <summary>
    /// Must run before this scene's Start, which uses both factories immediately.
    /// </summary>
    public static void InitGame(cBaseGroundFactory _GroundFactory, cBasePlayerFactory _PlayerFactory)
    {
        PlayerFactory = _PlayerFactory;
        GroundFactory = _GroundFactory;
    }

    /// <summary>
    /// Clears per-run flags and screenshot state. timeScale is restored to 1 because death sets it
    /// to 0.
    /// </summary>
    public void ResetData()
    {
        GroundFactory.ResetPrefabsIndexes();

        SaveCount = 1;
        Exiting =   false;
        IsNewRecordShowed = false; 
        OutOfFuel_Dead = false;
        NeckFliped_Dead = false;
        IsDead = false;
        ScreenShotTaken = false;
        ScreenShotAnimationStarted = false;
        ScreenShotAnimationStep = 0;
      
        Time.timeScale = 1;
    }

    void Start()
    {
        if (VideoScript.Instance.GoogleAds.IsLoaded())
        {
            VideoScript.Instance.GoogleAds.Show();
        }

        ResetStatistics();
        ResetData();

        // On a map with no best meter yet, the flag is pre-set so the first run does not show a
        // new-record message.
        if (GroundFactory.GroundData.BestMeter == 0)
        {
            IsNewRecordShowed = true;
        }

        Physics2D.gravity = GroundFactory.GetGravity();

        GameObject __BackGroundBlocker = GameObject.FindGameObjectWithTag("BackGroundBlocker");
        BoxCollider2D __BackGroundBlockerCollider = __BackGroundBlocker.GetComponent<BoxCollider2D>();
        // Background colliders are shifted left in proportion to the ground prefab count. With 5
        // prefabs, the blocker sits at -500 and the destroyer at -1500.
        __BackGroundBlockerCollider.offset = new Vector2(-((GroundFactory.GroundPrefabsLength() * 100) * 1), __BackGroundBlockerCollider.offset.y);

        GameObject __BackGroundDestroyer = GameObject.FindGameObjectWithTag("BackGroundDestroyer");
        __BackGroundBlockerCollider = __BackGroundDestroyer.GetComponent<BoxCollider2D>();
        __BackGroundBlockerCollider.offset = new Vector2(-((GroundFactory.GroundPrefabsLength() * 100) * 3), __BackGroundBlockerCollider.offset.y);

        // Order matters: ground prefabs are instantiated and the start ground is built before the
        // start position is read and the player is created there.
        GroundFactory.InistateAll();
        CreateStartGround();

        PlayerStartCoordinate = GroundFactory.GetStartPosition();

        PlayerFactory.CreatePlayer(PlayerStartCoordinate);

        // The player is found by the "Body" tag, and the Human head and body are siblings under
        // its parent, so the car prefab must keep that hierarchy.
        Player = GameObject.FindGameObjectWithTag("Body");
        PlayerController = Player.GetComponent<cBasePlayer>();
         
        HumanHead = Player.transform.parent.Find("Human").Find("Head").gameObject;
        HumanBody = Player.transform.parent.Find("Human").Find("HumanBody").gameObject;

        StartRotation = PlayerController.transform.rotation;

        ReloadedFuelTime = Time.time;
        CurrentCarFuelTime = PlayerFactory.CarData.GetCurrentFuelTankTime();
        FuelProgressBar = (cFuelProgressBar)FindObjectOfType(typeof(cFuelProgressBar));
       
        BestScoreString = LanguageManager.GetWordValue("Best");  
        GameObject __Canvas = ((Canvas)GameObject.FindObjectOfType(typeof(Canvas))).gameObject;
        Transform __ScorePanelTransform = __Canvas.transform;        
        // All of these lookups use fixed names under the canvas. Renaming a scene object makes
        // Find return null and breaks Start.
        CurrentScoreRectTransform = __ScorePanelTransform.Find("ScorePanel").Find("CurrentScore").GetComponent<RectTransform>();
        CarBestScoreRectTransform = __ScorePanelTransform.Find("ScorePanel").Find("CarBestScore").GetComponent<RectTransform>();
        BestScorePanelRectTransform = __ScorePanelTransform.Find("ScorePanel").Find("BestScorePanel").GetComponent<RectTransform>();
        CurrentScoreText = __ScorePanelTransform.Find("ScorePanel").Find("CurrentScore").GetComponent<Text>();
        CarBestScoreText = __ScorePanelTransform.Find("ScorePanel").Find("CarBestScore").GetComponent<Text>();
        BestScoreText = __ScorePanelTransform.Find("ScorePanel").Find("BestScorePanel").Find("BestScore").GetComponent<Text>();
        MultiplyText = __ScorePanelTransform.Find("ScorePanel").Find("MultiplyText").GetComponent<Text>();
        RefreshMeterMultiply();

        __Canvas = ((Canvas)GameObject.FindObjectOfType(typeof(Canvas))).gameObject;
        __ScorePanelTransform = __Canvas.transform;        
        GoldText = __ScorePanelTransform.Find("GoldPanel").Find("Text").GetComponent<Text>();
        SetGameGold_InGame(Gold.Gold);
      
        FuelCalculateCounter = 0;

        // The panel is found by tag while it is still active, because FindGameObjectWithTag does
        // not return inactive objects, and is only deactivated afterwards.
        EndGamePanel = GameObject.FindGameObjectWithTag("EndGamePanel");

        Image __EndGameDarkPanel = EndGamePanel.GetComponent<Image>();
        Color __EndGameAlpha = __EndGameDarkPanel.color;
        // The Image colour is forced to full alpha so that the fade in Update_Coroutine depends
        // only on the CanvasRenderer alpha.
        __EndGameAlpha.a = 1;
        __EndGameDarkPanel.color = __EndGameAlpha;
        EndGamePanelCanvasRendered = EndGamePanel.GetComponent<CanvasRenderer>();

        ScreenShotPanel = EndGamePanel.transform.Find("EndImage").gameObject;

        EndGamePanel.SetActive(false);

        RmpNeedle = ((Canvas)GameObject.FindObjectOfType(typeof(Canvas))).transform.Find("IndicatorPanel").transform.Find("RmpNeedle").gameObject;
        BoostNeedle = ((Canvas)GameObject.FindObjectOfType(typeof(Canvas))).transform.Find("IndicatorPanel").transform.Find("BoostNeedle").gameObject;

        SpeedNeedle = ((Canvas)GameObject.FindObjectOfType(typeof(Canvas))).transform.Find("IndicatorPanel").transform.Find("SpeedNeedle").gameObject;

        GameObject __GearTextObj = ((Canvas)GameObject.FindObjectOfType(typeof(Canvas))).transform.Find("IndicatorPanel").transform.Find("GearText").gameObject;
        GearText = __GearTextObj.GetComponent<Text>();

        EndImage = EndGamePanel.transform.Find("EndImage").GetComponent<Image>();

        // With automatic gears the gear label is hidden.
        if (GameGraph.AutomaticGear)
        {
            __GearTextObj.SetActive(false);
        }

        ForCameraScore = ((Canvas)GameObject.FindObjectOfType(typeof(Canvas))).transform.FindChild("ForCamera").gameObject;

        CameraScoreText = ForCameraScore.transform.Find("ScoreMeter").gameObject;
        CameraLandText = ForCameraScore.transform.Find("LandName").gameObject;
        CameraBestScoreText = ForCameraScore.transform.Find("BestScore").gameObject;
        CameraAirTimeText = ForCameraScore.transform.Find("AirTime").gameObject;

        EnteranceMusicController.Instance.Pause();
        if (Setting.MusicEnabled)
        {
            GameMusicController.Instance.RestartMusic();
        }

        CarSoundController.Instance.Play();

        mUseKeyScript = FindObjectOfType<UseKeyScript>();
    }

    public void CreateStartGround()
    {
        GroundCreaterManager = (cGroundCreaterManager)FindObjectOfType(typeof(cGroundCreaterManager));
        GroundCreaterManager.CreateGroundForStart();
    }

    /// <summary>
    /// Updates three bests from the current meter: the per-car-and-ground best, the ground best and
    /// the run's ScoreMeter. The new-record message shows at most once per run.
    /// </summary>
    public static void SetCurrentMeter(int _Meter)
    { 
        if (CarGroundMaxScore.BestMeter < _Meter)
        {
            CarGroundMaxScore.BestMeter = _Meter;
        }

        if (GroundFactory.GroundData.BestMeter < _Meter)
        {
            GroundFactory.GroundData.BestMeter = _Meter;
            if (!IsNewRecordShowed)
            {
                IsNewRecordShowed = true;
                GameMessage.Show(string.Empty, GameMessageType.None, LanguageManager.GetWordValue("NewRecord"), 2.0f);
            }
        }
        if (ScoreMeter < _Meter)
        {
            ScoreMeter = _Meter;
        }
         

        string __MeterString = _Meter.ToString() + "m"; 
        CurrentScoreText.text = __MeterString;
        // The car-best label is placed about 30 px per character after the current score. For 123,
        // "123m" has 4 characters, so it sits 120 px to the right.
        CarBestScoreRectTransform.localPosition = new Vector3((__MeterString.Length * 30) + CurrentScoreRectTransform.localPosition.x, CurrentScoreRectTransform.localPosition.y, 0);
        CarBestScoreText.text = "/ " + CarGroundMaxScore.BestMeter + "m";
        // Continuing the example, "/ 456m" has 6 characters, giving a width of 4+6+1=11. The best
        // panel is then placed 40+110=150 px after the car-best label.
        int __FirstIntegerWidth = __MeterString.Length + CarBestScoreText.text.Length + 1;

        BestScorePanelRectTransform.localPosition = new Vector3(40 + ( __FirstIntegerWidth * 10) + CarBestScoreRectTransform.localPosition.x, BestScorePanelRectTransform.localPosition.y, 0);

        BestScoreText.text = " : " + GroundFactory.GroundData.BestMeter + "m )";

    }

    public static bool HasFuel()
    {
        // Turns false as soon as Progress reaches 0, which is up to 4 seconds before the
        // out-of-fuel death in Update_Coroutine.
        return SingleInstance.FuelProgressBar.Progress > 0;
    }

    public void NeckFliped()
    {
        if (!NeckFliped_Dead)
        {
            NeckFliped_Dead = true;
            Dead();
        }
    }

    /// <summary>
    /// Only shows the continue-with-key prompt. The death sequence itself starts in StartDead.
    /// </summary>
    public void Dead()
    {
        if (!IsDead)
        {
            mUseKeyScript.Show();
        }
    }

    /// <summary>
    /// The neck-flip case pays NeckFlipedGold, releases the body's spring joint and makes the head
    /// heavier so it falls loose. UseKeyForContinue restores the joint and a 0.4 mass.
    /// </summary>
    public void StartDead()
    {
        if (NeckFliped_Dead)
        {
            NeckFlipedSoundController.Instance.Play();
            AddGold_InGame(NeckFlipedGold);
            Statistics.NeckFliped_DeadCount++;
            HumanBody.GetComponent<SpringJoint2D>().enabled = false;
            HumanHead.GetComponent<Rigidbody2D>().mass = 3f;
        }

        if (OutOfFuel_Dead)
        {
            Statistics.OutOfFuel_DeadCount++;
        }

        // Fills the overlay texts that DeadInner shows before the screenshot is taken.
        CameraScoreText.GetComponent<Text>().text = ScoreMeter.ToString() + "m";
        CameraLandText.GetComponent<Text>().text = LanguageManager.GetWordValue(GroundFactory.GroundID.Name);
        CameraBestScoreText.GetComponent<Text>().text = LanguageManager.GetWordValue("BestScore") + " " + GroundFactory.GroundData.BestMeter + "m";
        CameraAirTimeText.GetComponent<Text>().text = LanguageManager.GetWordValue("AirTime") + " x " + TotalAirTimeCount.ToString();
 
        StartCoroutine(DeadInner());
    }

    /// <summary>
    /// Refills the fuel clock, revives the player and clears the death flags, undoing the ragdoll
    /// changes from StartDead.
    /// </summary>
    public void UseKeyForContinue()
    {
        GameGraph.LoadFuelTank();

        PlayerController.ReLive();

        GameGraph.Exiting = false;
        GameGraph.OutOfFuel_Dead = false;
        GameGraph.NeckFliped_Dead = false;
        IsDead = false;

        HumanBody.GetComponent<SpringJoint2D>().enabled = true;
        HumanHead.GetComponent<Rigidbody2D>().mass = 0.4f;
    }

    /// <summary>
    /// Bilinear resample into a new texture. Pixel index px maps to column px % targetWidth and row
    /// px / targetWidth. With a width of 500, px 1001 maps to column 1, row 2, sampled at u 0.002
    /// and v 0.004.
    /// </summary>
    private Texture2D ScaleTexture(Texture2D source, int targetWidth, int targetHeight)
    {
        Texture2D result = new Texture2D(targetWidth, targetHeight, source.format, true);
        Color[] rpixels = result.GetPixels(0);
        float incX = (1.0f / (float)targetWidth);
        float incY = (1.0f / (float)targetHeight);
        for (int px = 0; px < rpixels.Length; px++)
        {
            rpixels[px] = source.GetPixelBilinear(incX * ((float)px % targetWidth), incY * Mathf.Floor(px / targetWidth));
        }
        result.SetPixels(rpixels, 0);
        result.Apply();
        return result;
    }

    IEnumerator DeadInner()
    {
        // The IsDead guard makes only the first call run, even if StartDead is triggered again.
        if (!IsDead)
        {
            ResetSkills();

            IsDead = true;  
            // These two waits use scaled time, so they must happen before timeScale is set to 0.
            // After that, only WaitForEndOfFrame is used.
            yield return new WaitForSeconds(2.5f);
            ForCameraScore.SetActive(true);
            FlashTextSoundController.Instance.Play();
            yield return new WaitForSeconds(0.5f);

            Time.timeScale = 0;
            SaveNewStatistics();
            CarSoundController.Instance.Stop();
            // Waits until the frame has finished rendering, which ReadPixels needs to capture the
            // full screen.
            yield return new WaitForEndOfFrame();
            CameraSoundController.Instance.Play();
            Vector3 __Position = new Vector3(Screen.width/2, Screen.height / 2);
            // The square capture side scales with screen width from 500 px at 1280. A 1920-wide
            // screen gives 750 px centred on the screen, which is then resampled to 500.
            int __Rect = (int)((Screen.width / 1280f) * 500);
            int __RectHalf = __Rect / 2;

            ScreenShotTexture = Resources.Load("Images/UI/PhotoFrame", typeof(Texture2D)) as Texture2D;

            Texture2D __BookmarkImage = null;

            if (LanguageManager.IsTRSelected())
            {
                __BookmarkImage = Resources.Load("Images/UI/Muhur_Share_tr", typeof(Texture2D)) as Texture2D;
            }
            else
            {
                __BookmarkImage = Resources.Load("Images/UI/Muhur_Share_en", typeof(Texture2D)) as Texture2D;
            }

            Texture2D __Screen = new Texture2D(__Rect, __Rect, TextureFormat.ARGB32, false); //provide yourself width,height and format of the texture
            __Screen.ReadPixels(new Rect(__Position.x - __RectHalf, __Position.y - __RectHalf, __Rect, __Rect), 0, 0); //works like Blit in a sense, captures whatever on screen into this texture
            __Screen.Apply();

            Texture2D __Capture = __Screen;
            __Screen = ScaleTexture(__Screen, 500, 500);
            ScreenShotTexture.DrawComposite(__Screen, 50, 50);
            ScreenShotTexture.Apply();
            // The capture and its scaled copy are drawn in; they are let go at once.
            Destroy(__Capture);
            Destroy(__Screen);

            ForCameraScore.SetActive(false);
            // The new texture copies the frame and photo before the language bookmark is drawn.
            // The on-screen image gets the bookmark, and the saved file gets the separate share
            // mark.
            Texture2D __NewTexture = new Texture2D(ScreenShotTexture.width, ScreenShotTexture.height);

            __NewTexture.DrawComposite(ScreenShotTexture, 0, 0);
            __NewTexture.Apply();

            ScreenShotTexture.DrawComposite(__BookmarkImage, 0, 0);
            ScreenShotTexture.Apply();

            Texture2D __MarkShare_android = Resources.Load("Images/UI/Muhur_Share_android", typeof(Texture2D)) as Texture2D;
            __NewTexture.DrawComposite(__MarkShare_android, 0, 0);
            __NewTexture.Apply();

            byte[] __Bytes = __NewTexture.EncodeToJPG();
            // Written to a fixed name, so each death overwrites the previous share image.
            System.IO.File.WriteAllBytes(Application.persistentDataPath + "/share.jpg", __Bytes);
            Destroy(__NewTexture);

            // This flag starts the end-panel animation in Update_Coroutine.
            ScreenShotTaken = true;

            if (GroundFactory.GroundData.IsRankedMap)
            {
                FacebookManager.Instance.SetScore(GroundFactory.GroundData.BestMeter);
            }

            CarGroundMaxScore.Save();
            GroundFactory.GroundData.Save();
            Gold.Save();
        }
    }

    
}
