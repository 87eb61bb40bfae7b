/*
 * On Awake, puts replaceObj in this object's place, under the same parent, and then destroys this
 * object.
 */
using UnityEngine;
using ExtensityMethodLibrary;

public class Replace : MonoBehaviour {

	public GameObject replaceObj;

	void Awake()
	{
		ReplaceObject ();
	}

	[ContextMenu("ReplaceObject")]
	public void ReplaceObject()
	{
		Debug.Log ("xdcfds");
		// y is set to 0 before instantiating, so the replacement sits at ground height with the
		// same x, z and rotation.
		this.transform.position = new Vector3 (this.transform.position.x, 0, this.transform.position.z);
		GameObject replacement = Instantiate (replaceObj, this.transform.position, this.transform.rotation);
		replacement.transform.parent = this.transform.parent;
		ExtensityMethod.DestroyObject (this.gameObject);
	}
}
