/*
 * Runs the unloading step of a garbage-truck career mission. Update watches parkArea. The first
 * hit on its center trigger calls AutoStopCar, which freezes the player's truck and tweens it onto
 * endPosition1. A reported success calls ParkOkInStation, which puts the truck on the station
 * lift; the lift's end callback slides the truck back to the stop point and calls MissionComplete.
 * MissionComplete queues a final callback that, after a black mask and a watchTime wait, calls
 * ChangeToLoader, which swaps the mission to the loader vehicle. SkipBackAction installs a skip
 * handler that jumps this same chain straight to ChangeToLoader.
 */
using UnityEngine;
using DG.Tweening;
using DarkTonic.MasterAudio;

public class CareerClearGarbage : EasyPrefabExData{
    public string upCameraString = "UpFloor";
    public string backCameraString = "BackCamera";
    public string forwardCameraString = "ForwardCamera";
    public string audiString = "tuckClearGarbage";
    /// <summary>
    /// autoStopTime is the length in seconds of both tweens in AutoStopCar. backTime is the slide
    /// from the lift to the stop point. forwardTime is the black-mask length in MissionComplete.
    /// watchTime is the wait before ChangeToLoader.
    /// </summary>
    public float autoStopTime = 1.2f;
    public float backTime = 3;
    public float forwardTime = 1;
    public float watchTime = 3;
    public ParkArea parkArea;
    public GameObject endPosition1;
    public Transform passTransform;
    /// <summary>
    /// doonce and stopUpdate latch the two triggers in Update so that AutoStopCar and
    /// ParkOkInStation each run once. Only ResetInfo clears them.
    /// </summary>
    private bool doonce;
    private bool stopUpdate;
    public CareerManager parentManager;
    /// <summary>
    /// Falls back to the CareerManager on the parent object when none was assigned. This assumes
    /// the object has a parent.
    /// </summary>
    private CareerManager ParentManager
    {
        get
        {
            if (parentManager == null)
            {
                parentManager = gameObject.transform.parent.GetComponent<CareerManager>();
            }
           
            return parentManager;
        }
    }

    void Update()
    {
       if (parkArea.succeed&&!stopUpdate)
        { //当完成停车时
            // The latch is set before the call because parkArea.succeed stays true until
            // ResetInfo; without it, ParkOkInStation would restart every frame.
            stopUpdate = true;
            parkArea.gameObject.SetActive(false);
            ParkOkInStation(); //跳转到对应的地方

        }


        if (doonce)
        {

        }
        else
        {
            // hitCount counts bodies touching the park area's center. The first contact starts the
            // automatic stop.
            if (parkArea.center.hitCount > 0)//当地方接触的物体大于0的时候
            {
                doonce = true;
                //实现追尾效果
                AutoStopCar();
            }
        }
    }

