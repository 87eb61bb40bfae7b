/*
 * Drives one collectable bin in career mode. Update watches the attached ParkArea: when its center
 * is first hit, it takes the player's car out of control and slides it into place; once parking
 * succeeds, it starts the collect sequence through CarParkGameRule's garbage animation control.
 * The end callback it installs hands the bin to CareerManager.RemoveCurrentGarageCan, which pays
 * the reward and may hide or re-show bins. ResetGarbage clears the one-shot flags and park state
 * so the bin can be used again. The garbage type round-trips through the extra-data key
 * "garbageCanType".
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using DarkTonic.MasterAudio;

public class CareerGarbageCan : EasyPrefabExData
{
    public string audioString = "truckCollectGarbage";
    public string CollectCameraString = "TruckCollectGarbage";
    public GarbagecanControl targetGarbageCan;
    public ParkArea parkArea;
    public GameObject endPosition1;
    /// <summary>
    /// doonce latches the auto-stop and stopUpdate latches mission completion, so each fires once
    /// per ResetGarbage cycle even though Update polls every frame.
    /// </summary>
    bool doonce = false;
    bool stopUpdate;
    public GarbageCanType garbagetype;
    public CareerManager parentManager;
    public Image imageInMap;

    /// <summary>
    /// When the serialized field is unset, looks up the CareerManager on the direct parent on first
    /// read and caches it in parentManager.
    /// </summary>
    CareerManager ParentManager
    {
        get
        {
            if (this.parentManager == null)
            {
                this.parentManager =this.gameObject.transform.parent.GetComponent<CareerManager>();
            }
            return this.parentManager;
        }
    }
    // Use this for initialization
    void Start()
    {
        // Pushes garbagetype to the bin once; a type set by SetExData after Start is not pushed
        // here.
        this.targetGarbageCan.SetGarbageType(this.garbagetype);
    }

    // Update is called once per frame
    void Update()
    {
        // The success check sits before the doonce early return so completion is still detected
        // after the auto-stop has latched.
        if (parkArea.succeed == true&&!stopUpdate)
        {
            stopUpdate = true;
            parkArea.gameObject.SetActive(false);
            MissionComplete();

        }
        if (doonce == true)
        {
            return;
        }
        // The first frame with hitCount above zero, e.g. going from 0 to 1, starts the auto-stop;
        // later frames return early above.
        if (parkArea.center.hitCount > 0)
        {
            doonce = true;
            AutoStopCar();
        }


    }

    public void AutoStopCar()
    {
        // The car is made kinematic and its velocity zeroed so the two 1.2 s tweens move it
        // without physics interfering; only the target's x and z are used, so the car keeps its
        // height.
        GameObject car = CarParkGameRule.single.userCar.gameObject;

        CarParkGameRule.single.userCar.gameObject.GetComponent<Rigidbody>().isKinematic = true;
        CarParkGameRule.single.userCar.canControl = false;
        car.GetComponent<Rigidbody>().velocity = Vector3.zero;
        car.transform.DOMove(new Vector3(endPosition1.transform.position.x, car.transform.position.y, endPosition1.transform.position.z), 1.2f).OnComplete(delegate ()
        {

        });
        car.transform.DORotate(endPosition1.transform.eulerAngles, 1.2f);
        // Swaps the bin's displayed garbage model to match its type as the car arrives.
        this.ChangeGarage();
    }
    public void ChangeGarage()
    {
        // harmfulPrefab is the fallback, so a type matching none of the four checks shows the
        // harmful model.
        GameObject showPrefab = this.ParentManager.harmfulPrefab;
        if (this.garbagetype == GarbageCanType.Harmful)
        {
            showPrefab = this.ParentManager.harmfulPrefab;
        }
        if (this.garbagetype == GarbageCanType.Kichen)
        {
            showPrefab = this.ParentManager.chikenPrefab;
        }
        if (this.garbagetype == GarbageCanType.Other)
        {
            showPrefab = this.ParentManager.otherPrefab;

        }
        if (this.garbagetype == GarbageCanType.Recycle)
        {
            showPrefab = this.ParentManager.ryclePrefab;
        }

        // The new copy takes the old copy's parent, position and rotation but the prefab's scale;
        // the old copy is destroyed only after its transform has been read, and the reference is
        // replaced so later calls work on the new one.
        GameObject newGarbage = GameObject.Instantiate(showPrefab, showPrefab.transform.position, showPrefab.transform.rotation);
        newGarbage.transform.SetParent(this.targetGarbageCan.copyGarbage.transform.parent);
        newGarbage.transform.position = this.targetGarbageCan.copyGarbage.transform.position;
        newGarbage.transform.rotation = this.targetGarbageCan.copyGarbage.transform.rotation;
        newGarbage.transform.localScale = showPrefab.transform.localScale;
        newGarbage.SetActive(true);
        GameObject.Destroy(this.targetGarbageCan.copyGarbage);
        this.targetGarbageCan.copyGarbage = newGarbage;


    }

    public void MissionComplete()
    {
        // The previous endAnimation and specialSkipAction are cleared before a new endAnimation is
        // set, so callbacks left by an earlier mission do not run for this bin.
        CarParkGameRule.single.garbageAnimationControl.currentTargetTrashcan = targetGarbageCan;
        CarParkGameRule.single.garbageAnimationControl.endAnimation = null;
        CarParkGameRule.single.specialSkipAction = null;

        CarParkGameRule.single.garbageAnimationControl.endAnimation = delegate
        {
            CarParkGameRule.single.userCar.DOKill();
            CarParkGameRule.single.userCar.canControl = true;
            CarParkGameRule.single.userCar.gameObject.GetComponent<Rigidbody>().isKinematic =
            false;
            if (CarParkGameRule.single.missionArrow.missionTarget ==
            this.gameObject)
            {
                CarParkGameRule.single.missionArrow.missionTarget =
                null;
                CarParkGameRule.single.nowtarget = null;
                CarParkGameRule.single.ClearExtraPoint();
            }
            MasterAudio.StopPlaylist();
            CarParkGameRule.single.ChangeToCurrentControlCamera();
            CarParkGameRule.single.uiCtrl.ToggleSkipButton(false, 0f);
            CarParkGameRule.single.uiCtrl.ToggleWithoutAnimationUI(true);
            CarParkGameRule.single.garbageAnimationControl.inskip = false;
            this.ParentManager.RemoveCurrentGarageCan(this);
        };
        CarParkGameRule.single.ChangeToOtherViewCamera(this.CollectCameraString);
        CarParkGameRule.single.uiCtrl.ToggleSkipButton(true, 0f);
        CarParkGameRule.single.uiCtrl.ToggleWithoutAnimationUI(false);
        CarParkGameRule.single.garbageAnimationControl.AddCollectAnimation();
        CarParkGameRule.single.garbageAnimationControl.NextMission();
        // A playlist is started if nothing is playing, and again if the active playlist is not
        // this bin's.
        if (MasterAudio.OnlyPlaylistController.PlaylistState !=
  PlaylistController.PlaylistStates.Playing)
        {
            MasterAudio.StartPlaylist(this.audioString);
        }
        if (MasterAudio.OnlyPlaylistController.PlaylistName != this.audioString)
        {
            MasterAudio.StartPlaylist(this.audioString);
        }

    }

    public void ResetGarbage()
    {
        parkArea.center.hitCount = 0;
        doonce = false;
        stopUpdate = false;
        parkArea.succeed = false;

    }

    public void SetShow()
    {
        parkArea.gameObject.SetActive(true);
        this.targetGarbageCan.Copygarbage(this.garbagetype);
    }

    public void SetHide()
    {
        parkArea.gameObject.SetActive(false);
    }
    /// <summary>
    /// Stores garbagetype under "garbageCanType" alongside the base extra data.
    /// </summary>
    public override void GetExData()
    {
        base.GetExData(); RegisterValue(this.garbagetype, "garbageCanType");
    }
    /// <summary>
    /// Entries named "garbageCanType" are compared with the enum names; an unrecognised value
    /// leaves garbagetype unchanged, and if the key repeats, the last match wins.
    /// </summary>
    public override void SetExData(List<EasyPrefabsStringData> list)
    {
        base.SetExData(list);
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].Name == "garbageCanType")
            {
                if (list[i].value == GarbageCanType.Harmful.ToString())
                {
                    this.garbagetype = GarbageCanType.Harmful;
                }
                if (list[i].value == GarbageCanType.Kichen.ToString())
                {
                    this.garbagetype = GarbageCanType.Kichen;
                }
                if (list[i].value == GarbageCanType.Other.ToString())
                {
                    this.garbagetype = GarbageCanType.Other;
                }
                if (list[i].value == GarbageCanType.Recycle.ToString())
                {
                    this.garbagetype = GarbageCanType.Recycle;
                }


            }
        }

    }


}
