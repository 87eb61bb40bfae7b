/*
 * Drives a panel for choosing among three modes. Start picks an initial mode from the unlock flags
 * on ModeInfo's singleton. Each selection path shows only that mode's button, then either an
 * unlock prompt or a play button. For a locked mode, ShowModeInfo stores an unlockAction closure;
 * UnlockedAction runs it after a successful purchase, which sets the unlock flag and redraws the
 * panel. PlayButtonClicked checks fuel for Career and Free Run, then calls the mode's launch
 * method, which sets ModeInfo's current mode and either opens level selection or loads the in-game
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using eeGames.Widget;

public class ModeSelect : SDKComponent
{
    /// <summary>
    /// PlayerPrefs key under which the selection methods store 0 for Career, 1 for Free Run and 2
    /// for Level.
    /// </summary>
    private const string lastChooseModeTye = "LastChooseModeType";

    public enum ModeType {
        Level,
        FreeRun,
        Career
    }

    public bool isHide = true;
    public string freeUnlockKey;
    public string careerUnlockKey;
    public UnityEngine.Events.UnityAction unlockAction;
    public GameObject levelButton;
    public GameObject freeRunButton;
    public GameObject careerButton;
    public Text describleText;
    /// <summary>
    /// Filled in SetStartType in the order level, free run, career; FreshModeButtonState hides only
    /// what is in this list, so Start must run before any selection method.
    /// </summary>
    List<GameObject> allModeButtons = new List<GameObject>();
    private bool useFirstSelectUnlocked;
    /// <summary>
    /// Read by ShowModeInfo, PlayButtonClicked and the purchase methods; SetStartType overwrites
    /// this default when Start runs.
    /// </summary>
    public ModeType selectedType = ModeType.Career;
    public string careerKey = "modeUnlock1";
    public string freeKey = "modeUnlock2";
    public string levelKey = "levelUnlock3";
	// Use this for initialization
	void Start ()
    {
        SetStartType();
	}

    #region 模式按钮

    /// <summary>
    /// Pops the current widget, marks Level as ModeInfo's current mode and opens level selection
    /// instead of loading a scene.
    /// </summary>
    public void OnLevelMode()
    {
        WidgetManager.Instance.Pop(true);
        ModeInfo.GetSington().NowModeInfo = ModeInfo.ModeType.Level;
        LevelAndScenePanelControl.instance.isShow = true;
        UITween.ShowTween("LevelSelect",true);
    }

    /// <summary>
    /// Starts Free Run at level 1 by loading the "ingame" scene through the "Loading" scene.
    /// </summary>
    public void OnFreeMode()
    {
        ModeInfo.GetSington().NowModeInfo = ModeInfo.ModeType.Free;
        Main.Sington().GetUserData().nowlevel = 1;
        Loading.LoadScene("ingame", "Loading");
    }

    public void OnCareerMode()
    {
        WidgetManager.Instance.Pop(true);
        ModeInfo.GetSington().NowModeInfo = ModeInfo.ModeType.Career;
        Main.Sington().GetUserData().nowlevel = 1;
        Loading.LoadScene("ingame", "Loading");
    }
    #endregion

    /// <summary>
    /// Picks the first locked mode in the order Career, Free Run, and falls back to Level once both
    /// are unlocked. Example: career unlocked and free run locked gives FreeRun, so only the free
    /// run button is shown, with its unlock prompt.
    /// </summary>
    void SetStartType()
    {
        allModeButtons.Add(levelButton);
        allModeButtons.Add(freeRunButton);
        allModeButtons.Add(careerButton);

        // The first-time check matters only when useFirstSelectUnlocked is true, and it leads to
        // Career, the same result as a locked career mode.
        if(PlayerPrefs.GetInt("FristTime", 0) == 0 && useFirstSelectUnlocked)
        {
            selectedType = ModeType.Career;
        }
        else if (!ModeInfo.GetSington().CareerModeIsUnlock)
        {
            selectedType = ModeType.Career;
        }
        else if (!ModeInfo.GetSington().FreeModeIsUnlock)
        {
            selectedType = ModeType.FreeRun;
        }
        else
        {
            selectedType = ModeType.Level;
        }

        if(selectedType == ModeType.Level)
        {
            FreshModeButtonState(levelButton);
        }
        else if (selectedType == ModeType.Career)
        {
            FreshModeButtonState(careerButton);
        }
        else
        {
            FreshModeButtonState(freeRunButton);
        }
    }

    /// <summary>
    /// Hides every mode button, shows only the chosen one, then refreshes the text and panels for
    /// selectedType, so callers set selectedType first.
    /// </summary>
    void FreshModeButtonState(GameObject selectButton)
    {
        for (int i = 0; i < allModeButtons.Count;i++ )
        {
            allModeButtons[i].SetActive(false);
        }
        selectButton.SetActive(true);
        ShowModeInfo();
    }
    /// <summary>
    /// Hides both the unlock panel and the play button tweens first, so exactly one of them is
    /// shown after the branch below.
    /// </summary>
    public void ShowModeInfo()
    {
        UITween.SetTweenHide("UnlockPanel");
        UITween.SetTweenHide("ShowPlayButton");
        
        if (selectedType == ModeType.Career)
        {
            if (!ModeInfo.GetSington().CareerModeIsUnlock)
            {
                describleText.text = "Unlock Career Mode Now?";
                UITween.ShowTween("UnlockPanel");
                unlockAction = null;
                // The closure is replaced, so only the latest locked mode can be unlocked. Running
                // it sets the flag and re-enters ShowModeInfo, which then takes the unlocked
                // branch and shows the play button.
                unlockAction = ()=>
                {
                    ModeInfo.GetSington().CareerModeIsUnlock = true;
                    ShowModeInfo();
                };
            }
            else
            {
                describleText.text = "Career Mode Unlocked";
                UITween.ShowTween("ShowPlayButton");
            }
            
        }
        else if (selectedType == ModeType.FreeRun)
        {
            if (!ModeInfo.GetSington().FreeModeIsUnlock)
            {
                describleText.text = "Unlock Free Run Mode Now?";
                UITween.ShowTween("UnlockPanel");
                unlockAction = null;
                unlockAction = () =>
                {
                    ModeInfo.GetSington().FreeModeIsUnlock = true;
                    ShowModeInfo();
                };
            }
            else
            {
                describleText.text = "Free Run Mode Unlocked";
                UITween.ShowTween("ShowPlayButton");
            }
        }
        else
        {
            if (!ModeInfo.GetSington().LevelModeIsUnlock)
            {
                describleText.text = "Unlock Mission Mode Now?";
                UITween.ShowTween("UnlockPanel");
                unlockAction = null;
                unlockAction = () =>
                {
                    ModeInfo.GetSington().LevelModeIsUnlock = true;
                    ShowModeInfo();
                };
            }
            else
            {
                describleText.text = "Mission Mode Unlocked";
                UITween.ShowTween("ShowPlayButton");
            }
        }
    }

    #region UI按钮

    /// <summary>
    /// Each selection method sets selectedType before redrawing, stores the mode number in
    /// PlayerPrefs and logs the click.
    /// </summary>
    public void CareerSelected()
    {
        selectedType = ModeType.Career;
        PlayerPrefs.SetInt(lastChooseModeTye, 0);
        FreshModeButtonState(careerButton);
        AnalyticsEvent.LogItemClickEvent("Career mode button");
    }

    public void FreeRunSelected()
    {
        selectedType = ModeType.FreeRun;
        PlayerPrefs.SetInt(lastChooseModeTye, 1);
        FreshModeButtonState(freeRunButton);
        AnalyticsEvent.LogItemClickEvent("FreeRun mode button");
    }

    public void LevelSelected()
    {
        selectedType = ModeType.Level;
        PlayerPrefs.SetInt(lastChooseModeTye, 2);
        FreshModeButtonState(levelButton);
        AnalyticsEvent.LogItemClickEvent("Level mode button");
    }



    public void ToggleShowpanel(bool flag = true)
    {
        if (flag)
        {
            AnalyticsEvent.LogItemShowEvent("Unlock Mode panel");
            UITween.ShowTween("ModelPanel");
        }
        else
        {
            AnalyticsEvent.LogEvent("Hide Unlock Mode panel");
            UITween.HideTween("ModelPanel");
        }
    }

    public void PlayButtonClicked()
    {
        // Level mode skips the fuel check. For the other modes a fuel shortage shows a dialog
        // whose callback name matches OpenOilCanvas below, and nothing launches.
        if(!OilAdder.GetSington().OilIsEnough() && selectedType != ModeType.Level)
        {
            InfoWindowsCtrl.AddInfo(gameObject, "This Truck Is Short Of Gas!", "OpenOilCanvas", false, string.Empty, "DialogNoOil");
            return;
        }
        if(selectedType == ModeType.Level)
        {
            OnLevelMode();
        }
        else if (selectedType == ModeType.Career)
        {
            OnCareerMode();
        }
        else
        {
            OnFreeMode();
        }
    }

    public void OpenOilCanvas()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "OnBuyOil");
    }

    #endregion

    #region 支付

    /// <summary>
    /// Bills careerKey when Career is selected and freeKey for any other selection, and labels the
    /// analytics event to match.
    /// </summary>
    public void UnlockMoneyByMoney()
    {
        SDKManager.Instance().BillItem(this, selectedType == ModeType.Career ? careerKey : freeKey);
        AnalyticsEvent.LogUnlockGameModeClick(selectedType == ModeType.Career ? "Career" : "Free Run", "ByDollar");
    }

    /// <summary>
    /// Runs the closure left by the latest ShowModeInfo call, then logs the unlock with the same
    /// Career or Free Run label.
    /// </summary>
    public override void BuySucceeded()
    {
        UnlockedAction();
        AnalyticsEvent.LogUnlockItemSuccessEvent(selectedType == ModeType.Career ? "Career Mode" : "Free Run Mode", "ByDollar");
    }

    /// <summary>
    /// A null unlockAction is skipped, so a purchase reported before any locked mode was shown
    /// changes nothing.
    /// </summary>
    public void UnlockedAction()
    {
        if (unlockAction != null)
        {
            unlockAction();
        }
    }

    
    #endregion

    /// <summary>
    /// Hides the "HideGarage" tween target before popping this widget.
    /// </summary>
    public void OnClose()
    {
        UITween.SetTweenHide("HideGarage");
        
        WidgetManager.Instance.Pop(true);
    }
}