    public string getGarbageCamera = "LoaderGetGarbage";
    //做一个自动的倒垃圾的操作
    public void AutoStopCar()
    { //一个自动反垃圾的状态
        GameObject userCar = CarParkGameRule.single.userCar.gameObject;
        CarParkGameRule.single.userCar.canControl = false;
        // Velocity is zeroed and the body is made kinematic so that the DOTween moves below are
        // not fought by physics.
        userCar.GetComponent<Rigidbody>().velocity = Vector3.zero;
        userCar.GetComponent<Rigidbody>().isKinematic = true;
        CarParkGameRule.single.garbageAnimationControl.ToogleCopyGarbageActive(false); //切换手动操作垃圾 
        //移动到终点: 终点的位置于当前位置
        userCar.transform.DOMove(new Vector3(endPosition1.transform.position.x, userCar.transform.position.y,
            endPosition1.transform.position.z), autoStopTime);
        // The move keeps the truck's current height and only changes its horizontal position. The
        // rotation copies endPosition1's orientation over the same autoStopTime.
        userCar.transform.DORotate(endPosition1.transform.eulerAngles, autoStopTime);//设置到其上倒出垃圾的轴线

        CarParkGameRule.single.ChangeToOtherViewCamera(upCameraString);
       
    


    }
    //停车成功的时候
    public void ParkOkInStation()
    { //移动
      
        SkipBackAction(); //特异性的返回选项 
        // The end callback is assigned before AddEnterAnimation starts, so it is in place when the
        // lift animation finishes. When called, it detaches the truck from the lift, enables
        // WheelsControl for the slide, and tweens linearly to stopPoint over backTime. Its
        // OnComplete then disables the wheels and calls MissionComplete. The "TruckMove" id lets
        // the skip handler cancel this tween.
        CarParkGameRule.single.garbageAnimationControl.enterGarbageStation.endAnimation = delegate()
        { //结束之后的动画

            CarParkGameRule.single.userCar.transform.SetParent(null);
            CarParkGameRule.single.ChangeToOtherViewCamera(backCameraString);
            CarParkGameRule.single.userCar.DOKill();
            CarParkGameRule.single.userCar.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            CarParkGameRule.single.userCar.GetComponent<WheelsControl>().enabled = true;

            CarParkGameRule.single.userCar.gameObject.transform.DOMove(new Vector3(CarParkGameRule.single.garbageAnimationControl.enterGarbageStation.stopPoint.transform.position.x, CarParkGameRule.single.userCar.gameObject.transform.position.y,
            CarParkGameRule.single.garbageAnimationControl.enterGarbageStation.stopPoint.transform.position.z), backTime).SetEase(Ease.Linear).OnComplete(delegate()
            {    //滑过去之后要解除
                CarParkGameRule.single.garbageAnimationControl.ToggleCopyGarbage(true);
                CarParkGameRule.single.userCar.GetComponent<WheelsControl>().enabled = false;
                MissionComplete();

            }).SetId("TruckMove");
        };

        CarParkGameRule.single.userCar.gameObject.GetComponent<Rigidbody>().isKinematic = false;

  
       // Parenting to the lift makes the truck ride the lift animation. The end callback above
       // undoes this with SetParent(null).
       CarParkGameRule.single.userCar.transform.SetParent(CarParkGameRule.single.garbageAnimationControl.enterGarbageStation.lift.transform);//将车辆设置到其上
        CarParkGameRule.single.garbageAnimationControl.enterGarbageStation.AddEnterAnimation();//添加载中动画
        CarParkGameRule.single.garbageAnimationControl.enterGarbageStation.NextMission();//下一个任务开始  
        // Shows the skip button during the lift animation. Pressing it runs the specialSkipAction
        // installed by SkipBackAction just before.
        CarParkGameRule.single.uiCtrl.ToggleSkipButton(true);
        CarParkGameRule.single.uiCtrl.ToggleWithoutAnimationUI(false);

    }
    /// <summary>
    /// Installs a one-shot skip handler. It snaps the truck to stopPoint's x/z at a fixed height
    /// instead of tweening it there. It clears pending end callbacks and cancels tweens, restores
    /// control and UI, and then calls ChangeToLoader, the same endpoint as the normal path.
    /// </summary>
    public void SkipBackAction()
    {
        //如果是跳过的话就直接运行
        CarParkGameRule.single.specialSkipAction = delegate()
        {//如果现在正在执行垃圾动画的话就
            CarParkGameRule.single.userCar.transform.SetParent(null);
            CarParkGameRule.single.ChangeToOtherViewCamera(backCameraString);

            CarParkGameRule.single.userCar.gameObject.transform.position = new Vector3(CarParkGameRule.single.garbageAnimationControl.enterGarbageStation.stopPoint.transform.position.x, 110,
            CarParkGameRule.single.garbageAnimationControl.enterGarbageStation.stopPoint.transform.position.z);
            
            // Drops any end callback that MissionComplete queued, so the normal finish cannot run
            // a second ChangeToLoader after a skip.
            CarParkGameRule.single.garbageAnimationControl.endAnimation = null;
            CarParkGameRule.single.garbageAnimationControl.ClearTankGarbageAnimation();
            CarParkGameRule.single.garbageAnimationControl.NextMission();
            CarParkGameRule.single.garbageAnimationControl.enterGarbageStation.closeGameobject.SetActive(true);
            //切换获取下一个垃圾车操作设备
            CarParkGameRule.single.garbageAnimationControl.Skip();
            //之后的车辆的控制
            CarParkGameRule.single.userCar.DOKill();
            // Kills the "TruckMove" slide and the "complete" watch delay by id. Otherwise either
            // could later fire MissionComplete or ChangeToLoader again.
            DG.Tweening.DOTween.Kill("TruckMove");
            DG.Tweening.DOTween.Kill("complete");
            CarParkGameRule.single.userCar.canControl = true;
            CarParkGameRule.single.userCar.gameObject.GetComponent<Rigidbody>().isKinematic = false;
            CarParkGameRule.single.userCar.GetComponent<WheelsControl>().enabled =false;
            CarParkGameRule.single.uiCtrl.ToggleSkipButton(false);
            CarParkGameRule.single.uiCtrl.ToggleWithoutAnimationUI(true);


            CarParkGameRule.single.garbageAnimationControl.inskip = false;
            CarParkGameRule.single.garbageAnimationControl.enterGarbageStation.inskip = false;
            MasterAudio.StopPlaylist();


            // After 5 seconds (scaled by timeScale, because ignoreTimeScale is false) the station
            // is restored and the handler clears itself, so skip works once per install.
            DOVirtual.DelayedCall(5, delegate()
            {
                if(CarParkGameRule.single.garbageTruck.GetComponent<GarbageAnimationControl>().enterGarbageStation != null)
                    {
                     CarParkGameRule.single.garbageTruck.GetComponent<GarbageAnimationControl>().enterGarbageStation.RecovyAnimationStation();
                 }
            
                CarParkGameRule.single.specialSkipAction = null;
            }, false);

            ChangeToLoader();
            
        };
    }
    //任务成功的时候
    public void MissionComplete()
    {
        
        // The callback is registered before ClearTankGarbageAnimation starts below, so it runs
        // when that clearing animation ends.
        CarParkGameRule.single.garbageAnimationControl.endAnimation = delegate()
        {
            CarParkGameRule.single.garbageAnimationControl.enterGarbageStation.closeGameobject.SetActive(false);
            CarParkGameRule.single.ChangeToOtherViewCamera(forwardCameraString);
            // Under a forwardTime black mask, control goes back to the player, the station is
            // restored and the copy garbage is hidden.
            CarParkGameRule.single.uiCtrl.ShowBlackMask(forwardTime, delegate()
            {
                CarParkGameRule.single.userCar.DOKill();
                CarParkGameRule.single.userCar.canControl = true;
                CarParkGameRule.single.userCar.gameObject.GetComponent<Rigidbody>().isKinematic = false;
                if (CarParkGameRule.single.garbageTruck.GetComponent<GarbageAnimationControl>().enterGarbageStation != null)
                {
                    CarParkGameRule.single.garbageTruck.GetComponent<GarbageAnimationControl>().enterGarbageStation.RecovyAnimationStation();  //此处会影响到永久环境状态
                }
                CarParkGameRule.single.garbageAnimationControl.ToggleCopyGarbage(false);

                // Waits watchTime seconds and then finishes with ChangeToLoader. The "complete" id
                // lets the skip handler cancel this wait.
                DOVirtual.DelayedCall(watchTime, delegate()
                {
                    CarParkGameRule.single.garbageAnimationControl.inskip = false;
                    CarParkGameRule.single.garbageAnimationControl.enterGarbageStation.inskip = false;

                    CarParkGameRule.single.garbageAnimationControl.enterGarbageStation.closeGameobject.SetActive(true);
                    CarParkGameRule.single.uiCtrl.ToggleSkipButton(false);
                    CarParkGameRule.single.uiCtrl.ToggleWithoutAnimationUI(true);

                    CarParkGameRule.single.garbageAnimationControl.inskip = false;
                    MasterAudio.StopPlaylist();
                    ChangeToLoader();

                }).SetId("complete");    //停留3秒进入下一个 


            });
        };
        //固定的属性:垃圾可以手动操控
        CarParkGameRule.single.garbageAnimationControl.ToogleCopyGarbageActive(true);
        CarParkGameRule.single.garbageAnimationControl.ClearTankGarbageAnimation();
        CarParkGameRule.single.garbageAnimationControl.NextMission(); //切换下一个的任务
        // The playlist is restarted if it is not playing or if another playlist is active. When
        // both are true, StartPlaylist is called twice.
        if(MasterAudio.OnlyPlaylistController.PlaylistState != DarkTonic.MasterAudio.PlaylistController.PlaylistStates.Playing)
        {
            MasterAudio.StartPlaylist(audiString);
        }
        if (MasterAudio.OnlyPlaylistController.PlaylistName != audiString)
        {
            MasterAudio.StartPlaylist(audiString);
        }
      
    }

