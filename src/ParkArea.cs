/*
 * Detects when a vehicle has stayed in the center trigger for completeTime seconds, touching none
 * of the side triggers, almost stopped and facing the right way if required. Meanwhile it shows a
 * progress bar; on completion it marks the area succeeded and announces it. ParkTriger children
 * supply hit counts and the target. The area sends "ParkOK" to its own object and posts the
 * complete or fail names through NotificationCenter. After success it stays idle until every
 * trigger is empty again.
 */
using UnityEngine;

public class ParkArea : MonoBehaviour {
	public ParkTriger[] Sides;
	public ParkTriger center;
	public GameObject parkareashow;
	public float angle;
	public float time;
	public float progress;
	public bool succeed;
	public bool hasShowWarning;

	/// <summary>
	/// Pass level must clear trash count is greater than zero,so it need check
	/// </summary>
	public bool clearTrashParkArea;

	/// <summary>
	/// This is the target's horizontal speed, used to judge whether it has stopped.
	/// </summary>
	float targetSpeed;
	public bool supportInverseParking = true;
	public GameObject parkinfo;//点亮动画信息
	public ParkInfo.ParkType parkType;
	public ParkInfo bar;
	public TrashmasterBehaviourControl trashmasterTarget;
	public float completeTime = 2;
	public string ParkCompleteSendMessge = "ParkComplete";
	public string ParkFailSendMessage = "ParkFail";
	// Use this for initialization
	void Awake()
	{
		// RecivedTrashmaster notifications set trashmasterTarget from their sender. If none has
		// arrived, the game rule's trashmaster is used when parking starts.
		NotificationCenter.DefaultCenter.AddObserver (this ,"RecivedTrashmaster");
	}
	public void RecivedTrashmaster(NotificationCenter.Notification note)
	{
		trashmasterTarget = (TrashmasterBehaviourControl)note.sender ;
	}
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
		// Once succeeded, the area waits until all side and center triggers are empty, then resets
		// so a vehicle can park again.
		if (succeed) {
			bool sidesTriggerClear = true;
			for(int i = 0; i < Sides.Length ; i++)
			{
				if(Sides[i].hitCount > 0)
				{
					sidesTriggerClear = false ;
				}
			}
			if(center.hitCount > 0)
			{
				sidesTriggerClear = false ;
			}
			if(sidesTriggerClear)
			{
				succeed = false ;
			}
			return ;
		}
		if (center.hitCount > 0 && succeed == false) {
			// Velocity is read from the Rigidbody on the root of the object that most recently
			// entered the center.
			Vector3 velocity = center.target.root.GetComponent<Rigidbody>().velocity;
			if (supportInverseParking == false) {
				//Get angle between target rotation and indicate rotation . decied to parking backward or forward .
				angle = Vector3.Angle (center.target.forward, this.transform.forward);
			} else {
				//Parking direction is ignored.
				angle = 0;
			}
			// Vertical motion is dropped, so only ground speed must fall below 0.1 to count as
			// stopped.
			velocity.y = 0;
			targetSpeed = velocity.magnitude;

	
			// Exactly four sides are tested here, so Sides must hold at least four entries.
			if (Sides [0].hitCount == 0 
				&& Sides [1].hitCount == 0 && Sides [2].hitCount == 0 && Sides [3].hitCount == 0 
				&& center.hitCount > 0 && targetSpeed < 0.1f && angle < 90) {
				if(trashmasterTarget == null)
				{
					trashmasterTarget = CarParkGameRule.single.trashmaster ;
				}

			// Clear-trash areas also require the trashmaster's current trash weight to be above
			// zero; other areas skip that test.
			if(clearTrashParkArea == false || trashmasterTarget.currentMissionInfo.trashmasterCurrentTrashWeightValue > 0)
			{
				if (bar == null) {
					if(parkinfo == null)
					{
						// The ParkInfo prefab is loaded from Resources once, and a bar instance is
						// created when progress first starts.
						parkinfo = (GameObject)Resources.Load("ParkInfo");
					}
					bar = Instantiate(parkinfo).GetComponent<ParkInfo>();
				} 

				time += Time.deltaTime;

				// time is clamped at completeTime. The area marker is hidden and brought back by
				// ResetShow after 5 seconds.
				if (time >= completeTime) {
					parkareashow.SetActive(false);
					Invoke("ResetShow",5);
					time = completeTime ;
					succeed = true ;
					if(bar != null)
						Destroy(bar.gameObject);
					
					//Post Notificaation
					this.gameObject.SendMessage ("ParkOK", center.target.gameObject, SendMessageOptions.DontRequireReceiver);
					if(string.IsNullOrEmpty(ParkCompleteSendMessge)==false)
					{
						NotificationCenter.DefaultCenter.PostNotification(this , ParkCompleteSendMessge);
					}
				}
				// The bar shows the progress computed at the end of the previous frame.
				bar.SetBar (progress);
				if (bar.targetParkType != parkType){
					bar.SetType (parkType);
				}

			}
			
			
			} else {
				
				// Failure is reported only if hold time had built up, meaning the vehicle started
				// parking and then touched a side, moved or faced wrong.
				if(time > 0)
				{
					//fail
					if(string.IsNullOrEmpty(ParkFailSendMessage)==false)
					{
						NotificationCenter.DefaultCenter.PostNotification(this , ParkFailSendMessage);
					}
				}
				
				time = 0 ;
				if(hasShowWarning)
				{
					hasShowWarning = false ;
				}
			}
			
			// For example, holding 1 second with completeTime 2 gives a progress of 0.5.
			progress = time / completeTime;
		} else {
			// With the center empty, any existing bar is hidden rather than destroyed.
			if (bar) {
				bar.Hide ();
			}
		}
	}
	void ResetShow()
	{
		parkareashow.SetActive (true);
	}


}
