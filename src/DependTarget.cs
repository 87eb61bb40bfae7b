using UnityEngine;

/// <summary>
/// Update reads dependActive but takes no action on it.
/// </summary>
public class DependTarget : MonoBehaviour {

	public bool dependActive = false;
	public GameObject targetGameobject;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (dependActive) {
		}
	}
}
