/*
 * Runs the mission step where the truck unloads at the landfill. When the park area's center
 * registers a hit, AutoStopCar freezes the car, slides it to endPosition1, switches camera and
 * installs a skip handler. Once parkArea.succeed is set, MissionComplete starts the garbage
 * controller's animation. Its endAnimation hides the car and starts the landfill cutscene, and
 * that cutscene's endAnimation restores the cameras and finally calls the base MissionComplete.
 * The skip handler clears both endAnimation callbacks and does the same cleanup itself. The loader
 * playlist plays during the unload and the dig playlist during the cutscene.
 */
using UnityEngine;
using DG.Tweening;
using DarkTonic.MasterAudio;
public class LoaderClearGarbageNode : MissionNode
{
    public ParkArea parkArea;
    public GameObject endPosition1;
    public string audioStringLoader;
    public string audioStringDig;
	
    //避免连续多次执行
    bool doonce = false;
    /// <summary>
    /// Guards against calling MissionComplete on every frame after succeed becomes true.
    /// </summary>
    bool stopUpdate = false;
	//保存区域触发发送的信息
	[HideInInspector]
	public string ParkCompleteSendMessge = string.Empty;

    /// <summary>
    /// View name passed to ChangeToOtherViewCamera while the car is held in place.
    /// </summary>
    public string loaderClearCamera = "LoaderClearCamera";

	public override void MissionInit(){
		base.MissionInit ();
		// The area is reset and hidden until MissionStart, so it cannot report success early.
		parkArea.succeed = false;
        parkArea.gameObject.SetActive(false);
		// The area's message is moved into this node and blanked on the area.
		ParkCompleteSendMessge = parkArea.ParkCompleteSendMessge;
		parkArea.ParkCompleteSendMessge = string.Empty;
    }
	public override void MissionStart(){
		base.MissionStart ();
        parkArea.gameObject.SetActive(true);
		CarParkGameRule.single.Addnavigation (gameObject);
	}
	void Update(){
		// The completion check comes before the doonce return, so it still runs after the car has
		// been stopped.
		if(parkArea.succeed&&stopUpdate==false){
			stopUpdate = true;
			parkArea.gameObject.SetActive(false);
			MissionComplete();
		}
        if (doonce)
        {
            return;
        }
		// The first frame the area's center detects anything, the car is taken over exactly once.
		if(parkArea.center.hitCount>0){
			doonce = true;
			AutoStopCar();
        }
    }

    public void AutoStopCar()
    {
        GameObject userCar = CarParkGameRule.single.userCar.gameObject;
        // Input is disabled and the body made kinematic so that physics does not fight the tweens.
        CarParkGameRule.single.userCar.canControl = false;
		userCar.GetComponent<Rigidbody> ().velocity = Vector3.zero;
		userCar.GetComponent<Rigidbody> ().isKinematic = true;
        //显示翻斗车垃圾场垃圾1次
        CarParkGameRule.single.garbageAnimationControl.ToggleGarbageRigidbodyParent(false);
        CarParkGameRule.single.garbageAnimationControl.ToggleCopyGarbage(true);
		// Keeps the car's current height and moves only x and z, over 1.2 s alongside the
		// rotation.
		userCar.transform.DOMove(new Vector3(endPosition1.transform.position.x,userCar.transform.position.y,endPosition1.transform.position.z), 1.2f);
		userCar.transform.DORotate(endPosition1.transform.eulerAngles, 1.2f);

        CarParkGameRule.single.ChangeToOtherViewCamera(loaderClearCamera);
        // The skip handler is installed as soon as the car is held, before the animations begin.
        SkipAction();
    }

