using UnityEngine;
using UnityEngine.UI;

public class FillLerp : MonoBehaviour {

	public Image image;
	public float targetValue;
	public float changeSpeed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Eases toward the target by a frame-rate-dependent fraction in scaled time, so it stops
		// while the game is paused.
		image.fillAmount = Mathf.Lerp(image.fillAmount,targetValue,changeSpeed*Time.deltaTime);
	}
}
