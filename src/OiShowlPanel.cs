/*
 * Shows the fuel gauge and drives fuel drain from player input. Start decides whether the panel is
 * visible and whether Update runs at all. Update then pulls the percent and the refill time from
 * the OilAdder singleton each frame and raises the low-fuel warning. In the "ingame" scene it also
 * sets OilAdder.decreaseOil from the vertical axis. Once permanent fuel is owned, the gauge is
 * pinned at ∞ and the per-frame refresh stops; the "OnBuyOil" notification, posted by OilAdder
 * when the tank runs dry, spawns the OilAddCanvas prefab.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class OiShowlPanel : MonoBehaviour
{
    public Text pesentText;
    public Image pesentImage,fillInImage;
	public FillImage fillImg;
    public Text remainText;
    public Image realMoneyBuy_OilFlag;
	public GameObject button;
	public float warmingFloat;
	public float oilWarningLimitMin = 5f;
	private bool isInUseMode;

	bool isUpdateInfo;

	// Use this for initialization
	void Start ()
    {
		isInUseMode = ModeInfo.GetSington ().IsInFreeMode || ModeInfo.GetSington().IsInCareerMode;
		
		// Outside free and career mode the panel appears only in Garage scenes. Elsewhere it is
		// shrunk to zero and returns before registering, leaving isUpdateInfo false so Update does
		// nothing.
		if (!isInUseMode && !Application.loadedLevelName.Contains ("Garage")) {
			transform.localScale = Vector3.zero;
			return;
		}

        if (OilAddCanvas.isForEverOil())
        {
			button.SetActive (false);
			pesentText.text = "∞";
			if (realMoneyBuy_OilFlag != null)
			{
				realMoneyBuy_OilFlag.enabled = false;
			}
			if (pesentImage != null)
			{
				pesentImage.fillAmount = 1;
			}
			if (fillImg != null)
			{
				fillImg.ChangeValue (1f);
			}
        }

        // OilAdder.DelayPost posts "OnBuyOil" once the tank reaches zero.
        NotificationCenter.DefaultCenter.AddObserver(this, "OnBuyOil");
        if (Application.loadedLevelName == "ingame")
        {
            useOil = true;
        }
		// This is true in free or career mode, or whenever permanent fuel is not owned. In Garage
		// outside those modes with permanent fuel it stays false, so the ∞ set above remains.
		isUpdateInfo = isInUseMode||!OilAddCanvas.isForEverOil ();

     }
    /// <summary>
    /// Returns true only when the timed refill is idle (the "ingame" scene or a full tank) and
    /// gameOil, in raw oil units, is at or below oilWarningLimitMin.
    /// </summary>
    public bool CheckWarningFlag()
    {
        if (OilAdder.GetSington().CanUpdateOil()) { return false; }
        if (Main.Sington().GetUserData().gameOil <= oilWarningLimitMin)
        {
            return true;
        }
        return false;
    }



	public bool useDeviceVibrate = true;
	public float vibrateIntervalTimeLimit = 2f;
	float lastVibrateTime =-1;
	public float soundTimeLImit = 3.3f;
	float lastSoundTime = -1;
	public string warningSoundName;

	public GameObject warningFlag;


    /// <summary>
    /// Update calls this every frame, so sound and vibration are throttled by their own timestamps.
    /// The flag object changes only when its state differs, while the tint is set on every call.
    /// </summary>
    public void ToggleWarning(bool flag)
    {
		
		if (flag && Time.time - lastSoundTime > soundTimeLImit) {
			DarkTonic.MasterAudio.MasterAudio.PlaySound (warningSoundName);
			

			lastSoundTime = Time.time;
		}
		
		
		if (warningFlag != null && warningFlag.activeSelf != flag) {
			warningFlag.SetActive (flag);
				
		}

		if (flag && Time.time - lastVibrateTime > vibrateIntervalTimeLimit) {
			Handheld.Vibrate ();
			lastVibrateTime = Time.time;
		}


		if (fillInImage != null) {
			if (flag) {
				fillInImage.color =  Color.red; 
			} else {
				fillInImage.color = Color.white;
			}
		
		}

    }

    // Update is called once per frame
    void Update ()
    {
		if (!isUpdateInfo)
			return;
        FreshData();
        // FreshData has already run this frame; the permanent-fuel branch overrides it with ∞ and
        // turns off further updates.
        if(OilAddCanvas.isForEverOil())
        {
            isUpdateInfo = false;
            button.SetActive(false);
            pesentText.text = "∞";
            if (pesentImage != null)
            {
                pesentImage.fillAmount = 1;
            }
            if (fillImg != null)
            {
                fillImg.ChangeValue(1f);
            }
            if (realMoneyBuy_OilFlag != null)
            {
                realMoneyBuy_OilFlag.enabled = false;
            }
			if (fillInImage != null)
			{
                fillInImage.color = Color.white;
			}

        }
        
        ToggleWarning(CheckWarningFlag());
         if(useOil)
        {
            FreashReduce();
        }

    }

    bool isGameing;
    bool useOil;
    void FreashReduce()
    {
        float targetSpeed = CnControls.CnInputManager.GetAxis("Vertical");
        // Any positive vertical input drains fuel; zero or reverse input stops the drain.
        if (targetSpeed > 0)
        {
            OilAdder.GetSington().decreaseOil = true;
        }
        else
        {
            OilAdder.GetSington().decreaseOil = false;
        }
    }

    public void FreshData()
    {
        float remainTime = OilAdder.GetSington().remainAddoilTime;
        OilAdder.GetSington().SetTime(remainText, remainTime);
        // The percent is rounded for display, e.g. 62.4 becomes "62%".
        pesentText.text = Mathf.RoundToInt(OilAdder.GetSington().OilPesent()).ToString()+"%";
        if(pesentImage!=null)
        {
            pesentImage.fillAmount = OilAdder.GetSington().OilPesent() / 100.0f;
        }
        if (fillImg != null)
        {
            fillImg.ChangeValue(OilAdder.GetSington().OilPesent() / 100.0f);
        }
        if (realMoneyBuy_OilFlag)
        {
            // The icon shows while the 24-hour purchase flag is 1.
            realMoneyBuy_OilFlag.enabled = PlayerPrefs.GetInt(OilAdder.GetSington().realMoneyBuy_Oil) == 1 ? true : false;
        }
    }
    public void OnBuyOil()
    {
        // Spawns the popup unless an active one is already in the scene. The instance is renamed
        // because Instantiate appends "(Clone)", which would hide it from these Find calls.
        if (GameObject.Find("OilAddCanvas") == null)
        {
            GameObject canvas = Instantiate(Resources.Load("OilAddCanvas")) as GameObject;
            canvas.name = "OilAddCanvas";
        }
        else
        {
            if (GameObject.Find("OilAddCanvas").activeInHierarchy)
                return;
            GameObject canvas = Instantiate(Resources.Load("OilAddCanvas")) as GameObject;
            canvas.name = "OilAddCanvas";
        }
    }
}
