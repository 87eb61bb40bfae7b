/*
 * Runs a garbage-collection mission step. At init the target can is set to garbageCanType and
 * hidden; at start it is shown and made the garbage animation controller's current target. Update
 * auto-stops the truck onto endPosition1 on the first center hit and calls MissionComplete once
 * the park area reports success. MissionComplete switches to the collection camera, queues the
 * collect animation and installs an end callback that gives control back and calls
 * base.MissionComplete. GetExData and SetExData store garbageCanType under its field name.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
public class CollectionGarbageNode : MissionNode {
    public GarbagecanControl targetGarbageCan;
    public ParkArea parkArea;
    public GameObject endPosition1;
    public GarbageCanType garbageCanType;
    public string ParkCompleteSendMessge = string.Empty;
    public string CollectCameraString = "TruckCollectGarbage";
    public string audioString = "truckCollectGarbage";
    private bool doonce = false;
    private bool stopUpdate = false;

    public override void MissionInit() {
        base.MissionInit();
        targetGarbageCan.SetGarbageType(this.garbageCanType);
        targetGarbageCan.SetGarbage(this.garbageCanType);
        parkArea.succeed = false;
        parkArea.gameObject.SetActive(false);
        targetGarbageCan.ToggleGarbageCanActive(false);
        // Keeps the park area's completion message on this node and leaves the area holding an
        // empty string.
        this.ParkCompleteSendMessge = this.parkArea.ParkCompleteSendMessge;
        this.parkArea.ParkCompleteSendMessge = string.Empty;
    }
    public override void MissionStart() {
        base.MissionStart();
        targetGarbageCan.ToggleGarbageCanActive(true);
        CarParkGameRule.single.garbageAnimationControl.currentTargetTrashcan = this.targetGarbageCan;
        this.parkArea.gameObject.SetActive(true);
        CarParkGameRule.single.Addnavigation(this.gameObject);
    }
    private void Update() {
        if (isActive) {
            // Success is handled once and is checked before the doonce return, so it is still seen
            // after the auto-stop has run.
            if (parkArea.succeed && !stopUpdate) {
                this.stopUpdate = true;
                this.parkArea.gameObject.SetActive(false);
                // Unlike the clearing step, success goes straight to MissionComplete with no lift
                // sequence.
                MissionComplete();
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
        CarParkGameRule.single.userCar.gameObject.GetComponent<Rigidbody>().isKinematic = true;
        CarParkGameRule.single.userCar.canControl = false;
        tempCar.GetComponent<Rigidbody>().velocity = Vector3.zero;
        // Only x and z come from endPosition1, so the truck keeps its height; the move and the
        // rotation both take a fixed 1.2 seconds.
        tempCar.transform.DOMove(new Vector3(endPosition1.transform.position.x, tempCar.transform.position.y, endPosition1.transform.position.z), 1.2f).OnComplete(()=> {
        });
        tempCar.transform.DORotate(endPosition1.transform.eulerAngles, 1.2f, RotateMode.Fast);
    }

    public override void MissionComplete() {
        // Runs when the collect animation ends and undoes the auto-stop state: tweens killed,
        // control and physics restored, camera and UI returned to driving mode.
        CarParkGameRule.single.garbageAnimationControl.endAnimation = () => {
            DOTween.Kill(CarParkGameRule.single.userCar.transform);
            CarParkGameRule.single.userCar.canControl = true;
            CarParkGameRule.single.userCar.gameObject.GetComponent<Rigidbody>().isKinematic = false;
            CarParkGameRule.single.ChangeToCurrentControlCamera();
            CarParkGameRule.single.uiCtrl.ToggleSkipButton(false);
            CarParkGameRule.single.uiCtrl.ToggleWithoutAnimationUI(true);
            CarParkGameRule.single.garbageAnimationControl.inskip = false;
            DarkTonic.MasterAudio.MasterAudio.StopPlaylist();
            base.MissionComplete();
        };
        CarParkGameRule.single.ChangeToOtherViewCamera(CollectCameraString);
        CarParkGameRule.single.uiCtrl.ToggleSkipButton(true);
        CarParkGameRule.single.uiCtrl.ToggleWithoutAnimationUI(false);
        CarParkGameRule.single.garbageAnimationControl.AddCollectAnimation();
        CarParkGameRule.single.garbageAnimationControl.NextMission();
        // Starts audioString when nothing is playing, and also when another playlist is current.
        if (DarkTonic.MasterAudio.MasterAudio.OnlyPlaylistController.PlaylistState
            != DarkTonic.MasterAudio.PlaylistController.PlaylistStates.Playing) {
            DarkTonic.MasterAudio.MasterAudio.StartPlaylist(this.audioString);
        }
        if (DarkTonic.MasterAudio.MasterAudio.OnlyPlaylistController.PlaylistName != audioString) {
            DarkTonic.MasterAudio.MasterAudio.StartPlaylist(this.audioString);
        }
    }

    public override void GetExData() {
        base.GetExData();
        RegisterValue<GarbageCanType>(this.garbageCanType, "garbageCanType");
    }

    /// <summary>
    /// Each entry named "garbageCanType" is compared by exact, case-sensitive string with the four
    /// enum names. A value "Recycle" sets Recycle, a value matching no name leaves the current
    /// type, and if several entries carry the name, the last one that matches wins.
    /// </summary>
    public override void SetExData(List<EasyPrefabsStringData> list) {
        base.SetExData(list);
        for (int i = 0; i < list.Count;i++) {
            if (list [i].Name == "garbageCanType") {
                if (list [i].value== GarbageCanType.Harmful.ToString()) {
                    this.garbageCanType = GarbageCanType.Harmful;
                }
                if (list[i].value == GarbageCanType.Kichen.ToString()) {
                    this.garbageCanType = GarbageCanType.Kichen;
                }
                if (list[i].value == GarbageCanType.Other.ToString()) {
                    this.garbageCanType = GarbageCanType.Other;
                }
                if (list[i].value == GarbageCanType.Recycle.ToString()) {
                    this.garbageCanType = GarbageCanType.Recycle;
                }
            }
        }
    }
}
