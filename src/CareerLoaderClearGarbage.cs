/*
 * Handles a point where the loader empties collected garbage. Update polls its ParkArea: first
 * contact with the center freezes the car, slides it onto endPosition1, switches to the loader
 * camera and installs a skip handler. When parking succeeds, MissionComplete chains the
 * tank-clearing animation, then the landfill animation with dig audio, then the switch back to the
 * garbage truck. The skip handler and the landfill end callback both finish in ChangeToTruck,
 * which pays clearLoaderReward, counts the clear and respawns the truck at its station start
 * point. ResetInfo re-arms the point; SetShow and SetHide only toggle the park area.
 */
using UnityEngine;
using DG.Tweening;
using DarkTonic.MasterAudio;

public class CareerLoaderClearGarbage : MonoBehaviour
{
    /// <summary>
    /// Camera name passed to ChangeToOtherViewCamera while the car is auto-parked.
    /// </summary>
    public string loaderClearCamera = "LoaderClearCamera";
    public ParkArea parkArea;
    public GameObject endPosition1;
    public Transform passTransform;
    public string audioStringLoader;
    public string audioStringDig;
    public CareerManager parentManager;
    /// <summary>
    /// When the field is unset, resolves the CareerManager from the direct parent and caches it in
    /// parentManager.
    /// </summary>
    CareerManager ParentManager
    {
        get
        {
            if (this.parentManager == null)
            {
                this.parentManager = this.gameObject.transform.parent.GetComponent<CareerManager>();
            }
            return this.parentManager;
        }
    }
    /// <summary>
    /// One-shot latches: doonce for the auto-stop, stopUpdate for MissionComplete; only ResetInfo
    /// clears them.
    /// </summary>
    bool doonce = false;
    bool stopUpdate;

    // Update is called once per frame
    void Update()
    {
        // Checked ahead of the doonce return so success still fires after the auto-stop has
        // latched.
        if (parkArea.succeed == true && !stopUpdate)
        {
            stopUpdate = true;
            parkArea.gameObject.SetActive(false);
            MissionComplete();

        }
        if (doonce == true)
        {
            return;
        }
        if (parkArea.center.hitCount > 0)
        {
            doonce = true;
            AutoStopCar();
        }


    }

    public void AutoStopCar()
    {
        GameObject car = CarParkGameRule.single.userCar.gameObject;

        // Control is turned off and velocity zeroed before the car goes kinematic, so the 1.2 s
        // tweens move a car that physics no longer pushes; the current height is kept.
        CarParkGameRule.single.userCar.canControl = false;
        car.GetComponent<Rigidbody>().velocity = Vector3.zero;
        car.GetComponent<Rigidbody>().isKinematic = true;
        // The copy garbage shown here is hidden again by the skip handler, the first end callback
        // and ChangeToTruck.
        CarParkGameRule.single.garbageAnimationControl.ToggleGarbageRigidbodyParent(false);
        CarParkGameRule.single.garbageAnimationControl.ToggleCopyGarbage(true);
        car.transform.DOMove(new Vector3(endPosition1.transform.position.x, car.transform.position.y, endPosition1.transform.position.z), 1.2f);
        car.transform.DORotate(endPosition1.transform.eulerAngles, 1.2f);
        CarParkGameRule.single.ChangeToOtherViewCamera(loaderClearCamera);
        // The skip handler is installed as soon as the car stops, so skipping is available before
        // MissionComplete has run.
        SkipAction();
    }

