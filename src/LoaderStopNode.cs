/*
 * Runs a parking-only mission step. While the node is active, the first hit on the area's center
 * freezes the car and slides it to endPosition1 over 1.2 s. When the area reports success, the car
 * gets control and physics back, and the mission completes.
 */
using UnityEngine;
using DG.Tweening;
public class LoaderStopNode : MissionNode
{
    public ParkArea parkArea;
    public GameObject endPosition1;
    bool doonce=false;
    bool stopUpdate = false;
	//保存区域触发发送的信息
	[HideInInspector]
	public string ParkCompleteSendMessge = string.Empty;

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
		if(isActive)
		{
	// The completion check comes before the doonce return, so success is still seen after the car
	// is stopped.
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
		userCar.transform.DOMove(new Vector3(endPosition1.transform.position.x,userCar.transform.position.y,endPosition1.transform.position.z), 1.2f).OnComplete (()=>{
		}
		);
		userCar.transform.DORotate(endPosition1.transform.eulerAngles, 1.2f);
	}

	public override void MissionComplete(){
		// Stops the slide if it is still running, so the car resumes from its current pose.
		CarParkGameRule.single.userCar.transform.DOKill();
        CarParkGameRule.single.userCar.canControl = true;
        // Physics is restored after control, matching the order used in AutoStopCar.
        CarParkGameRule.single.userCar.gameObject.GetComponent<Rigidbody>().isKinematic=false;
        base.MissionComplete();
    }
}