    /// <summary>
    /// Re-arms both triggers and the park area. Without this, Update never fires AutoStopCar or
    /// ParkOkInStation again for a reused step.
    /// </summary>
    public void ResetInfo()
    { //重置当前覆盖物体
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

    /// <summary>
    /// Converges both the normal and skip paths. It starts landfill recovery, through enterLandFill
    /// or else a LandFillManage found in the scene. It clears the mission arrow if it points here,
    /// resets the garbage count and stored flag, spawns the loader, and plays the collect
    /// animation.
    /// </summary>
    public void ChangeToLoader()
    {
        //设置父垃圾场的内容
        if(CarParkGameRule.single.garbageAnimationControl.enterLandFill != null)
        {
            CarParkGameRule.single.garbageAnimationControl.enterLandFill.recovyPlaneSequence.BeginSequenceAction();  //发送消息给动画: 进入填埋的状态
            CarParkGameRule.single.garbageAnimationControl.enterLandFill.inskip = false; //不跳过 
        }
        else
        {
            FindObjectOfType<LandFillManage>().recovyPlaneSequence.BeginSequenceAction();
            FindObjectOfType<LandFillManage>().inskip = false;
        }


   
        //切换对应的状态: 
        if (CarParkGameRule.single.missionArrow.missionTarget == gameObject)
        {
            CarParkGameRule.single.missionArrow.missionTarget = null;
            CarParkGameRule.single.ClearExtraPoint();
        }
        ParentManager.ToggleShowGarbageCan(false);
        ParentManager.ToggleAllClearPoint(false);  //清除区域不显示
        ParentManager.ToggleAllLoaderClearPoint(true); //开放其间的区域
        ParentManager.nowGarageNUm = 0;

        // Persists 0 under this key, so the stored garbage-can state is cleared across sessions
        // too.
        PlayerPrefs.SetInt("HasGetGarBageCan", 0);
        ParentManager.UpdateUiShow();


        CarParkGameRule.single.uiCtrl.fillNum[0].transform.parent.gameObject.SetActive(false);

        // The loader spawns at the loaderStarPoint of the garbage truck's entry station.
        CarParkGameRule.single.LoadVehicleInLevel(CarType.Loader, CarParkGameRule.single.garbageTruck.GetComponent<GarbageAnimationControl>().enterGarbageStation.loaderStarPoint.transform);
        CarParkGameRule.single.loader.GetComponent<GarbageAnimationControl>().inskip = false;

        AutoPlayCollectAnimation();

        ParentManager.AddFillNavigation();



    }

    //自动播放收集垃圾的动画
    public void AutoPlayCollectAnimation()
    { 
         // A 1.5 s black mask covers the camera switch before the loader animation. Its callback
         // hands control back and restores the normal camera and UI.
         CarParkGameRule.single.ChangeToOtherViewCamera(getGarbageCamera);
         CarParkGameRule.single.uiCtrl.ToggleSkipButton(true);
         CarParkGameRule.single.uiCtrl.ToggleWithoutAnimationUI(false);
         CarParkGameRule.single.uiCtrl.ShowBlackMask(1.5f, delegate()
         {
             CarParkGameRule.single.garbageAnimationControl.PlayLoaderAnimation(delegate()
             {//开始延迟之后的自动播放动画

                 CarParkGameRule.single.garbageAnimationControl.CloseDropGarbage(true);
                 CarParkGameRule.single.garbageAnimationControl.ToggleCopyGarbage(true);
                 CarParkGameRule.single.garbageAnimationControl.topCollider.SetActive(true);
                 CarParkGameRule.single.garbageAnimationControl.ToggleGarbageRigidbodyParent(true);
                 CarParkGameRule.single.userCar.DOKill();
                 CarParkGameRule.single.userCar.canControl = true;
                 CarParkGameRule.single.userCar.gameObject.GetComponent<Rigidbody>().isKinematic = false;
                 CarParkGameRule.single.uiCtrl.ToggleWithoutAnimationUI(true);
                 CarParkGameRule.single.uiCtrl.ToggleSkipButton(false);
                 CarParkGameRule.single.uiCtrl.tankGroupRoot.SetActive(false);
                 CarParkGameRule.single.ChangeToCurrentControlCamera();
                 // If a skip already happened, inskip is cleared immediately. Otherwise it is
                 // cleared only after another 1.5 s mask.
                 if (CarParkGameRule.single.garbageAnimationControl.inskip)
                 {
                     CarParkGameRule.single.garbageAnimationControl.inskip = false;
                 }
                 else
                 {
                     CarParkGameRule.single.uiCtrl.ShowBlackMask(1.5f, delegate()
                     {
                         CarParkGameRule.single.garbageAnimationControl.inskip = false;
                     });
                 }

             });
         });
    }
}
