/*
 * Runs the mission step where the truck parks to receive garbage. While the node is active, the
 * first hit on the area's center freezes the car and slides it to endPosition1 under the
 * get-garbage camera. When parkArea.succeed is set, MissionComplete plays the loader animation.
 * Its callback loads the copied garbage into the truck, gives control and camera back, and
 * completes the mission.
 */
using UnityEngine;
using DG.Tweening;
public class LoaderCollectGarbageNode : MissionNode
{
    public ParkArea parkArea;
    public GameObject endPosition1;
    bool doonce = false;
    bool stopUpdate = false;
	//保存区域触发发送的信息
	[HideInInspector]
	public string ParkCompleteSendMessge = string.Empty;

    public string getGarbageCamera = "LoaderGetGarbage";

    public override void MissionInit(){
		base.MissionInit ();
		parkArea.succeed = false;
		parkArea.gameObject.SetActive(false);
		ParkCompleteSendMessge = parkArea.ParkCompleteSendMessge;
		parkArea.ParkCompleteSendMessge = string.Empty;
    }
	public override void MissionStart(){
		base.MissionStart ();
		parkArea.gameObject.SetActive(true);
		CarParkGameRule.single.Addnavigation (gameObject);
	}
	void Update(){
		// Both checks run only while this node is the active mission.
		if(isActive)
		{
	if(parkArea.succeed&&stopUpdate==false){
		stopUpdate = true;
		parkArea.gameObject.SetActive(false);
			MissionComplete();
		}
		if(doonce){
			return;
		}
		if(parkArea.center.hitCount>0){
			doonce = true;
                AutoStopCar();
            }
        }
    }

    public void AutoStopCar()
    {
        GameObject userCar = CarParkGameRule.single.userCar.gameObject;
        CarParkGameRule.single.userCar.canControl = false;
		userCar.GetComponent<Rigidbody> ().velocity = Vector3.zero;
		userCar.GetComponent<Rigidbody> ().isKinematic = true;
		userCar.transform.DOMove(new Vector3(endPosition1.transform.position.x, userCar.transform.position.y, endPosition1.transform.position.z), 1.2f);
		userCar.transform.DORotate(endPosition1.transform.eulerAngles, 1.2f);
        CarParkGameRule.single.ChangeToOtherViewCamera(getGarbageCamera);
    }
    //获取垃圾动画并完成
    public override void MissionComplete()
    {
        CarParkGameRule.single.uiCtrl.ToggleSkipButton(true);
        CarParkGameRule.single.uiCtrl.ToggleWithoutAnimationUI(false);
        // All the cleanup happens in the animation callback, so the mission completes only after
        // the loader animation finishes.
        CarParkGameRule.single.garbageAnimationControl.PlayLoaderAnimation(() =>
        {
            CarParkGameRule.single.garbageAnimationControl.CloseDropGarbage(true);
            //显示翻斗车垃圾
            CarParkGameRule.single.garbageAnimationControl.ToggleCopyGarbage(true);
            // Enables topCollider on the garbage controller before physics is handed back to the
            // car.
            CarParkGameRule.single.garbageAnimationControl.topCollider.SetActive(true);
            //关闭原本垃圾刚体父类
            CarParkGameRule.single.garbageAnimationControl.ToggleGarbageRigidbodyParent(true);
            CarParkGameRule.single.userCar.transform.DOKill();
            CarParkGameRule.single.userCar.canControl = true;
            CarParkGameRule.single.userCar.gameObject.GetComponent<Rigidbody>().isKinematic = false;
            CarParkGameRule.single.uiCtrl.ToggleWithoutAnimationUI(true);
            CarParkGameRule.single.uiCtrl.ToggleSkipButton(false);
            CarParkGameRule.single.ChangeToCurrentControlCamera();
            // After a skip, the flag is cleared at once; otherwise it stays set until a 1.5 s
            // black mask finishes.
            if (CarParkGameRule.single.garbageAnimationControl.inskip)
            {
                CarParkGameRule.single.garbageAnimationControl.inskip = false;
            }
            else
            {
                CarParkGameRule.single.uiCtrl.ShowBlackMask(1.5f, () =>
                {
                    CarParkGameRule.single.garbageAnimationControl.inskip = false;
                });
            }
            // Runs right away, without waiting for the black mask.
            base.MissionComplete();
        });
    }
    
}
