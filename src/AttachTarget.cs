/*
 * While isAttachActive is set, this object's own Image is toggled each frame. Normally it shows
 * when either attachTarget object is active; with isReturn set, it shows only while targetImage is
 * hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttachTarget : MonoBehaviour {
	public bool isAttachActive = false;
	public bool isReturn = false;
	public GameObject attachTarget;
	public Image targetImage;

	public GameObject attachTarget2;

	public Image BG;
	// Use this for initialization
	void Start () {
		// Start replaces whatever BG held with the Image on this object, so BG cannot point at
		// another image.
		BG = this.gameObject.GetComponent<Image>();
	}
	
	// Update is called once per frame
	void Update () {
		if (isAttachActive) {
			if (!isReturn) {
				BG.enabled = attachTarget.activeSelf||attachTarget2.activeSelf;
			}else {
				BG.enabled = !targetImage.enabled;
			}
		}
	}

	[ContextMenu("testactive")]
	public void TestActiveSelf() {
		Debug.Log (attachTarget.activeSelf);
		Debug.Log (attachTarget2.activeSelf);
	}
}
