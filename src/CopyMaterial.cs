/*
 * Editor context-menu tools. One copies the parent renderer's shared material onto this renderer.
 * The other, when useRheMateria is set, assigns _material to the MeshRenderer of the child named
 * sonName.
 */
using UnityEngine;

public class CopyMaterial : MonoBehaviour {

	public string sonName;

	public Material _material;
	public bool useRheMateria = true;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}

	[ContextMenu("CopyMaterialFromParent")] 
	public void CopyFatherMaterial() {
		// Assigning sharedMaterial makes both renderers use the same material asset, so editing it
		// changes both.
		this.transform.GetComponent<Renderer>().sharedMaterial = this.transform.parent.GetComponent<Renderer>().sharedMaterial;
	}

	[ContextMenu("SetSonMaterial")]
	public void SetSonMaterial() {
		if (useRheMateria) {
			GameObject child = this.transform.FindChild(sonName).gameObject;
			child.GetComponent<MeshRenderer>().material = _material;
		}
	}


}
