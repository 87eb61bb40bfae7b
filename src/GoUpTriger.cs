using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;

public class GoUpTriger : MonoBehaviour {

	public GameObject car;
	public bool havePeople = false;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// While someone is inside the trigger, V boards and C leaves, each after a one second fade
		// that calls the named method by message.
		if(havePeople && Input.GetKeyDown (KeyCode.V))
		{
			FadeEffect.DoFade(1.0f, gameObject, "DoRide");
			MasterAudio.PlaySound("Ride");
		}
		if(havePeople && Input.GetKeyDown (KeyCode.C))
		{
			FadeEffect.DoFade(1.0f, gameObject, "DoUnRide");
			MasterAudio.PlaySound("Ride");
		}
	}


	/// <summary>
	/// Disables the vehicle and posts this trigger as RideCar so listeners know which one was left.
	/// </summary>
	void DoUnRide()
	{
		car.GetComponent<VehicleController>().isCanUse = false;
		
		Hashtable table = new Hashtable();
		table.Add("RideCar", this);
		
		NotificationCenter.DefaultCenter.PostNotification(this, "UnRideCar", table);
	}
	
	void DoRide()
	{
		car.GetComponent<VehicleController>().isCanUse = true;

		Hashtable table = new Hashtable();
		table.Add("RideCar", this);
		
		NotificationCenter.DefaultCenter.PostNotification(this, "RideCar", table);
	}

	/// <summary>
	/// Any collider sets the flag, and any exit clears it even if others remain.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		havePeople = true;
	}
	
	void OnTriggerExit(Collider other) {
		havePeople = false;
	}

}
