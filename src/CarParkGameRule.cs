/*
 * Runs one play session of a trash-collection driving game as a scene-wide singleton. Start picks
 * free, level or career setup, Update runs the level clock, and win and fail notifications become
 * delayed result screens with star and money rewards. Other objects reach it through
 * NotificationCenter names registered in Start and through the static single reference set in
 * Awake. It also owns camera state: cameraIndex is the player's chosen view, and nowCameraIndex
 * drives trashmaster action views that reparent the camera onto SpecialView anchors. Vehicle
 * swapping, the switch between the UI minimap and the in-car 3D map, and route navigation all
 * share userCar, which LoadVehicleInLevel rebinds whenever the controlled vehicle changes.
 */
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DG.Tweening;
using eeGames.Widget;
using FluffyUnderware.Curvy;
using UnityEngine;

public class CarParkGameRule : SDKComponent
{
    /// <summary>
    /// Set here to pause, runing, win or fail. Update checks only for pause when deciding whether
    /// to count the level clock down.
    /// </summary>
    public GameState gameState;

    public MissionInfo levelMissionInfo;

    public float startPointDelayTime = 4;

    /// <summary>
    /// In level mode this is the remaining seconds: LevelLoad seeds it from the level data and
    /// Update counts it down. In other modes, or once isFail is set, Update counts it upward
    /// instead. DetactTime and ShowWinUI compare it against the star thresholds.
    /// </summary>
    public float time = 100;

    /// <summary>
    /// The level's starting time, copied from time in LevelLoad before the countdown begins.
    /// </summary>
    public float totalTime;

    public float hp = 3;

    public int level = 1;

    public SmoothFollow followCamera;
    public Transform cameraNormalParent;

    public Transform cameraTransform;

    public GameObject player;

    public RCCCarControllerV2 userCar;

    public TrashmasterCarAnimator trashmasterAnimator;

    public TrashmasterBehaviourControl trashmaster;

    public GarbageAnimationControl garbageAnimationControl;

    public PathWalker trashmasterPathWalker;

    public SpecialCameraView trashmasterSpecialCameraView;

    public SpecialView currentSpecialView;

    public string clearTrashActionCameraViewName;

    public string collectTrashActionCameraViewName;

    public string connectTrashcanActionCameraviewName;

    public string firstCameraViewName;

    /// <summary>
    /// Ordered view names. CameraNextChange cycles cameraIndex through this list and SetCameraView
    /// wraps nowCameraIndex over it, so it must not be empty.
    /// </summary>
    public string[] cameraList;

    public CarParkUICtrl uiCtrl;

    /// <summary>
    /// Index into cameraList used by the action-view path (NextCameraView and SetCameraView). It is
    /// kept separately from cameraIndex, which tracks the player's own choice.
    /// </summary>
    public int nowCameraIndex;

    public List<string> timeToClearTrashStrList = new List<string>();

    public float timeToclearTrashStrDelay = 1.0f;

    /// <summary>
    /// Rebuilt on every read by joining the list entries with newlines, so editing the list at
    /// runtime changes the next tip shown.
    /// </summary>
    public string timeToClearTrashStr
    {
        get { return StringArrayMeessage(timeToClearTrashStrList ,true); }
    }

    public List<string> notEnoughSpaceToColloceNextTrashcanStrList = new List<string>();

    public string notEnoughSpaceToColloceNextTrashcanStr
    {
        get { return StringArrayMeessage(notEnoughSpaceToColloceNextTrashcanStrList, true); }
    }

    public List<string>  emptyTrashmasterCurrentTrashWeightList = new List<string>();
    public string emptyTrashmasterCurrentTrashWeight
    {
        get { return StringArrayMeessage(emptyTrashmasterCurrentTrashWeightList, true); }
    }

    public float emptyTrashmasterStrDelay = 1.0f;

    public bool loadExcelData;

    public GameDataEditor.GDELevelData nowLevelData;

    public GameDataEditor.GDECarData nowCarData;

    public bool isFail;

    public bool isLevel;

    /// <summary>
    /// Passed to MultiSceneManage in Awake, before Start runs, so the extra scene is requested
    /// first.
    /// </summary>
    private string loadScenename = "scene1";

    /// <summary>
    /// PlayerPrefs key holding the highest level number reached. LevelLoad only ever raises it, and
    /// IsCanSkip reads it.
    /// </summary>
    private string maxLevelKey = "MaxLevel";

    private int maxLevel = 1;

    public bool isUseNewAniCon = true;

    /// <summary>
    /// Whichever vehicle LoadVehicleInLevel last activated. The truck and loader fields keep both
    /// instances for reuse.
    /// </summary>
    GameObject car;
    public GameObject garbageTruck;
    public GameObject loader;


    public NowControlCarType nowControlType = NowControlCarType.garbagetruck;


    public float notEnoughSpaceStrDelay;

   

	void Awake ()
    {
        // Mode flags are cached here once. Start queries ModeInfo again directly for its own
        // branching.
        MultiSceneManage.GetSingle().LoadScene(loadScenename);
        isFreeMod = ModeInfo.GetSington().IsInFreeMode;
        isLevel = ModeInfo.GetSington().IsInLevelMode;
        // Exposes this instance through the static field so other components can reach the rules
        // without a scene lookup.
        single = this;
    }

    void FreshNowLevelData()
    {
        nowLevelData = Main.Sington().GetNowLevelData(level);
    }