    public void SkipAction()
    {
        CarParkGameRule.single.specialSkipAction = null;
        // Both end callbacks are cleared before Skip(), dropping the chain MissionComplete stored
        // there. The handler then reactivates the car (the first end callback deactivates it),
        // swaps the special camera back to the main camera when one exists, clears the skip flags,
        // stops the music and ends in ChangeToTruck.
        CarParkGameRule.single.specialSkipAction = delegate
        {
            CarParkGameRule.single.uiCtrl.ToggleSkipButton(false, 0f);
            CarParkGameRule.single.uiCtrl.ToggleWithoutAnimationUI(true);
            CarParkGameRule.single.garbageAnimationControl.endAnimation = null;
            CarParkGameRule.single.enviormentControl.landFillmanageANimation.endAnimation = null;
            CarParkGameRule.single.garbageAnimationControl.Skip();
            CarParkGameRule.single.userCar.DOKill();
            CarParkGameRule.single.userCar.canControl = true;
            CarParkGameRule.single.userCar.gameObject.GetComponent<Rigidbody>().isKinematic =false;
            CarParkGameRule.single.userCar.gameObject.SetActive(true);
            CarParkGameRule.single.garbageAnimationControl.ToggleCopyGarbage(false);
            CarParkGameRule.single.enviormentControl.landFillmanageANimation.speciviewCamera.SetActive(false);
            if(CarParkGameRule.single.enviormentControl.landFillmanageANimation.mainCamera != null)
            {
                CarParkGameRule.single.enviormentControl.landFillmanageANimation.mainCamera.SetActive(true);
            }
            CarParkGameRule.single.garbageAnimationControl.inskip = false;
            if (CarParkGameRule.single.garbageAnimationControl.enterLandFill != null)
            {
                CarParkGameRule.single.garbageAnimationControl.enterLandFill.inskip = false;
            }
            MasterAudio.StopPlaylist();
            ChangeToTruck();
        };

    }
    public void MissionComplete()
    {
        // Bins are shown again and every clear and loader point is hidden before the animations
        // start, so the other points are out of the scene while the sequence plays.
        ParentManager.ToggleShowGarbageCan(true);
        this.ParentManager.ToggleAllLoaderClearPoint(false);
        this.ParentManager.ToggleAllClearPoint(false);
        CarParkGameRule.single.uiCtrl.ToggleSkipButton(true, 0f);
        CarParkGameRule.single.uiCtrl.ToggleWithoutAnimationUI(false);
        // First stage, run when tank clearing ends: returns physics and control to the car but
        // deactivates it, then installs the landfill end callback before PlayAnimation starts the
        // landfill stage.
        CarParkGameRule.single.garbageAnimationControl.endAnimation = delegate
        {
            CarParkGameRule.single.userCar.DOKill();
            CarParkGameRule.single.userCar.canControl = true;
            CarParkGameRule.single.userCar.GetComponent<Rigidbody>().isKinematic =false;
            CarParkGameRule.single.userCar.gameObject.SetActive(false);
            // Second stage, run when the landfill animation ends: restores UI and cameras, clears
            // the skip flags, stops the dig music, switches to the truck and then calls Recovy on
            // the landfill animation.
            CarParkGameRule.single.enviormentControl.landFillmanageANimation.endAnimation = delegate
            {
                CarParkGameRule.single.uiCtrl.ToggleSkipButton(false, 0f);
                CarParkGameRule.single.uiCtrl.ToggleWithoutAnimationUI(true);
                CarParkGameRule.single.garbageAnimationControl.inskip = false;
                if (CarParkGameRule.single.garbageAnimationControl.enterLandFill != null)
                {
                    CarParkGameRule.single.garbageAnimationControl.enterLandFill.inskip = false;
                }
                CarParkGameRule.single.enviormentControl.landFillmanageANimation.speciviewCamera.SetActive(false);
                if (CarParkGameRule.single.enviormentControl.landFillmanageANimation.mainCamera != null)
                {
                    CarParkGameRule.single.enviormentControl.landFillmanageANimation.mainCamera.SetActive(true);
                }
                MasterAudio.StopPlaylist();
                ChangeToTruck();
                CarParkGameRule.single.enviormentControl.landFillmanageANimation.Recovy();
            };
            CarParkGameRule.single.garbageAnimationControl.ToggleCopyGarbage(false);
            CarParkGameRule.single.enviormentControl.landFillmanageANimation.PlayAnimation();
            // Same start-or-switch check as below, here for the dig playlist of the landfill
            // stage.
            if (MasterAudio.OnlyPlaylistController.PlaylistState !=
  PlaylistController.PlaylistStates.Playing)
            {
                MasterAudio.StartPlaylist(this.audioStringDig);
            }
            if (MasterAudio.OnlyPlaylistController.PlaylistName != this.audioStringDig)
            {
                MasterAudio.StartPlaylist(this.audioStringDig);
            }
        };

        // The end callback is assigned before ClearTankGarbageAnimation starts, so it is in place
        // when that animation finishes.
        CarParkGameRule.single.garbageAnimationControl.ClearTankGarbageAnimation();
        CarParkGameRule.single.garbageAnimationControl.NextMission();
        if (MasterAudio.OnlyPlaylistController.PlaylistState !=
  PlaylistController.PlaylistStates.Playing)
        {
            MasterAudio.StartPlaylist(this.audioStringLoader);
        }
        if(MasterAudio.OnlyPlaylistController.PlaylistName != this.audioStringLoader)
        {
            MasterAudio.StartPlaylist(this.audioStringLoader);
        }
    }

    public void ResetInfo()
    {
        parkArea.center.hitCount = 0;
        doonce = false;
        stopUpdate = false;
        parkArea.succeed = false;
    }

    public void SetShow()
    {
        parkArea.gameObject.SetActive(true);
      
    }

    public void SetHide()
    {
        parkArea.gameObject.SetActive(false);
    }

    public void ChangeToTruck()
{
        // Pays clearLoaderReward straight into user money; the car is then replaced by a
        // GarbageTruck loaded at the start point of the garbage truck's own enterGarbageStation.
        Main.Sington().GetUserData().money += this.ParentManager.clearLoaderReward;

        ParentManager.hasClearFillNum++;
        CarParkGameRule.single.uiCtrl.tankGroupRoot.SetActive(true);
    CarParkGameRule.single.missionArrow.missionTarget = null;
    CarParkGameRule.single.ClearExtraPoint();
    CarParkGameRule.single.LoadVehicleInLevel(CarType.GarbageTruck, CarParkGameRule.single.garbageTruck.GetComponent<GarbageAnimationControl>().enterGarbageStation.garbageStartPoint.transform, 1f);
    CarParkGameRule.single.garbageAnimationControl.ToggleCopyGarbage(false);
    // The fill counter group is reached through the parent of the first fillNum icon, so fillNum
    // needs at least one entry.
    CarParkGameRule.single.uiCtrl.fillNum[0].transform.parent.gameObject.SetActive(true);
        CarParkGameRule.single.ChangeToCurrentControlCamera();
}
}
