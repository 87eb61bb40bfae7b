using UnityEngine;
using System.Collections;

public class RideTriger : MonoBehaviour {
	public GameObject car ;
	public bool havePeople ;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(havePeople && Input.GetKeyDown (KeyCode.V))
		{
			// With someone inside, V rides and C gets off; both fade first, then call DoRide or
			// DoUnRide by message.
			FadeEffect.DoFade(1,this.gameObject,"DoRide",0);
			DarkTonic.MasterAudio.MasterAudio.PlaySound ("Ride");
		}
		if(havePeople && Input.GetKeyDown (KeyCode.C))
		{
			FadeEffect.DoFade(1,this.gameObject,"DoUnRide",0);
			DarkTonic.MasterAudio.MasterAudio.PlaySound ("Ride");
		}
	}
	void DoUnRide()
	{
		Hashtable ht = new Hashtable ();
		ht.Add ("RideCar" , this);
		if(car.GetComponent<VehicleController>()){
			car.GetComponent<VehicleController>().isCanUse = false;
		}
		NotificationCenter.DefaultCenter.PostNotification (this, "UnRideCar", ht);
	}
	void DoRide()
	{
		// Unlike DoUnRide, this assumes the car has a VehicleController.
		car.GetComponent<VehicleController>().isCanUse = true;
		Hashtable ht = new Hashtable ();
		ht.Add ("RideCar" , this);
		NotificationCenter.DefaultCenter.PostNotification (this, "RideCar", ht);
	}
	void OnTriggerEnter(Collider other)
	{
		havePeople = true ;
	}
	void OnTriggerExit(Collider other)
	{
		havePeople = false ;
	}
}