	void Start ()
    {
        // The interstitial request is wrapped so that a failure only logs and the rest of Start,
        // including observer registration, still runs.
        try
        {
            SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        }
        catch
        {
            Debug.Log("插入广告 Error");
        }
        // Each name registered here has a handler of the same name further down, with a
        // Notification parameter.
        NotificationCenter.DefaultCenter.AddObserver(this, "ParkComplete");
        NotificationCenter.DefaultCenter.AddObserver(this, "BusPeopleGoInOver");
        NotificationCenter.DefaultCenter.AddObserver(this, "MissionComplete");
        NotificationCenter.DefaultCenter.AddObserver(this, "HitSomeThing");

        NotificationCenter.DefaultCenter.AddObserver(this, "RideCar");

        NotificationCenter.DefaultCenter.AddObserver(this, "UnRideCar");

        NotificationCenter.DefaultCenter.AddObserver(this, "ArcShapeAction");
        NotificationCenter.DefaultCenter.AddObserver(this, "CheckTrashmasterRemainCapacity");

        NotificationCenter.DefaultCenter.AddObserver(this, "TimeToClearTrash");

        NotificationCenter.DefaultCenter.AddObserver(this, "NotEnoughSpaceToColloceNextTrashcan");

        NotificationCenter.DefaultCenter.AddObserver(this, "TrashmasterEmptyWarning");

        NotificationCenter.DefaultCenter.AddObserver(this, "TriggerDeathHole");


        NotificationCenter.DefaultCenter.AddObserver(this, "CheckFirstLevelAnimation");

        NotificationCenter.DefaultCenter.AddObserver(this, "RecivedTrashmaster");
        NotificationCenter.DefaultCenter.AddObserver(this, "GetCash");


        if (enviormentControl == null)
        {
            enviormentControl = GameObject.FindObjectOfType<EnviormentControl>();
        }
        Invoke("PlayMusic", 0.5f);
        // Free mode spawns the FreeMode prefab's TrashcanCreator. Level mode builds the numbered
        // level in LevelLoad. Anything else is career mode, which creates the CareerLevel prefab
        // once and afterwards only reactivates the existing manager.
        if (ModeInfo.GetSington().IsInFreeMode)
        {
            levelTrashcanCreator = ((GameObject) UnityEngine.Object.Instantiate(Resources.Load("Level/FreeMode"))).GetComponent<TrashcanCreator>();
        }
        else if(ModeInfo.GetSington().IsInLevelMode)
        {
            LevelLoad();
        }
        else
        {
            if (uiManager.careermanager == null)
            {
                UnityEngine.Object.Instantiate(Resources.Load("Level/CareerLevel"));
            }
            else
            {
                uiManager.careermanager.gameObject.SetActive(true);
            }
        }


        // Looks up the stats of the currently selected vehicle by the name stored in user data.
        // The out value stays default if the key is absent.
        GameDataEditor.DictionaryExtensions.TryGetCustom(Main.Sington().GetGameDate(), 
            Main.Sington().GetUserData().nowcar, out nowCarData);
    }

	/// <summary>
	/// Fires one UI tween each time the countdown falls to the next threshold, in the order g3st,
	/// g2st, g1st. Example: g3st=80, g2st=50, g1st=20 starting at 100 gives BestStar1 at 80,
	/// BestStar2 at 50 and BestStar3 at 20. If a later threshold is already at or above the current
	/// time, its loop exits in the same frame and the tween fires at once.
	/// </summary>
	IEnumerator DetactTime()
    {
        s1Time = nowLevelData.g1st;
        s2Time = nowLevelData.g2st;
        s3Time = nowLevelData.g3st;
        while (time >s3Time)
        {
            yield return null;
        }
        UITween.ShowTween("BestStar1");
        while (time > s2Time)
        {
            yield return null;
        }
        UITween.ShowTween("BestStar2");
        while (time > s1Time)
        {
            yield return null;
        }
        UITween.ShowTween("BestStar3");
    }

    public void RecivedTrashmaster(NotificationCenter.Notification note)
    {
        // The sender must be a TrashmasterBehaviourControl, otherwise the cast throws. Later calls
        // to NextMission and inSkip use this reference.
        trashmaster = (TrashmasterBehaviourControl) note.sender;
    }
    void LevelLoad()
    {
        // Only in level mode: take the level from user data, raise the stored maximum if needed,
        // spawn the "Level/Level" + number prefab and load its time limit.
        if (isLevel)
        {
            level = Main.Sington().GetUserData().nowlevel;
            if (level > PlayerPrefs.GetInt(maxLevelKey, 1))
            {
                PlayerPrefs.SetInt(maxLevelKey, level);
            }
            FreshNowLevelData();
            levelTrashcanCreator =
                ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Level/Level" + level))).
                    GetComponent<TrashcanCreator>();
            time = nowLevelData.Time;
            totalTime = time;
        }

        UITween.SetTweenHide("FreeHideAnim");
        // This init order is needed because the trashcans and mission info must be set before
        // DetactTime starts reading nowLevelData thresholds each frame.
        levelTrashcanCreator.LevelInit();
        levelMissionInfo.Init();
        StartCoroutine(DetactTime());

        //发送第几关的打开次数打点
        if (GoogleAnalyticsV4.instance)
        {
            GoogleAnalyticsV4.instance.LogEvent("PlayLevel", "Level"+level, "money", 0);
        }
    }

    /// <summary>
    /// Level-2 guidance only, delayed 1 s. A full truck (current weight at or above capacity) gets
    /// TipLevel2, anything less gets TipLevel2_2.
    /// </summary>
    public void ShoeLevelTip2()
    {
        if (Main.Sington().GetUserData().nowlevel == 2)
        {
            if (levelMissionInfo.trashmasterCurrentTrashWeightValue >= levelMissionInfo.trashmasterFullCapacityValue)
            {
                Invoke("ShowTipLevel2", 1.0f);
            }
            else
            {
                Invoke("ShowTipLevel2_2", 1.0f);
            }
        }
    }

    public bool hasCheckFirstCarBackward = false;
    public  void CheckFirstLevelAnimation(NotificationCenter.Notification note)
    {
        // One-shot latch: only the first CheckFirstLevelAnimation notification does anything, and
        // later ones return here.
        if (hasCheckFirstCarBackward == true)
        {
            return;
        }
        hasCheckFirstCarBackward = true;
        if (level == 1 && isFreeMod ==false)
        {
            Transform firstBackward =  levelTrashcanCreator.transform.FindChild("TargetbackwardPoint");
            if (firstBackward != null)
            {
                
            }
        }

        // Uses the user-data level rather than the level field, so in level mode this matches the
        // level LevelLoad picked.
        if (Main.Sington().GetUserData().nowlevel == 1 && isFreeMod == false)
        {
            Invoke("ShowTipLevel3", 0.5f);
        }
    }

    /// <summary>
    /// Hands driving back to the player and spawns the level-1 tip prefab.
    /// </summary>
    public void FinishFirstLevelAnimation()
    {
        userCar.canControl = true;
        ShowTipLevel1();
    }

    public float firstCarBackwardDuration = 3.0f;
    void ShowTipLevel1()
    {
        UnityEngine.Object.Instantiate(Resources.Load("TipLevel1"));
    }

    void ShowTipLevel2()
    {
        UnityEngine.Object.Instantiate(Resources.Load("TipLevel2"));
    }

    void ShowTipLevel2_2()
    {
        UnityEngine.Object.Instantiate(Resources.Load("TipLevel2_2"));
    }

    void ShowTipLevel3()
    {
        UnityEngine.Object.Instantiate(Resources.Load("TipLevel3"));
    }

    void ShowTipLevel3_2()
    {
        UnityEngine.Object.Instantiate(Resources.Load("TipLevel3_2"));
    }

