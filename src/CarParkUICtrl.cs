/*
 * Drives the in-game HUD and the end-of-level panels. Start fades out a black mask and sets the
 * intro text, and a coroutine polls gameRule every 0.3 seconds to update the clock and the time
 * bar. Other code calls the Open, Set and Toggle methods to show the pause, fail, win and result
 * panels through named UITween tweens. The pause and skip paths tag delayed DOTween calls with ids
 * ("ClosePause", "SkipButton") so that a later call can cancel a pending change. Control input is
 * switched through DpadInputHelper.ToggleControlInput, paired between OpenPause and ClosePause and
 * in ToggleControlButton.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using eeGames.Widget;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CarParkUICtrl : MonoBehaviour {
    public MiniMap gameMap;
    public CarParkGameRule gameRule;

    /// <summary>
    /// PlayerPrefs key holding how many times the career-map guide tip has been shown; Start shows
    /// the tip only while this count is below 3.
    /// </summary>
    private string careerMapHasOpenkey = "CareerMapHasOpen";

    public  FillImage timeImageGame;
    public  FillImage timeImageCar;

    public FillImage speedImageGame;

    public  Text tiemStart;
    public  Text gameTimeText;
    public  Text carSpeedText;

    public Text infoText;
    public Text[] deathInfoTexts;

    public GameObject pause;
    public GameObject win;
    public GameObject winOneRewardPanel;
    public GameObject winDoubleRewardPanel;
    public GameObject watchAdInOneReward;

    public GameObject fail;

    public GameObject result;

    public Text starBonue;

    public Text timeBonus;

    public Text totalBonus;

    public Text starInfo;

    public Text starInfoPrice;

    public Text timeInfo;

    public Text timeInfoPrice;

    public Text starBonueD1;

    public Text timeBonusD1;

    public Text totalBonusD1;

    public Text starInfoD1;

    public Text starInfoPriceD1;

    public Text timeInfoD1;

    public Text timeInfoPriceD1;

    public Text starBonueD2;

    public Text timeBonusD2;

    public Text totalBonusD2;

    public Text starInfoD2;

    public Text starInfoPriceD2;

    public Text timeInfoD2;

    public Text timeInfoPriceD2;

    public GameObject blackmask;

    public Text startInfoText;

    public float fadeTime = 1f;

    public Button arcShapeActionButton;
    public Button clearTrashButton;

    public Button collectTrashButton;

    public Button skipButton;

    public Button zhuangButton;

    public Button xieButton;

    public Text resultText;

    public Text guideNumTex;

    public Text guidePrice;

    public Text freeTotalBonus;

    public Text careerCanPrice;
    public Text careerCanNum;
    public Text careerCanReward;

    public Text careerFillNum;
    public Text careerFillPrice;
    public Text careerFillReward;
    public Text careerTotalReward;

    public GameObject[] withoutAnimationUI;
    public GameObject[] withoutAnimationCareerUI;
    public Image careerMap;
    public GameObject[] maxNum;
    public GameObject[] fillNum;

    public Text clearLevelText;
    public Image clearProgress;

    public GameObject tankGroupRoot;

    public GameObject garageButton;
    public GameObject nextLevelButton;
    public GameObject restartButton;

    /// <summary>
    /// Whole minutes of gameRule.time, recomputed by FreashTime; miao below holds the remaining
    /// whole seconds.
    /// </summary>
    private int fen;

    private int miao;

    private void Start() {
        // The intro text stays visible during the 3-second fade and is hidden only when it
        // completes. In career mode the guide tip is shown at that point and the stored count is
        // incremented, so the tip appears in at most three sessions (counts 0, 1 and 2).
        ShowBlackMask(disapeearTime: 3f, backation: () => {
            startInfoText.gameObject.SetActive(false);
            if (ModeInfo.GetSington().IsInCareerMode && PlayerPrefs.GetInt(careerMapHasOpenkey, 0) < 3) {
                var tipShow = ((GameObject)Instantiate(Resources.Load("GuideTip"))).GetComponent<TipShow>();
                tipShow.SetPosition(careerMap.transform.position, false);
                // The tip's own destroy listeners are removed, and its click action re-activates
                // the rule's uiManager instead.
                tipShow.destroyButton.onClick.RemoveAllListeners();
                tipShow.clickAction = () => {
                    CarParkGameRule.single.uiManager.gameObject.SetActive(true);
                };
                int nowTimes = PlayerPrefs.GetInt(careerMapHasOpenkey, 0) + 1;
                PlayerPrefs.SetInt(careerMapHasOpenkey, nowTimes);
            }
        });
        if (ModeInfo.GetSington().IsInLevelMode) {
            startInfoText.text = "Level " + Main.Sington().GetUserData().nowlevel;
        } else if (ModeInfo.GetSington().IsInFreeMode) {
            startInfoText.text = "In Free Run Mode you can drive wherever the roads take you. Please do remember to watch the gas mileage.";
        } else {
            startInfoText.text = string.Empty;
        }
        // All four action buttons start hidden; ToggleSkipButton(false) here also sets the rule's
        // isAnimation to false.
        ToggleClearTrashToggle(false);
        ToggleCollectTrashToggle(false);
        ToggleArcShapeButton(false);
        ToggleSkipButton(false);

        NotificationCenter.DefaultCenter.AddObserver(this, "FreshCtrlType");

        // The clock loop runs for the object's lifetime, because this class never stops it.
        StartCoroutine(FreashTime());
    }
    public void OnPauseButtonClick() {
        gameRule.ShowPause();
    }
    public void CameraNextChange() {
        gameRule.CameraNextChange();
    }

    /// <summary>
    /// Kills any pending "ClosePause" delayed call, so reopening within a second of closing is not
    /// undone by the earlier close. The skip-level ad button is tweened in or hidden depending on
    /// NextLevelIsUnlock.CheckShow, and control input stays off until ClosePause.
    /// </summary>
    public void OpenPause() {
        pause.SetActive(value: true);
        if (NextLevelIsUnlock.CheckShow(null)) {
            UITween.SetTweenTarget("WatchAdSkipLevelButton");
        }
        else {
            UITween.SetTweenHide("WatchAdSkipLevelButton");
        }
        UITween.ShowTween("Pause");
        DOTween.Kill("ClosePause");
        CnControls.DpadInputHelper.ToggleControlInput(false, true);
    }

    /// <summary>
    /// Input comes back at once, but the panel stays active for one second so the "Pause" hide
    /// tween can play before SetActive(false).
    /// </summary>
    public void ClosePause() {
        CnControls.DpadInputHelper.ToggleControlInput(true, true);
        UITween.HideTween("Pause");
        DOVirtual.DelayedCall(1f, delegate {
            pause.SetActive(value: false);
        }).SetId("ClosePause");
    }

    /// <summary>
    /// Hides the black mask first so it cannot cover the panel; the ad-button rule is the same as
    /// in OpenPause.
    /// </summary>
    public void OpenFail() {
        blackmask.SetActive(value: false);
        fail.SetActive(value: true);
        if (NextLevelIsUnlock.CheckShow(null)) {
            UITween.SetTweenTarget("WatchAdSkipLevelButton");
        } else {
            UITween.SetTweenHide("WatchAdSkipLevelButton");
        }
        UITween.ShowTween("Fail");
    }

    public void OpenWin() {
        blackmask.SetActive(value: false);
        win.SetActive(value: true);
        UITween.ShowTween("win");
    }

    /// <summary>
    /// Pause is deactivated directly, without its hide tween. The panel shows the count, the
    /// "X"-prefixed price and their product: num 12 and price 50 give "12", "X50" and "600".
    /// </summary>
    public void OpenResult(int num, int price) {
        blackmask.SetActive(value: false);
        pause.SetActive(value: false); 
        result.SetActive(value: true);
        UITween.ShowTween("Result");
        UITween.ShowTween("resultOver");
        UITween.ShowTween("ResultOverButton");
        guideNumTex.text = string.Empty+num;
        guidePrice.text = "X" + price;
        freeTotalBonus.text = string.Empty+num* price;
      
    }
    /// <summary>
    /// Each row shows count times price and the total is their sum: 4 cans at 25 and 3 fills at 40
    /// give 100, 120 and 220.
    /// </summary>
    public void OpenCareerResult(int cannum, int canprice, int fillnum, int fillprice)
    {
        blackmask.SetActive(value: false);
        pause.SetActive(value: false); 
        result.SetActive(value: true);
        UITween.ShowTween("Result");
        UITween.ShowTween("resultOver");
        UITween.ShowTween("ResultOverButton");
        careerCanNum.text = string.Empty + cannum;
        careerCanPrice.text = "X" + canprice;
        careerCanReward.text = string.Empty+cannum*canprice;

        careerFillNum.text = string.Empty+fillnum;
        careerFillPrice.text = "X" + fillprice;
        careerFillReward.text = string.Empty + fillnum* fillprice;

        careerTotalReward.text = string.Empty+ (cannum* canprice+ fillnum * fillprice);
    }

    /// <summary>
    /// Only the total is computed: star and time bonuses are added, so 300 and 120 give 420. The
    /// info counts and prices are shown with an "x" prefix and are not multiplied.
    /// </summary>
    public void SetWinInfo(int starB, int timeB, int starsinfoB, int starsinfoBPrice, int timeinfoB, int timeInfoBPrice) {
        starBonue.text = string.Empty+ starB;
        timeBonus.text = string.Empty+timeB;
        totalBonus.text = string.Empty+(starB+timeB);
        starInfo.text = "x" + starsinfoB;
        timeInfo.text = "x" + timeinfoB;
        starInfoPrice.text = "x" + starsinfoBPrice;
        timeInfoPrice.text = "x" + timeInfoBPrice;
    }

    /// <summary>
    /// Fills two copies of the win breakdown. D1 gets the figures as passed. D2 gets the star bonus
    /// and the star price multiplied by 15, while the time figures stay unchanged.
    /// </summary>
    public void SetDuBiInfo(int starB, int timeB, int starsinfoB, int starsinfoBPrice, int timeinfoB, int timeInfoBPrice) {
        starBonueD1.text = string.Empty+starB;
        timeBonusD1.text = string.Empty+timeB;
        totalBonusD1.text = string.Empty+(starB + timeB);
        starInfoD1.text = "x" + starsinfoB;
        timeInfoD1.text = "x" + timeinfoB;
        starInfoPriceD1.text = "x" + starsinfoBPrice;
        timeInfoPriceD1.text = "x" + timeInfoBPrice;

        starBonueD2.text = string.Empty + starB * 15;
        timeBonusD2.text = string.Empty + timeB;
        // The total is the sum of the rows shown, e.g. 300 × 15 + 120 = 4620.
        totalBonusD2.text = string.Empty + (starB * 15 + timeB);
        starInfoD2.text = "x" + starsinfoB;
        timeInfoD2.text = "x" + timeinfoB;
        starInfoPriceD2.text = "x" + starsinfoBPrice*15;
        timeInfoPriceD2.text = "x" + timeInfoBPrice;
    }

    /// <summary>
    /// Counts resultText up from 0 to money over one second.
    /// </summary>
    public void SetResultInfo(int money) {
        StartCoroutine(DoAnim(resultText, 0, money, 1f));
    }
    /// <summary>
    /// The count is linear: timer/time is the fraction done, so 0 to 500 over 1 second shows 250 at
    /// 0.5 s. When TimeManager.scale is 0 the timer advances on unscaled time, so the count still
    /// runs. The loop can pass time by one frame, so the last line writes the exact target.
    /// </summary>
    public IEnumerator DoAnim(Text numberText, int from, int to, float time = 2)
    {
        float timer = 0;
        while (timer <= time)
        {
            if(TimeManager.scale == 0f)
            {
                timer += Time.unscaledDeltaTime;
            }
            else
            {
                timer += Time.deltaTime;
            }         
            numberText.text = ((int)(from + (timer / time) * (to - from))).ToString();
            yield return null;
        }
        numberText.text = to.ToString();
    }

    private void Update() {
        FreashSpeed();
    }

    /// <summary>
    /// Writes the same message to infoText and to every deathInfoTexts entry before playing
    /// "ShowInfo".
    /// </summary>
    public void ShowInfo(string info) {
        infoText.text = info;
        foreach (var text in deathInfoTexts) {
            text.text = info;
        }
        UITween.ShowTween("ShowInfo");
    }

    private void FreashSpeed() {
    }

    /// <summary>
    /// Every 0.3 seconds it formats gameRule.time as mm:ss and sets the fill ratio time/totalTime:
    /// 75 of 120 seconds shows "01:15" and 0.625. The car bar is updated when the game bar is
    /// scaled to zero or the car bar is active; otherwise the game bar is updated.
    /// </summary>
    IEnumerator FreashTime() {
        while (true) {
            yield return new WaitForSeconds(0.3f);
            fen = (int)(gameRule.time / 60);
            miao = (int)(gameRule.time - fen * 60);
            gameTimeText.text = fen.ToString("00") + ":" + miao.ToString("00");
            if (timeImageCar != null) {
                if (timeImageGame.gameObject.transform.localScale == Vector3.zero || timeImageCar.gameObject.activeInHierarchy) {
                    timeImageCar.ChangeValue(gameRule.time / gameRule.totalTime);
                }
                else {
                    timeImageGame.ChangeValue(gameRule.time / gameRule.totalTime);
                }
            }
        }
    }

    public bool ToggleArcShapeButton(bool showFlag) {
        return ToggleActionButtonWithResult(arcShapeActionButton, showFlag);
    }

    public bool ToggleClearTrashToggle(bool showFlag) {
        return ToggleActionButtonWithResult(clearTrashButton, showFlag);
    }

    public bool ToggleCollectTrashToggle(bool showFlag) {
        return ToggleActionButtonWithResult(collectTrashButton, showFlag);
    }

    /// <summary>
    /// Does nothing and returns false when the button is unassigned, so callers can tell whether
    /// the toggle took effect.
    /// </summary>
    private static bool ToggleActionButtonWithResult(Button actionButton, bool showFlag) {
        if (actionButton == null) {
            return false;
        }
        actionButton.gameObject.SetActive(showFlag);
        return true;
    }

    /// <summary>
    /// Pending delayed toggles are killed first, so the latest call decides the final state.
    /// isAnimation is set before the legality check, so a refused show still marks the rule as
    /// animating while the button stays as it was. A positive delayTime defers SetActive through a
    /// DOTween call with id "SkipButton"; the false argument makes that delay follow the time
    /// scale.
    /// </summary>
    public bool ToggleSkipButton(bool showFlag, float delayTime = 0) {
        if(skipButton == null) {
            return false;
        }
        DG.Tweening.DOTween.Kill("SkipButton");
        CarParkGameRule.single.isAnimation = showFlag;
        //跳过按钮，开启的话，需要看看是否合法，不合法不能开启跳过按钮（比如：排队中），排队动画中开启的话，会导致动画表现异常（摄像头在抖动）
        if (showFlag && !CarParkGameRule.single.IsCanSkip) {
            return false;
        }
        if (delayTime > 0) {
            DOVirtual.DelayedCall(delayTime, delegate ()
            {
                skipButton.gameObject.SetActive(showFlag);
            }, false).SetId("SkipButton");
        } else {
            skipButton.gameObject.SetActive(showFlag);
        }
        return true;
    }

    /// <summary>
    /// The career-only objects are toggled only in career mode; in other modes they keep their
    /// current state.
    /// </summary>
    public void ToggleWithoutAnimationUI(bool flag) {
        for (int i = 0; i < withoutAnimationUI.Length; i++) {
            withoutAnimationUI[i].SetActive(flag);
        }
        if (ModeInfo.GetSington().IsInCareerMode) {
            for (int i = 0; i < withoutAnimationCareerUI.Length; i++) {
                withoutAnimationCareerUI[i].SetActive(flag);
            }
        }
    }

    /// <summary>
    /// Shows or hides the "CarUIControl" tween and enables or disables control input to match.
    /// </summary>
    public void ToggleControlButton(bool flag) {
        if (flag) {
            UITween.SetTweenTarget("CarUIControl");
        }else
            UITween.SetTweenHide("CarUIControl");
        CnControls.DpadInputHelper.ToggleControlInput(flag,true);
    }

    /// <summary>
    /// Uses the same split as FreashTime: 125.7 gives fen 2 and miao 5, shown as "02:05". Values of
    /// 6000 or more give three-digit minutes.
    /// </summary>
    public String GetTimeString(float mtime) {
        int fen = (int)(mtime / 60);
        int miao = (int)(mtime - fen * 60);
        return fen.ToString("00") + ":" + miao.ToString("00");
    }

    public Text rewardText;
    public Text guideText;
    public GetRewardAnim rewardAnim;
    /// <summary>
    /// The money is added only after rewardAnim.animTime, so the balance changes when the animation
    /// ends. guideText is optional and is skipped when unassigned.
    /// </summary>
    public void ShowCashReward(int reward, int guideNum) {
        rewardText.text = "+" + reward.ToString();
        if (guideText != null) {
            guideText.text = string.Empty + guideNum;
        }
        rewardAnim.PlayAnim();
        DOVirtual.DelayedCall(rewardAnim.animTime, () => {
            Main.Sington().GetUserData().money += reward;
        });
    }

    [ContextMenu("showblack")]
    public void TestShowBlack() {
        ShowBlackMask(fadeTime);
    }

    /// <summary>
    /// Resets alpha to 1 and kills the CanvasGroup's tweens before fading to 0 with InExpo easing.
    /// A new call therefore restarts the fade, and a killed earlier fade never runs its completion
    /// or its callback. On completion the mask is deactivated and backation, if given, runs.
    /// </summary>
    public void ShowBlackMask(float disapeearTime = 1f, Action backation = null) {
        blackmask.SetActive(true);
        blackmask.GetComponent<CanvasGroup>().alpha = 1;
        blackmask.GetComponent<CanvasGroup>().DOKill();
        blackmask.GetComponent<CanvasGroup>().DOFade(0, disapeearTime).OnComplete(() =>
        {
            blackmask.SetActive(false);
            if (backation != null) {
                backation();
            }
        }).SetEase(Ease.InExpo);
    }
    public GameObject buildingAnimation;

    /// <summary>
    /// After showtime seconds the whole MasterAudio mixer is stopped, not only the "building"
    /// sound, and then backAction runs. With a null backAction nothing is scheduled.
    /// </summary>
    public void PlayBuildingAnimation(float showtime, UnityAction backAction) {
        buildingAnimation.SetActive(true);
        MasterAudio.PlaySound("building");
        UITween.SetTweenShow("ShowProcessAnimation");
        UITween.ShowTween("ShowProcessAnimation", true);
        if (backAction != null) {
            DOVirtual.DelayedCall(showtime, () => {
                MasterAudio.StopMixer();
                backAction();
            });
        }
    }
}