    public void SkipAction()
    {
        // Replaces any handler left by an earlier node.
        CarParkGameRule.single.specialSkipAction = null;
        CarParkGameRule.single.specialSkipAction=()=>
        {
            CarParkGameRule.single.uiCtrl.ToggleSkipButton(false);
            CarParkGameRule.single.uiCtrl.ToggleWithoutAnimationUI(true);
            // Both end callbacks are cleared; the landfill's NextMission checks endAnimation for
            // null, so its chain then ends without running the normal completion.
            CarParkGameRule.single.garbageAnimationControl.endAnimation = null;
            CarParkGameRule.single.enviormentControl.landFillmanageANimation.endAnimation = null;
            CarParkGameRule.single.garbageAnimationControl.Skip();
            CarParkGameRule.single.userCar.transform.DOKill();
            CarParkGameRule.single.userCar.canControl = true;
            CarParkGameRule.single.userCar.gameObject.GetComponent<Rigidbody>().isKinematic = false;
            // Undoes the hiding done by the normal chain, in case the skip comes after the car was
            // hidden.
            CarParkGameRule.single.userCar.gameObject.SetActive(true);
            CarParkGameRule.single.garbageAnimationControl.ToggleCopyGarbage(false);
            CarParkGameRule.single.enviormentControl.landFillmanageANimation.speciviewCamera.SetActive(false);
            if (CarParkGameRule.single.enviormentControl.landFillmanageANimation.mainCamera!=null)
            {
                CarParkGameRule.single.enviormentControl.landFillmanageANimation.mainCamera.SetActive(true);
            }
            CarParkGameRule.single.ChangeToCurrentControlCamera();
            // Both skip flags are reset here because Skip leaves them set.
            CarParkGameRule.single.garbageAnimationControl.inskip = false;
            if (CarParkGameRule.single.garbageAnimationControl.enterLandFill!=null)
            {
                CarParkGameRule.single.garbageAnimationControl.enterLandFill.inskip = false;
            }
            MasterAudio.StopPlaylist();
            // Calls the base directly, which bypasses this class's override and its animation
            // setup.
            base.MissionComplete();
        };
    }

    //获取垃圾动画并完成
    public override void MissionComplete()
    {
        // The skip button is shown only while the animations run; both end paths hide it again.
        CarParkGameRule.single.uiCtrl.ToggleSkipButton(true);
        CarParkGameRule.single.uiCtrl.ToggleWithoutAnimationUI(false);
        // The callback is set before NextMission below starts the controller's animation.
        CarParkGameRule.single.garbageAnimationControl.endAnimation=()=>{
            CarParkGameRule.single.userCar.transform.DOKill();
            CarParkGameRule.single.userCar.canControl = true;
            CarParkGameRule.single.userCar.GetComponent<Rigidbody>().isKinematic = false;
            // The car stays hidden for the landfill cutscene; the skip path reactivates it.
            CarParkGameRule.single.userCar.gameObject.SetActive(false);
            // Set before PlayAnimation, because the landfill calls endAnimation once its queue is
            // empty.
            CarParkGameRule.single.enviormentControl.landFillmanageANimation.endAnimation = () => {
                CarParkGameRule.single.uiCtrl.ToggleSkipButton(false);
                CarParkGameRule.single.uiCtrl.ToggleWithoutAnimationUI(true);
                CarParkGameRule.single.garbageAnimationControl.inskip = false;
                if (CarParkGameRule.single.garbageAnimationControl.enterLandFill!=null)
                {
                    CarParkGameRule.single.garbageAnimationControl.enterLandFill.inskip = false;
                }
                CarParkGameRule.single.enviormentControl.landFillmanageANimation.speciviewCamera.SetActive(false);
                if (CarParkGameRule.single.enviormentControl.landFillmanageANimation.mainCamera != null)
                {
                    CarParkGameRule.single.enviormentControl.landFillmanageANimation.mainCamera.SetActive(true);
                }
                MasterAudio.StopPlaylist();
                base.MissionComplete();
            };
            CarParkGameRule.single.garbageAnimationControl.ToggleCopyGarbage(false);
            // Starts the landfill cutscene only after the unload animation has finished.
            CarParkGameRule.single.enviormentControl.landFillmanageANimation.PlayAnimation();
            // Starts the dig playlist when nothing is playing or a different playlist is current.
            if (MasterAudio.OnlyPlaylistController.PlaylistState != PlaylistController.PlaylistStates.Playing)
            {
                MasterAudio.StartPlaylist(audioStringDig);
            }
            if (MasterAudio.OnlyPlaylistController.PlaylistName != audioStringDig)
            {
                MasterAudio.StartPlaylist(audioStringDig);
            }
        };
        // The tank garbage is cleared before the queued controller animation starts.
        CarParkGameRule.single.garbageAnimationControl.ClearTankGarbageAnimation();
        CarParkGameRule.single.garbageAnimationControl.NextMission();
        // Starts the loader playlist when nothing is playing or a different playlist is current.
        if (MasterAudio.OnlyPlaylistController.PlaylistState!=PlaylistController.PlaylistStates.Playing)
        {
            MasterAudio.StartPlaylist(audioStringLoader);
        }
        if (MasterAudio.OnlyPlaylistController.PlaylistName!=audioStringLoader)
        {
            MasterAudio.StartPlaylist(audioStringLoader);
        }
    }
}
