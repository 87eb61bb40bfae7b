/*
 * Runs a garbage-clearing mission step for the player's truck, all through the shared
 * CarParkGameRule.single game rule. Update watches the park area: the first hit on its center
 * freezes the truck and tweens it onto endPosition1, and a later success hands the truck to the
 * station lift through ParkOkInStation. The lift's end callback backs the truck to the station
 * stop point, then runs MissionComplete, which queues the tank-clearing animation; that
 * animation's end callback returns control and finally calls base.MissionComplete. SkipBackAction
 * installs a shortcut to the end state that kills the "TruckMove" and "complete" tweens so the
 * normal path cannot also finish the step.
 */
using UnityEngine;
using DG.Tweening;

public class ClearGarbageNode : MissionNode {
    public ParkArea parkArea;
    public GameObject endPosition1;
    public string ParkCompleteSendMessge=string.Empty;
    public string upCameraString = "UpFloor";
    public string backCameraString= "BackCamera";
    public string forwardCameraString = "ForwardCamera";
    public float autoStopTime=1.2f;
    public float backTime=3f;
    public float forwardTime=1f;
    public float watchTime = 3f;
    public string audiString = "tuckClearGarbage";
    private bool doonce = false;
    private bool stopUpdate = false;
    public override void GetExData() {
        base.GetExData();
        RegisterValue<float>(this.autoStopTime,"autoStopTime");
        RegisterValue<float>(this.backTime, "backTime");
        RegisterValue<float>(this.forwardTime, "forwardTime");
    }
    public override void MissionInit() {
        base.MissionInit();
        parkArea.succeed = false;
        // succeed is reset so a result left from an earlier run cannot count, and the area stays
        // hidden until MissionStart turns it on.
        parkArea.gameObject.SetActive(false);
        // Moves the park area's completion message into this node and blanks the area's copy, so
        // the configured text is kept here while the area holds an empty string.
        this.ParkCompleteSendMessge = this.parkArea.ParkCompleteSendMessge;
        this.parkArea.ParkCompleteSendMessge = string.Empty;
    }
    public override void MissionStart() {
        base.MissionStart();
        this.parkArea.gameObject.SetActive(true);
        CarParkGameRule.single.Addnavigation(this.gameObject);
    }
    private void Update() {
        if (isActive) {
            // stopUpdate makes the success branch run once, and it is checked before the doonce
            // return so success is still seen after the auto-stop has fired.
            if (parkArea.succeed && !stopUpdate) {
                this.stopUpdate = true;
                this.parkArea.gameObject.SetActive(false);
                ParkOkInStation();
            }
            if (doonce)
                return;
            if (parkArea.center.hitCount > 0) {
                doonce = true;
                AutoStopCar();
            }
        }
    }


    public void AutoStopCar() {
        GameObject tempCar = CarParkGameRule.single.userCar.gameObject;
        CarParkGameRule.single.userCar.canControl = false;  
        // Velocity is zeroed and the body made kinematic so physics does not push against the
        // position and rotation tweens that follow.
        tempCar.GetComponent<Rigidbody>().velocity=Vector3.zero;
        tempCar.GetComponent<Rigidbody>().isKinematic = true;
        CarParkGameRule.single.garbageAnimationControl.ToogleCopyGarbageActive(false);
        // Only x and z come from endPosition1, so the truck keeps its own height: a truck at (10,
        // 2, 5) with endPosition1 at (20, 0, 8) slides to (20, 2, 8) over autoStopTime, 1.2
        // seconds by default.
        tempCar.transform.DOMove(new Vector3(endPosition1.transform.position.x,tempCar.transform.position.y,endPosition1.transform.position.z),autoStopTime);
        tempCar.transform.DORotate(endPosition1.transform.eulerAngles, autoStopTime, RotateMode.Fast);
        CarParkGameRule.single.ChangeToOtherViewCamera(upCameraString);
    }


