/*
 * Editor context-menu helpers. One logs the angle between the forward directions of the two
 * assigned objects, followed by each object's Euler angles. Another logs this object's position.
 * Two more show or hide the UITween entry keyed "debug".
 */
using UnityEngine;
using eeGames.Widget;

public class AngleTest : MonoBehaviour {

	public GameObject gameobject1;
	public GameObject gaemobject2;


	
	[ContextMenu("GetAngle")]
	public void GetAngle() {
		// Vector3.Angle gives an unsigned angle in degrees from 0 to 180, so the log does not say
		// which way one object is turned from the other.
		Debug.Log (Vector3.Angle (gameobject1.transform.forward, gaemobject2.transform.forward));

		Debug.Log (new Vector3 (gaemobject2.transform.eulerAngles.x, gaemobject2.transform.eulerAngles.y, gaemobject2.transform.eulerAngles.z));

		Debug.Log (new Vector3 (gameobject1.transform.eulerAngles.x, gameobject1.transform.eulerAngles.y, gameobject1.transform.eulerAngles.z));
	}

	public void GetAngle2() {
		if (Vector3.Angle(gameobject1.transform.position,gaemobject2.transform.position) > 90) {

		}
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	[ContextMenu("getTransform")]
	public void GetTransform() {
		Debug.Log (this.transform.position);
	}

	[ContextMenu("show")]
	public void Show() {
		eeGames.Widget.UITween.ShowTween ("debug",true);
	}

	[ContextMenu("hide")]
	public void Hide() {
		eeGames.Widget.UITween.HideTween ("debug",true);
	}


}