    void PlayMusic()
    {
        // Runs 0.5 s after Start via Invoke. It stops MasterAudio playlists and the mixer, then
        // enables the camera's AudioListener if one is assigned.
        MasterAudio.StopPlaylist();
        MasterAudio.StopMixer();
        if (cameraListener != null)
        {
            cameraListener.enabled = true;
        }
    }


	// Update is called once per frame
	void Update ()
    {

        // The countdown runs only in level mode before failure. It pauses while gameState is pause
        // or isAnimation is set. Reaching zero calls CarDead, and CarDead sets isFail, so that
        // path runs once.
        if (isLevel && isFail==false)
        {
            if (time > 0)
            {
                if (gameState != GameState.pause && isAnimation == false)
                {
                    time -= Time.deltaTime;
                }

            }
            else
            {
                CarDead();
            }
        }
        else
        {
            time += Time.deltaTime;
        }
	}


    void ShowFail()
    {
        // Freezes game time through TimeManager, marks the fail state, shows an interstitial, then
        // opens the fail panel. CarDead calls it after a 1 s delay.
        TimeManager.scale = 0;
        gameState = GameState.fail;
         SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        uiCtrl.OpenFail();

    }

    /// <summary>
    /// Editor context-menu hook that posts the same notification a real mission finish would.
    /// </summary>
    [ContextMenu("playcomplete")]
    public void TestComplete()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "MissionComplete");
    }

    private void MissionComplete(NotificationCenter.Notification note)
    {
        if (level == 1 && isLevel == true)
        {
            SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        }
        else
        {

            SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        }
        // Free mode stops after the ad. Elsewhere it latches hasWin, freezes TimeManager, swaps
        // music for the completion sound and builds the win screen 2 s later.
        if (isFreeMod == false)
        {
            hasWin = true;
            TimeManager.scale = 0;
            gameState = GameState.win;
            MasterAudio.StopAllPlaylists();
            MasterAudio.PlaySound("LevelComplete");
            DOVirtual.DelayedCall(2f, ShowWinUI);
        }
    }

    /// <summary>
    /// Same failure flow as a timeout, with a different banner text.
    /// </summary>
    public void CarDead2()
    {
        CarDead("Game Over!");
    }
    public void CarDead(string deadInfo = "Time Out!")
    {
        // Forcing time to 0 stops further star tweens and makes any later star check in ShowWinUI
        // see no remaining time. isFail also stops Update from calling CarDead again.
        time = 0;
        isFail = true;
        uiCtrl.ShowInfo(deadInfo);
        DOVirtual.DelayedCall(1f, ShowFail);
        MasterAudio.PlaySound("TimeOut");
    }
    void ShowWinUI()
    {
       



        // Button layout depends on the level just won. Level 1 shows next and restart but no
        // garage, level 2 shows only garage, and any other level shows all three.
        if (Main.Sington().GetUserData().nowlevel == 1)
        {
            uiCtrl.garageButton.SetActive(false);
            uiCtrl.nextLevelButton.SetActive(true);
            uiCtrl.restartButton.SetActive(true);

           
        }
        else if (Main.Sington().GetUserData().nowlevel == 2)
        {
            uiCtrl.garageButton.SetActive(true);
            uiCtrl.nextLevelButton.SetActive(false);
            uiCtrl.restartButton.SetActive(false);
        }
        else
        {
            uiCtrl.garageButton.SetActive(true);
            uiCtrl.nextLevelButton.SetActive(true);
            uiCtrl.restartButton.SetActive(true);
        }

        hasWin = true;
        uiCtrl.OpenWin();
        UITween.SetTweenHide("winOver");
        UITween.SetTweenHide("winOverButton");
        UITween.SetTweenHide("NewRecord");
        eeGames.Widget.UITween.SetTweenHide("Star1");
        eeGames.Widget.UITween.SetTweenHide("Star2");
        eeGames.Widget.UITween.SetTweenHide("Star3");
        // dur starts at 1 s and grows by 0.3 s for each star shown. It becomes the delay before
        // the reward panel animates, so star tweens get time to play.
        int star = 0;
        float dur = 1f;
        nowLevelData = Main.Sington().GetNowLevelData(level);

        // Each star is awarded independently when remaining time exceeds its threshold. Example:
        // thresholds 20, 50, 80 with 60 s left gives Star1 and Star2, so star=2 and dur=1.6.
        if (time > nowLevelData.g1st)
        {
            dur += 0.3f;
            eeGames.Widget.UITween.ShowTween("Star1",true);
            star++;
        }
        if (time > nowLevelData.g2st)
        {
            eeGames.Widget.UITween.ShowTween("Star2",true);
            dur += 0.3f;
            star++;
        }
        if (time > nowLevelData.g3st)
        {
            eeGames.Widget.UITween.ShowTween("Star3", true);
            dur += 0.3f;
            star++;
        }
        print("has play win star");
        int bonue = 0;
        int getnewstart = 0;
        // Money is paid only for stars beyond the best already recorded on the level data.
        // Example: nowStars=1, star=2, money=100 gives getnewstart=1 and bonue=100, and nowStars
        // becomes 2. Repeating the same result pays 0.
        if (star > nowLevelData.nowStars)
        {
            getnewstart = star - nowLevelData.nowStars;
            bonue = (star - nowLevelData.nowStars) * nowLevelData.money;
            nowLevelData.nowStars = star;
        }

        // The double-reward offer appears only when a rewarded ad is ready and at least one new
        // star was earned. Otherwise the single panel is used and money is paid right away below.
        if (SDKManager.Instance().IsRewardAdReady() && getnewstart != 0)
        {
            uiCtrl.winOneRewardPanel.SetActive(false);
            uiCtrl.winDoubleRewardPanel.SetActive(true);
            uiCtrl.winDoubleRewardPanel.GetComponent<WidgetAnimation>().SetPreState();
        }
        else
        {
            uiCtrl.winOneRewardPanel.SetActive(true);
            uiCtrl.winDoubleRewardPanel.SetActive(false);
            uiCtrl.winOneRewardPanel.GetComponent<WidgetAnimation>().SetPreState();
        }
        // Marks the next level as unlocked on every win, regardless of stars earned; the last level
        // has none.
        if (!Main.IsNullOrEmpty(Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel+1)))
        {
            Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel+1).isunlcok = true;
        }
        // Branches on which panel was activated above: the single panel pays bonue immediately,
        // while the double panel defers payment to the player's choice.
        if (uiCtrl.winOneRewardPanel.activeInHierarchy)
        {
            Main.EarnMoney(bonue, false);
            // EarnMoney here receives only bonue. The time figure (whole seconds times whole bonus
            // ratio) goes to the display call.
            uiCtrl.SetWinInfo(bonue, (int)time*(int)nowLevelData.bounsRatio, getnewstart, nowLevelData.money, (int)time, (int)nowLevelData.bounsRatio);
        }
        else
        {
            uiCtrl.SetDuBiInfo(bonue, (int)time * (int)nowLevelData.bounsRatio, getnewstart, nowLevelData.money, (int)time,
                (int)nowLevelData.bounsRatio);
            // These delegates capture bonue and getnewstart as locals, but they read time and
            // nowLevelData through this when invoked, not when created.
            setOneReward = delegate()
            {
                uiCtrl.SetWinInfo(bonue, (int)time * (int)nowLevelData.bounsRatio, getnewstart, nowLevelData.money, (int)time,
                (int)nowLevelData.bounsRatio);
                Main.EarnMoney(bonue, false);

            };
            // The ad path multiplies both the paid bonus and the per-star money figure by 15.
            // Example: bonue=100 pays 1500.
            setDoubleReward = delegate()
            {
                Debug.LogError(bonue + "---" +(int)time * (int)nowLevelData.bounsRatio );
                uiCtrl.SetWinInfo(bonue * 15, (int)time * (int)nowLevelData.bounsRatio, getnewstart, nowLevelData.money*15, (int)time,
                (int)nowLevelData.bounsRatio);
                Main.EarnMoney(bonue*15, false);
               
            };

        }


        // After dur, whichever reward panel is active plays its intro and then chains to
        // ShowWinInfoMenu through endAction.
        DOVirtual.DelayedCall(dur, () =>
        {

            if (uiCtrl.winDoubleRewardPanel.activeInHierarchy)
            {
                uiCtrl.winDoubleRewardPanel.GetComponent<WidgetAnimation>().endAction = ShowWinInfoMenu;
                uiCtrl.winDoubleRewardPanel.GetComponent<WidgetAnimation>().PlayAnimationStart(true);
            }
            else
            {
                uiCtrl.winOneRewardPanel.GetComponent<WidgetAnimation>().endAction = ShowWinInfoMenu;
                uiCtrl.winOneRewardPanel.GetComponent<WidgetAnimation>().PlayAnimationStart(true);
            }
        });
    }

    /// <summary>
    /// Relies on setOneReward, which ShowWinUI assigns only in its double-panel branch. It pays the
    /// plain bonus and switches to the single panel with the watch-ad option still visible.
    /// </summary>
    public void GetOneRewardClicked()
    {
        setOneReward();
        uiCtrl.winOneRewardPanel.SetActive(true);
        uiCtrl.winDoubleRewardPanel.SetActive(false);
        uiCtrl.watchAdInOneReward.SetActive(true);
        uiCtrl.winOneRewardPanel.GetComponent<WidgetAnimation>().PlayAnimationStart(true);
        UITween.ShowTween("winOverButton");
    }

    public void GetDoubleRewardClicked()
    {
        // Passes this as the ad listener, so a completed ad arrives back in OnRewardAdCompleted
        // below.
        SDKManager.Instance().WatchRewardAd(this);
    }

    UnityEngine.Events.UnityAction setOneReward;
    UnityEngine.Events.UnityAction setDoubleReward;
    /// <summary>
    /// Pays through setDoubleReward, assigned in ShowWinUI's double-panel branch, then shows the
    /// single panel with the watch-ad option hidden so the reward cannot be claimed twice from that
    /// panel.
    /// </summary>
    public override void OnRewardAdCompleted()
    {

        setDoubleReward();
        uiCtrl.winOneRewardPanel.SetActive(true);
        uiCtrl.winDoubleRewardPanel.SetActive(false);
        uiCtrl.watchAdInOneReward.SetActive(false);
        uiCtrl.winOneRewardPanel.GetComponent<WidgetAnimation>().PlayAnimationStart(true);
        UITween.ShowTween("winOverButton");
        base.OnRewardAdCompleted();
    }


    /// <summary>
    /// Runs when a reward panel finishes animating. Half a second later it hands the level number
    /// to the rating handler and reveals the finish buttons in its completion callback.
    /// </summary>
    public void ShowWinInfoMenu()
    {

        DOVirtual.DelayedCall(0.5f, () =>
        {
            RatemeLevelHandler.GetInstance().CompleteLevel(level.ToString(), () =>
            {
                UITween.ShowTween("winOverButton");
            });
        });
    }


    /// <summary>
    /// The player's chosen view in cameraList. ChangeToOtherViewCamera leaves it unchanged so
    /// ChangeToCurrentControlCamera can return to it.
    /// </summary>
    int cameraIndex = 0;
    public void CameraNextChange()
    {
       
        // View cycling is ignored while the player has no control, for example during scripted
        // animations.
        if (userCar.canControl == false)
        {
            return;
        }


        // Pre-increments and wraps. With 3 entries, index 2 becomes 0.
        cameraIndex = (++cameraIndex) % cameraList.Length;
        followCamera.ChangeCameraByName(cameraList[cameraIndex]);

        // First-person view shows the cab interior, hides the exterior model, and uses the in-car
        // 3D map instead of the UI minimap. Every other view does the reverse.
        if (cameraList[cameraIndex] == "FirstViewCamera")
        {
            userCar.GetComponent<CarMachineCtrl>().insideTruckObject.SetActive(true);
            userCar.GetComponent<CarMachineCtrl>().outsideTruckObject.SetActive(false);
            UITween.SetTweenShow("OutSide");
            ToogleUIMiniMap(false);
        }
        else
        {
            userCar.GetComponent<CarMachineCtrl>().insideTruckObject.SetActive(false);
            userCar.GetComponent<CarMachineCtrl>().outsideTruckObject.SetActive(true);
            UITween.SetTweenTarget("OutSide");
            ToogleUIMiniMap(true);
        }

    }

    /// <summary>
    /// Temporarily switches to a named view. Leaving first person restores the exterior model and
    /// uses the 3D map. cameraIndex is kept for the later return.
    /// </summary>
    public void ChangeToOtherViewCamera(string cameraname)
    {
        if (cameraList[cameraIndex] == "FirstViewCamera")
        {
            userCar.GetComponent<CarMachineCtrl>().insideTruckObject.SetActive(false);
            userCar.GetComponent<CarMachineCtrl>().outsideTruckObject.SetActive(true);
            UITween.SetTweenShow("OutSide");
            ToogleUIMiniMap(false);
        }
        else
        {
            ToogleUIMiniMap(true);
        }
        followCamera.ChangeCameraByName(cameraname);
    }

    public void ChangeToCurrentControlCamera()
    {
        followCamera.ChangeCameraByName(cameraList[cameraIndex]);
        if (cameraList[cameraIndex] == "FirstViewCamera")
        {
            userCar.GetComponent<CarMachineCtrl>().insideTruckObject.SetActive(true);
            userCar.GetComponent<CarMachineCtrl>().outsideTruckObject.SetActive(false);
            UITween.SetTweenShow("OutSide");
            ToogleUIMiniMap(false);
        }
        else
        {
            userCar.GetComponent<CarMachineCtrl>().insideTruckObject.SetActive(false);
            userCar.GetComponent<CarMachineCtrl>().outsideTruckObject.SetActive(true);
            UITween.SetTweenTarget("OutSide");
            ToogleUIMiniMap(true);
        }
    }

    /// <summary>
    /// Searches for the first-person entry by name and stores its index. If none exists, the view
    /// and index are left unchanged but the interior model is still shown.
    /// </summary>
    public void ChangeToFirstpersonView()
    {
        for (int i = 0; i < cameraList.Length; i++)
        {
            if (cameraList[i] == "FirstViewCamera")
            {
                followCamera.ChangeCameraByName(cameraList[i]);
                cameraIndex = i;
                break;

            }
        }
        userCar.GetComponent<CarMachineCtrl>().insideTruckObject.SetActive(true);
        userCar.GetComponent<CarMachineCtrl>().outsideTruckObject.SetActive(false);
        UITween.SetTweenShow("OutSide");
        ToogleUIMiniMap(false);
    }
    /// <summary>
    /// Compares the follow camera's object name against the configured view names. It is true only
    /// for the collect or clear action paired with its matching view.
    /// </summary>
    public bool CheckActionCameraView(ActionFlags actionViewFlag)
    {
        bool result = false;
        if ((actionViewFlag == ActionFlags.CollectTrashAction &&  followCamera.name == collectTrashActionCameraViewName)
            || (actionViewFlag == ActionFlags.ClearTrashAction && followCamera.name == clearTrashActionCameraViewName) )
        {
            result = true;
        }

        return result;
    }
    public void ToggleActionCameraView(ActionFlags actionViewFlag, bool skipFlag = true)
    {
        Debug.Log("ToggleActionCameraView"+actionViewFlag+ " --> Skip Flag :" + skipFlag+" --> Time :"+ Time.time);
        // Any non-normal action hides driving controls, optionally shows skip, and reparents the
        // camera to the trashmaster's special view when one matches. NormalAction restores
        // controls and re-runs the normal view path through NextCameraView(0).
        if (actionViewFlag != ActionFlags.NormalAction)
        {
            if (skipFlag)
            {
                uiCtrl.ToggleSkipButton(true);
            }
           
            uiCtrl.ToggleControlButton(false);

            if (actionViewFlag == ActionFlags.CollectTrashAction)
            {
                Debug.Log("test change cmaera");
                if (CheckSpecialViewName(collectTrashActionCameraViewName))
                {
                    followCamera.ChangeCameraByName(collectTrashActionCameraViewName);
                }
            }
            else if (actionViewFlag == ActionFlags.ClearTrashAction)
            {
                if (CheckSpecialViewName(clearTrashActionCameraViewName))
                {
                    followCamera.ChangeCameraByName(clearTrashActionCameraViewName);
                }
            }
        }
        else
        {
            uiCtrl.ToggleSkipButton(false);
            uiCtrl.ToggleControlButton(true);
            NextCameraView(0);
            followCamera.UpdateCamera(true);
            followCamera.UpdateCamera(true);
            followCamera.UpdateCamera(true);
        }
    }

    public void NextCameraView(int nextStep = 1)
    {
        // While an action view is active, only a zero step may proceed. This keeps ordinary view
        // cycling from leaving a running animation's view.
        if (followCamera.name == collectTrashActionCameraViewName || followCamera.name ==  clearTrashActionCameraViewName)
        {
            if (nextStep != 0)
            {
                return;
            }
        }

        // A zero step on the connect-trashcan view is turned into one step forward. Example: [A,
        // Connect, B] at index 1 moves to index 2.
        if (cameraList[nowCameraIndex] == connectTrashcanActionCameraviewName && nextStep == 0)
        {
            nextStep = 1;
        }
        nowCameraIndex += nextStep;
        SetCameraView(nowCameraIndex);
    }

    public void SetCameraView(int targetCameraView)
    {
        nowCameraIndex = targetCameraView;
        // Wraps the index into the list. CheckSpecialViewName then reparents the camera as a side
        // effect, whichever branch follows.
        nowCameraIndex = nowCameraIndex % cameraList.Length;
        if (CheckSpecialViewName(cameraList[nowCameraIndex]) == true)
        {

        }
        else
        {

        }
    }

    /// <summary>
    /// Asks the trashmaster's SpecialCameraView for a view with this name. On a match the camera is
    /// parented to it. Otherwise, if a special view was active, the camera goes back to its normal
    /// parent.
    /// </summary>
    bool CheckSpecialViewName(string targetViewName )
    {
        var specialView = trashmasterSpecialCameraView.SetSpecialView(targetViewName);
        Debug.Log("CheckSpecialViewName : " + targetViewName + " Result " + (specialView != null ? true : false));
        if (specialView != null)
        {
            SetCameraParent(specialView);
            return true;
        }
        if (currentSpecialView != null)
        {
            SetCameraParent(null);
        }
        return false;
    }


    /// <summary>
    /// Zeroing the local position and rotation places the camera exactly on the new anchor.
    /// currentSpecialView records the choice for the next CheckSpecialViewName call.
    /// </summary>
    void SetCameraParent(SpecialView targetSpecialView)
    {
        if (targetSpecialView==null)
        {
            cameraTransform.parent = cameraNormalParent;
            cameraTransform.localPosition = Vector3.zero;
            cameraTransform.localRotation = Quaternion.identity;

        }
        else
        {
            cameraTransform.parent = targetSpecialView.targetTransform;
            cameraTransform.localPosition = Vector3.zero;
            cameraTransform.localRotation = Quaternion.identity;

        }

        currentSpecialView = targetSpecialView;
    }

    public bool IsCanSkip
    {
        get
        {
            // Reads the stored maximum level, defaulting to 1. Skipping is allowed only when that
            // value is strictly above forbiddenSkipLevelCount. Example: limit 2 allows skip at max
            // level 3 but not at 2.
            maxLevel = PlayerPrefs.GetInt(maxLevelKey, 1);
            if (maxLevel > Main.Sington().GetUserData().forbiddenSkipLevelCount)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    public void OnSkipTrashmasterAnimation()
    {
        bool haveShowInside = true;
        if (haveShowInside == true)
        {
            // A pending specialSkipAction overrides the default garbage-animation skip. It is
            // cleared after running, so the next skip falls back to garbageAnimationControl.Skip.
            if (specialSkipAction == null)
            {
               BlackScreen.PlayBlack(delegate ()
               {
                   garbageAnimationControl.Skip();
               });
            }
            else
            {
                BlackScreen.PlayBlack(delegate ()
                {
                    specialSkipAction();
                    specialSkipAction = null;
                });
            }
        }
        else
        {
            if (specialSkipAction == null)
            {
                DOVirtual.DelayedCall(0.85f, () =>
                {
                    garbageAnimationControl.Skip();
                });
            }
            else
            {
                DOVirtual.DelayedCall(0.85f, () =>
                {
                    specialSkipAction();
                    specialSkipAction = null;
                });
            }
        }

        // The skip button is hidden immediately, before the black-screen callback runs.
        uiCtrl.ToggleSkipButton(false);
    }

    /// <summary>
    /// One-shot override for the skip button, consumed by OnSkipTrashmasterAnimation.
    /// </summary>
    public UnityEngine.Events.UnityAction specialSkipAction;
    /// <summary>
    /// Counter raised after a 1 s delay by the career and free-mode guide entries and passed to the
    /// free-mode result and cash reward UI.
    /// </summary>
    public int eatGuide = 0;
    public void ArcShapeAction(NotificationCenter.Notification note)
    {
        // When ToggleArcShapeButton(true) returns false, the action runs at once as if clicked.
        // Otherwise it waits for the button and hides skip, clearing the trashmaster's inSkip
        // flag.
        if (uiCtrl.ToggleArcShapeButton(true) == false)
        {
            ArcShapeActionButtonClick();
        }
        else
        {
            uiCtrl.ToggleSkipButton(false);
            trashmaster.inSkip = false;
        }
    }

    public void ArcShapeActionButtonClick()
    {
        Debug.Log("play animation2");
        uiCtrl.ToggleArcShapeButton(false);

        // Advances the trashmaster's mission. The level-2 tip follows 13 s later, and the skip
        // button is shown with a 0.5 argument.
        trashmaster.NextMission();
        DOVirtual.DelayedCall(13f, () =>
        {
            ShoeLevelTip2();
        });

        uiCtrl.ToggleSkipButton(true,0.5f);



        
    }
    public void ClearTrash(NotificationCenter.Notification note)
    {
        Transform backwardPivotTransform = null;
        // The notification may be null or carry no sender, in which case the backward pivot is
        // cleared. A sender must be a Transform.
        if (note != null)
        {
            if (note.sender != null)
            {
                backwardPivotTransform = (Transform) note.sender;
            }
        }
        trashmasterAnimator.backwardPivotTransform = backwardPivotTransform;
        // Same pattern as ArcShapeAction: if the toggle returns false, clearing starts
        // immediately. Otherwise the skip button is hidden until the player presses clear.
        if (uiCtrl.ToggleClearTrashToggle(true)==false)
        {
            ClearTrashButtonClick();
        }
        else
        {
            uiCtrl.ToggleSkipButton(false);
        }
    }

    public void ClearTrashButtonClick()
    {
        Debug.Log("play animation");
        HideClearTrashButton(null);
        trashmasterAnimator.ClearTrash();
        uiCtrl.ToggleSkipButton(true,0.5f);
    }

    public void HideClearTrashButton(NotificationCenter.Notification note)
    {
        uiCtrl.ToggleClearTrashToggle(false);
    }

    public void CollectTrash(NotificationCenter.Notification note)
    {
        if (uiCtrl.ToggleCollectTrashToggle(true) == false)
        {
            CollectTrashButtonClick();
        }
    }

    public void CollectTrashButtonClick()
    {
        HideCollectTrashButton(null);
        trashmasterAnimator.CollectionTrash();
    }

    public void HideCollectTrashButton(NotificationCenter.Notification note)
    {
        uiCtrl.ToggleCollectTrashToggle(false);
    }

    public TrashcanLoader trashcanLoader;
   
    public  void CheckTrashmasterRemainCapacity(NotificationCenter.Notification note)
    {
        // Warns when the space left is smaller than the heaviest trashcan. Example: capacity 100,
        // load 80, heaviest 25 gives 20 < 25, so the warning is shown.
        if (levelMissionInfo.trashmasterFullCapacityValue - levelMissionInfo.trashmasterCurrentTrashWeightValue < trashcanLoader.GetMaximunTrashWeight())
        {
            TimeToClearTrash(null);
        }
    }

    public MenuTipInfo trashmasterCapacityTips;
    public void TimeToClearTrash(NotificationCenter.Notification note)
    {
        // Text tips appear only beyond level 3 outside free mode, after timeToclearTrashStrDelay
        // seconds.
        if (Main.Sington().GetUserData().nowlevel > 3 && isFreeMod == false)
        {
            DOVirtual.DelayedCall(timeToclearTrashStrDelay, () =>
            {
                trashmasterCapacityTips.ShowTip(timeToClearTrashStr);
            });
        }
    }

    public bool GetNowCarFullCapacity()
    {
        return levelMissionInfo.trashmasterCurrentTrashWeightValue >= levelMissionInfo.trashmasterFullCapacityValue;
    }

    public void NotEnoughSpaceToColloceNextTrashcan(NotificationCenter.Notification note)
    {
        // Acts only when the truck is full. Level 3 spawns its tip prefab immediately, and levels
        // above 3 show the text tip after notEnoughSpaceStrDelay.
        if (levelMissionInfo.trashmasterCurrentTrashWeightValue >= levelMissionInfo.trashmasterFullCapacityValue)
        {
            if (Main.Sington().GetUserData().nowlevel == 3 && isFreeMod == false)
            {
                ShowTipLevel3_2();
            }
            else if (Main.Sington().GetUserData().nowlevel > 3 && isFreeMod == false)
            {
                DOVirtual.DelayedCall(notEnoughSpaceStrDelay, () =>
                {
                    trashmasterCapacityTips.ShowTip(notEnoughSpaceToColloceNextTrashcanStr);
                });
            }
        }
    }

    public void TrashmasterEmptyWarning(NotificationCenter.Notification note)
    {
        // Skipped only when this same text is already mid-tween, so repeated warnings do not
        // restart the tip.
        if (trashmasterCapacityTips.infoTextMesh.text != emptyTrashmasterCurrentTrashWeight || trashmasterCapacityTips.IsTweening() == false)
        {
            if (Main.Sington().GetUserData().nowlevel > 3 && isFreeMod == false)
            {
                DOVirtual.DelayedCall(emptyTrashmasterStrDelay, () =>
                {
                    trashmasterCapacityTips.ShowTip(emptyTrashmasterCurrentTrashWeight);
                });
            }
        }
    }

    public void ShowPause()
    {
        // Pausing is refused while the player has no control, matching CameraNextChange.
        if (userCar.canControl == false)
        {
            return;
        }

        SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        gameState = GameState.pause;
        TimeManager.scale = 0;
        uiCtrl.OpenPause();
    }

    public void HidePause()
    {
        gameState = GameState.runing;
        TimeManager.scale = 1;
        uiCtrl.ClosePause();
    }
    public void ChangeMusic()
    {
        MasterAudio.TriggerNextPlaylistClip();
    }
    public void OnMenu()
    {
        // Each scene exit resets TimeManager.scale to 1 first, since the pause, win and fail flows
        // leave it at 0.
        TimeManager.scale = 1;
        Loading.LoadScene("Cover");
    }

    public void OnLevelSelect()
    {
        TimeManager.scale = 1;
        Loading.LoadScene("LevelSelect");
    }

    public void OnReset()
    {
        TimeManager.scale = 1;
        Loading.LoadScene(Application.loadedLevelName);
    }

    public void OnNextLevel()
    {

        // With no data for the next level the player returns to the cover scene. Otherwise the
        // level number is advanced and the garage opens before play.
        if (Main.IsNullOrEmpty(Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel+1)))
        {

             Loading.LoadScene("Cover");
        }
        else
        {
            Main.Sington().GetUserData().nowlevel++;
            OnGarage();
        }
    }

    public void OnGarage()
    {
        Loading.LoadScene("Garage");
    }


    /// <summary>
    /// Advances the level and loads the gameplay scene directly, without the next-level data check
    /// OnNextLevel makes.
    /// </summary>
    public void OnNextLevePlay()
    {
        Main.Sington().GetUserData().nowlevel++;
        Loading.LoadScene("ingame");
    }

    public MissionArrow missionArrow;


    public static CarParkGameRule single;
    public List<int> freshmodeLevels = new List<int>();
    bool isFreeMod = false;

    public TrashcanCreator levelTrashcanCreator;
    public  bool hasWin = false;
    public void OpenResultPanel()
    {

        UITween.HideTween("Pause");


        SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        MasterAudio.PlaySound("LevelComplete");
        // Free mode reports the guide counter and its reward. Otherwise the career manager's
        // cleared counts and rewards are passed, which requires uiManager.careermanager to be set.
        if (ModeInfo.GetSington().IsInFreeMode)
        {
            uiCtrl.OpenResult(eatGuide, getRewardInfree);
        }
        else
        {
            uiCtrl.OpenCareerResult(uiManager.careermanager.hasClearCanNum, uiManager.careermanager.clearGarbageCanReward, uiManager.careermanager.hasClearFillNum, uiManager.careermanager.clearLoaderReward);
        }

    }

    public int freeModeGetMoney = 0;
    public int cashMoney = 200;
    public CareerUIManaget uiManager;
    public int getRewardInfree = 100;
    public void OnCareerModeEnter()
    {
        DOVirtual.DelayedCall(1.0f, () =>
        {

            eatGuide++;

            MasterAudio.PlaySound("Buy");
        });
    }

    public void FreeModeEnterGuider()
    {
        DOVirtual.DelayedCall(1.0f, () =>
        {
            eatGuide++;

            uiCtrl.ShowCashReward(getRewardInfree,eatGuide);
            
            MasterAudio.PlaySound("Buy");
        });
    }

    public void MissionEnterGuider()
    {
        DOVirtual.DelayedCall(1.0f, () =>
        {


            uiCtrl.ShowCashReward(getRewardInfree, eatGuide);

            MasterAudio.PlaySound("Buy");
        });
    }

    /// <summary>
    /// Concatenates entries, putting a newline only between entries when addNextLine is true.
    /// Example: ["a","b","c"] gives "a\nb\nc". An empty list gives an empty string.
    /// </summary>
    public string StringArrayMeessage(List<string> array,bool addNextLine)
    {
        string result = string.Empty;
        for (int i = 0; i < array.Count; i++)
        {
            result += array[i];

            if (i != array.Count -1 && addNextLine == true)
            {
                result += "\n";
            }
        }
        return result;
    }

    public void LoadVehicleInLevel(CarType _cartype, Transform _targetTransform, float offsetY = 1f)
    {
        // At most one truck and one loader are kept. The first request instantiates from "Bus/"
        // plus the selected vehicle name, and later requests reactivate and move the same object.
        // The other vehicle is deactivated. If the type matches neither branch, car keeps its
        // previous value.
        if (_cartype == CarType.GarbageTruck)
        {
            if (garbageTruck == null)
            {
                garbageTruck = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Bus/" + Main.Sington().GetUserData().nowcar),
                new Vector3(_targetTransform.position.x, _targetTransform.transform.position.y + offsetY, _targetTransform.position.z), _targetTransform.rotation));
            }
            else
            {
                garbageTruck.SetActive(true);
                garbageTruck.transform.position = new Vector3(_targetTransform.position.x, _targetTransform.transform.position.y + offsetY, _targetTransform.position.z);
                garbageTruck.transform.rotation = _targetTransform.rotation;
            }
            nowControlType = NowControlCarType.garbagetruck;
            car = garbageTruck;

            if (loader != null)
            {
                loader.SetActive(false);
            }
        }
        if (_cartype == CarType.Loader)
        {
            if (loader == null)
            {
                loader = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Bus/" + Main.Sington().GetUserData().nowloader),
                new Vector3(_targetTransform.position.x, _targetTransform.transform.position.y + offsetY, _targetTransform.position.z), _targetTransform.rotation));
            }
            else
            {
                loader.SetActive(true);
                loader.transform.position = new Vector3(_targetTransform.position.x, _targetTransform.transform.position.y + offsetY, _targetTransform.position.z);
                loader.transform.rotation = _targetTransform.rotation;
            }

            nowControlType = NowControlCarType.loader;
            car = loader;

            if(garbageTruck !=null)
            {
                garbageTruck.SetActive(false);
            }
        }

        // Everything bound to the controlled vehicle is rebound here: controller, camera view,
        // garbage animation and the UI timer image.
        userCar = car.GetComponent<RCCCarControllerV2>();
        followCamera.ChangeCameraByName(cameraList[cameraIndex]);

        followCamera.UpdateCamera(true);
        garbageAnimationControl = car.GetComponent<GarbageAnimationControl>();
        uiCtrl.timeImageCar = userCar.GetComponent<CarMachineCtrl>().imageStart;
    }
    /// <summary>
    /// Needs both vehicles to have been loaded once, since it reads the other vehicle's own
    /// transform. It reappears where it was last left, with no height offset.
    /// </summary>
    public void ChangeVihicle()
    {
        if (nowControlType == NowControlCarType.garbagetruck)
        {
            LoadVehicleInLevel(CarType.Loader, loader.transform, 0.0f);
        }
        else
        {
            LoadVehicleInLevel(CarType.GarbageTruck, garbageTruck.transform, 0.0f);
        }

    }
    [ContextMenu("gespecial")]
    public void GetSpecialAction()
    {
        Debug.LogError("special skip action"+((specialSkipAction == null)? "empty":"not empty"));
    }

    public EnviormentControl enviormentControl;
    public AudioListener cameraListener;
    #region MiniMap and 3dMap Exchange

    /// <summary>
    /// Star thresholds copied from the level data by DetactTime.
    /// </summary>
    float s1Time;
    float s2Time;
    float s3Time;

    public bool isAnimation;

    public TrafficNavigation trafficNavitation;

    public MiniMap minimap;

    /// <summary>
    /// Exactly one map is meant to be active. Switching clears the target map's points and destroys
    /// their UI markers, resets MiniMap.single, activates the target, then posts AddToAnotherMap.
    /// If the target map is already active it returns early and does not re-add navigation.
    /// </summary>
    public void ToogleUIMiniMap(bool uiMapShow)
    {

        if (uiMapShow)
        {
            if (minimap.gameObject.activeSelf == true)
            {
                return;
            }
            userCar.gameObject.GetComponent<CarMachineCtrl>().mini3Dmap.gameObject.SetActive(false);
            var map = minimap;

            for (int i = 0; i < map.points.Count; i++)
            {
                if (map.points[i].inMiniMapUI != null)
                {
                    GameObject.Destroy(map.points[i].inMiniMapUI);
                }
            }
            map.points.Clear();

            if (MiniMap.single != null)
            {

                MiniMap.single = null;
            }
            minimap.gameObject.SetActive(true);

            NotificationCenter.DefaultCenter.PostNotification(this, "AddToAnotherMap");
        }
        else
        {

            if (userCar.gameObject.GetComponent<CarMachineCtrl>().mini3Dmap.gameObject.activeSelf == true)
            {
                return;
            }
            minimap.gameObject.SetActive(false);
            var map = userCar.gameObject.GetComponent<CarMachineCtrl>().mini3Dmap;
            for (int i = 0; i < map.points.Count; i++)
            {
                if (map.points[i].inMiniMapUI != null)
                {
                    GameObject.Destroy(map.points[i].inMiniMapUI);
                }
            }
            map.points.Clear();

            if (MiniMap.single != null)
            {

                MiniMap.single = null;
            }
            userCar.gameObject.GetComponent<CarMachineCtrl>().mini3Dmap.gameObject.SetActive(true);
            

            NotificationCenter.DefaultCenter.PostNotification(this, "AddToAnotherMap");
        }

        // Re-creates the current route on the newly active map when both a remembered target and a
        // mission arrow target exist.
        if (nowtarget != null && missionArrow.missionTarget != null)
        {
            Addnavigation(nowtarget);
        }
    }


	public GameObject nowtarget;
    public void Addnavigation(GameObject target)
    {
        // The navigation component is fetched lazily from the current scene on first use. The
        // previous route is hidden, and the path is drawn on whichever map is active now.
        if (trafficNavitation == null)
        {
            trafficNavitation = MultiSceneManage.GetSingle().nowScene.trafficNavitaion;
        }
        ClearExtraPoint();
        nowtarget = target;
        if (minimap.gameObject.activeSelf == true)
        {
            trafficNavitation.mapNavigationPathConfigure.map = minimap;
            trafficNavitation.AddNavigation(userCar.gameObject.transform, target.transform, NavigationOption.Map);

        }
        else
        {
            trafficNavitation.mapNavigationPathConfigure.map = userCar.gameObject.GetComponent<CarMachineCtrl>().mini3Dmap;
            trafficNavitation.AddNavigation(userCar.gameObject.transform, target.transform, NavigationOption.Map);

        }

    }

    public void ClearExtraPoint()
    {

        // Hides the straight and dot items of the first navigation entry, then empties the whole
        // list so AddNavigation starts fresh.
        if (trafficNavitation.targetNavigationList.Count == 0)
        {
            return;
        }
        for (int i = 0; i < trafficNavitation.targetNavigationList[0].mapNavigation.straightItems.Count; i++)
        {
            if (trafficNavitation.targetNavigationList[0].mapNavigation.straightItems[i].gameObject != null)
            {
                trafficNavitation.targetNavigationList[0].mapNavigation.straightItems[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < trafficNavitation.targetNavigationList[0].mapNavigation.dotItems.Count; i++)
        {
            if (trafficNavitation.targetNavigationList[0].mapNavigation.dotItems[i].gameObject != null)
            {
                trafficNavitation.targetNavigationList[0].mapNavigation.dotItems[i].gameObject.SetActive(false);
            }
        }

        trafficNavitation.targetNavigationList.Clear();

    }

    [ContextMenu("getnearstpoint")]
    public void GetNearstPoint()
    {
        Vector3 nearest = Vector3.zero;
        float tf = 0f;
        // Finds the closest point on the traffic splines and its spline position tf, which gives
        // the road tangent for facing.
        CurvySplineSegment nearstPoint = TrafficNavigation.GetNearstPointTraffic(userCar.transform.position, out nearest, out tf);

        CurvySpline nearstCurve = nearstPoint.Spline;

        Quaternion _rot = Quaternion.LookRotation(nearstCurve.GetTangent(tf));

        
        userCar.GetComponent<Rigidbody>().velocity = Vector3.zero;
        // The body is made kinematic with velocity zeroed so the teleport is not fought by
        // physics. Physics is restored at the end.
        userCar.gameObject.GetComponent<Rigidbody>().isKinematic = true;
       

        if (userCar.GetComponent<GarbageAnimationControl>().copyGarbage!=null)
        {

            // A carried garbage copy is parented to the car only for the move, so it travels with
            // it, then detached again.
            userCar.GetComponent<GarbageAnimationControl>().copyGarbage.transform.SetParent(userCar.transform);
        }
      
       	// Placed 0.5 units above the road point, facing along the spline tangent.
       	userCar.transform.position = new Vector3(nearest.x, nearest.y + 0.5f, nearest.z);
        userCar.transform.rotation = _rot;

        if (userCar.GetComponent<GarbageAnimationControl>().copyGarbage != null)
        {

            userCar.GetComponent<GarbageAnimationControl>().copyGarbage.transform.SetParent(null);
        }

        userCar.GetComponent<Rigidbody>().velocity = Vector3.zero;
        userCar.gameObject.GetComponent<Rigidbody>().isKinematic = false;
    }

    #endregion
}