    public void ParkOkInStation() {
        // The callback is set before the enter animation is added further down, so it is already
        // in place when that animation ends.
        CarParkGameRule.single.garbageAnimationControl.enterGarbageStation.endAnimation = () => {
            GameObject tempCar = CarParkGameRule.single.userCar.gameObject;
            tempCar.transform.SetParent(null);
            CarParkGameRule.single.ChangeToOtherViewCamera(backCameraString);
            // Detached from the lift and with older tweens killed, the truck gets the back move as
            // the only tween on its transform.
            DOTween.Kill(CarParkGameRule.single.userCar.transform);
            CarParkGameRule.single.userCar.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            CarParkGameRule.single.userCar.GetComponent<WheelsControl>().enabled = true;
            // Linear move to the stop point's x and z at the truck's current height over backTime;
            // the "TruckMove" id lets the skip handler kill it, and on completion this class's
            // MissionComplete override queues the clearing stage.
            CarParkGameRule.single.userCar.gameObject.transform.DOMove(new Vector3(CarParkGameRule.single.garbageAnimationControl.enterGarbageStation.stopPoint.transform.position.x,tempCar.transform.position.y, CarParkGameRule.single.garbageAnimationControl.enterGarbageStation.stopPoint.transform.position.z), backTime).SetEase(Ease.Linear).OnComplete(() => {
                CarParkGameRule.single.garbageAnimationControl.ToggleCopyGarbage(true);
                CarParkGameRule.single.userCar.GetComponent<WheelsControl>().enabled = false;
                this.MissionComplete();

           }).SetId("TruckMove");
        };
        CarParkGameRule.single.userCar.gameObject.GetComponent<Rigidbody>().isKinematic=false;
        // Parenting to the lift transform makes the truck follow the lift while the enter
        // animation plays.
        CarParkGameRule.single.userCar.transform.SetParent(CarParkGameRule.single.garbageAnimationControl.enterGarbageStation.lift.transform);
        CarParkGameRule.single.garbageAnimationControl.enterGarbageStation.AddEnterAnimation();
        CarParkGameRule.single.garbageAnimationControl.enterGarbageStation.NextMission();
        CarParkGameRule.single.uiCtrl.ToggleSkipButton(true);
        CarParkGameRule.single.uiCtrl.ToggleWithoutAnimationUI(false);
        // Only stores the skip handler; none of its steps run until specialSkipAction is invoked.
        SkipBackAction();
    }
    public void SkipBackAction() {
        CarParkGameRule.single.specialSkipAction = () => {
            CarParkGameRule.single.userCar.transform.SetParent(null);
            CarParkGameRule.single.ChangeToOtherViewCamera(backCameraString);
            // Unlike the back tween, which keeps the truck's height, this sets a fixed y of 110
            // over the stop point.
            CarParkGameRule.single.userCar.gameObject.transform.position = new Vector3(CarParkGameRule.single.garbageAnimationControl.enterGarbageStation.stopPoint.transform.position.x, 110, CarParkGameRule.single.garbageAnimationControl.enterGarbageStation.stopPoint.transform.position.z);
            CarParkGameRule.single.garbageAnimationControl.endAnimation = null;
            CarParkGameRule.single.garbageAnimationControl.ClearTankGarbageAnimation();
            CarParkGameRule.single.garbageAnimationControl.NextMission();
            CarParkGameRule.single.garbageAnimationControl.enterGarbageStation.closeGameobject.SetActive(true);
            CarParkGameRule.single.garbageAnimationControl.Skip();
            // Kills the car's tweens, the back move and MissionComplete's delayed finish by id, so
            // none of them completes the mission a second time after the skip.
            DOTween.Kill(CarParkGameRule.single.userCar.transform);
            DOTween.Kill("TruckMove");
            DOTween.Kill("complete");
            CarParkGameRule.single.userCar.canControl = true;
            CarParkGameRule.single.userCar.gameObject.GetComponent<Rigidbody>().isKinematic = false;
            CarParkGameRule.single.userCar.GetComponent<WheelsControl>().enabled = false;
            CarParkGameRule.single.uiCtrl.ToggleSkipButton(false);
            CarParkGameRule.single.uiCtrl.ToggleWithoutAnimationUI(true);
            CarParkGameRule.single.garbageAnimationControl.inskip = false;
            CarParkGameRule.single.garbageAnimationControl.enterGarbageStation.inskip = false;
            DarkTonic.MasterAudio.MasterAudio.StopPlaylist();
            // After 5 seconds of scaled time the station is restored if one is set, and the
            // handler removes itself so a later skip cannot run it again.
            DOVirtual.DelayedCall(5f, () => {
                if (CarParkGameRule.single.garbageTruck.GetComponent<GarbageAnimationControl>().enterGarbageStation != null) {
                    CarParkGameRule.single.garbageTruck.GetComponent<GarbageAnimationControl>().enterGarbageStation.RecovyAnimationStation();
                }
                CarParkGameRule.single.specialSkipAction = null;
            }, false);
            // Calls the base completion directly because the override would queue the clearing
            // animation and music again.
            base.MissionComplete();
        };
    }

