/*
 * Each frame turns the object toward the main camera. The vertical part of the direction is scaled
 * by offsetY first, so 0.5 halves how far the object tilts up or down.
 */
using UnityEngine;

public class FaceCamera : MonoBehaviour {
	public float offsetY = 0.5f;
	public bool isUseFace = true;
	// Update is called once per frame
	void Update () {
		if (isUseFace) {
			Vector3 wordForward = Camera.main.transform.position - gameObject.transform.position;

			Vector3 newCameraForward = new Vector3(wordForward.x,wordForward.y * offsetY,wordForward.z).normalized;
			gameObject.transform.forward = newCameraForward;

		}
	}

	[ContextMenu("getcamera")]
	public void GetCamera() {
	
	}

}
