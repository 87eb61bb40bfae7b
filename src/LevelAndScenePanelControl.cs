/*
 * Controls the level select panel and the purchase that unlocks every level. Show and Hide play
 * the assigned UI tweens, or scale the panel when none are assigned. A successful purchase marks
 * every level data record unlocked, rebuilds each level button's number, stars and lock state from
 * the saved data, and hides the unlock-all button once no level remains locked.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using eeGames.Widget;
using GameDataEditor;
using System.Collections.Generic;
using UnityEngine;

public class LevelAndScenePanelControl : SDKComponent
{

    public bool isShow;

    public UITween[] uitween;

	public LevelSelect levelSelect;
    public string unlockAllLevelKey;

    public GameObject allLevelButton;

    // Use this for initialization

    static LevelAndScenePanelControl _instance = null;
    /// <summary>
    /// Assigned in Start, so it is null until the first instance has started and then refers to the
    /// most recently started one.
    /// </summary>
    public static LevelAndScenePanelControl instance
    {
        get
        {
            return _instance;
        }
    }
    void Start () {
        _instance = this;
        isShow = false;
    }
	
	
	[ContextMenu("Show")]
	public void Show () {
        isShow = true;
        // With no tweens assigned the panel relies on scale alone: one to show it and zero to hide
        // it.
        if (uitween.Length > 0)
        {
            for (int i = 0; i < uitween.Length; i++)
            {
                uitween[i].Show();
            }
        }
        else
        {
            transform.localScale = Vector3.one;
        }
    }
    [ContextMenu("Hide")]
    public void Hide()
    {
        isShow = false;
        if (uitween.Length > 0)
        {
            for (int i = 0; i < uitween.Length; i++)
            {
                uitween[i].Hide();
            }
        }
        else
        {
            transform.localScale = Vector3.zero;
        }
    }

    public void UnlockAllLevelClicked()
    {
        // Only starts the purchase and logs the click; the unlock itself is applied in
        // BuySucceeded below.
        SDKManager.Instance().BillItem(this, unlockAllLevelKey);
        AnalyticsEvent.LogUnlockItemClickEvent("All level", "ByDollar");
    }

    public override void BuySucceeded()
    {
        List<GDELevelData> levels = Main.Sington().GetDataList<GDELevelData>();
        for (int i = 0; i < levels.Count; i++)
            levels[i].isunlcok = true;
        List<string> keys = Main.Sington().GetKeysBySchema("Level");
        // Buttons are paired with schema keys by position, so there must be at least as many keys
        // as buttons.
        for (int i = 0; i < levelSelect.levelButtons.Count; i++)
        {
            GDELevelData levelata;
            Main.Sington().GetGameDate().TryGetCustom<string, object, GDELevelData>(keys[i], out levelata);
            // The level number is whatever follows the key's first five characters; if that text
            // is not an integer, int.Parse throws and the remaining buttons are not updated.
            levelSelect.levelButtons[i].GetComponent<LevelIcon>().level = int.Parse(levelata.Key.Remove(0, 5));
            levelSelect.levelButtons[i].GetComponent<LevelIcon>().starCount = levelata.nowStars;
            if (!levelata.isunlcok)
            {
                levelSelect.levelButtons[i].GetComponent<LevelIcon>().SetLock();
            }
            else
            {
                levelSelect.levelButtons[i].GetComponent<LevelIcon>().SetUnLock();
            }
        }
        SetLevelButtonState();

        AnalyticsEvent.LogUnlockItemSuccessEvent("All level","ByDollar");
    }

    public void SetLevelButtonState()
    {
        // Stays false for an empty list, so with no level data the unlock-all button is hidden.
        bool anyLevelLocked = false;
        List<GDELevelData> levels = Main.Sington().GetDataList<GDELevelData>();
        for (int i = 0; i < levels.Count; i++)
        {
            if (levels[i].isunlcok == false)
            {
                anyLevelLocked = true;
                break;
            }
        }
        allLevelButton.SetActive(anyLevelLocked);
    }
}