    public override void MissionComplete() {
        // Runs when the clearing animation ends: it switches to the forward camera and, once the
        // forwardTime black mask finishes, gives control back, restores the station and stops the
        // music.
        CarParkGameRule.single.garbageAnimationControl.endAnimation = () => {
            CarParkGameRule.single.garbageAnimationControl.enterGarbageStation.closeGameobject.SetActive(false);
            CarParkGameRule.single.ChangeToOtherViewCamera(forwardCameraString);
            CarParkGameRule.single.uiCtrl.ShowBlackMask(forwardTime, () => {
                DOTween.Kill(CarParkGameRule.single.userCar.transform);
                CarParkGameRule.single.userCar.canControl = true;
                CarParkGameRule.single.userCar.gameObject.GetComponent<Rigidbody>().isKinematic = false;
                if (CarParkGameRule.single.garbageTruck.GetComponent<GarbageAnimationControl>().enterGarbageStation != null) {
                    CarParkGameRule.single.garbageTruck.GetComponent<GarbageAnimationControl>().enterGarbageStation.RecovyAnimationStation();
                }
                CarParkGameRule.single.garbageAnimationControl.ToggleCopyGarbage(false);
                DarkTonic.MasterAudio.MasterAudio.StopPlaylist();
                // The last argument true makes the watchTime wait ignore Time.timeScale, and the
                // "complete" id lets the skip handler cancel it before it fires.
                DOVirtual.DelayedCall(watchTime, () => {
                    CarParkGameRule.single.garbageAnimationControl.enterGarbageStation.closeGameobject.SetActive(true);
                    CarParkGameRule.single.garbageAnimationControl.inskip = false;
                    CarParkGameRule.single.garbageAnimationControl.enterGarbageStation.inskip = false;
                    CarParkGameRule.single.uiCtrl.ToggleSkipButton(false);
                    CarParkGameRule.single.uiCtrl.ToggleWithoutAnimationUI(true);
                    base.MissionComplete();
                }, true).SetId("complete");
            });
        };
        // The copy garbage that AutoStopCar hid is shown again before the clearing animation is
        // queued and advanced.
        CarParkGameRule.single.garbageAnimationControl.ToogleCopyGarbageActive(true);
        CarParkGameRule.single.garbageAnimationControl.ClearTankGarbageAnimation();
        CarParkGameRule.single.garbageAnimationControl.NextMission();
        // Starts the audiString playlist when nothing is playing, and also when a different
        // playlist is the current one.
        if (DarkTonic.MasterAudio.MasterAudio.OnlyPlaylistController.PlaylistState
            != DarkTonic.MasterAudio.PlaylistController.PlaylistStates.Playing) {
            DarkTonic.MasterAudio.MasterAudio.StartPlaylist(this.audiString);
       }
        if (DarkTonic.MasterAudio.MasterAudio.OnlyPlaylistController.PlaylistName != audiString) {
            DarkTonic.MasterAudio.MasterAudio.StartPlaylist(this.audiString);
        }
    }

}
