using UnityEngine;

/// <summary>
/// This component has no behaviour in the shown code.
/// </summary>
public class Fwindow : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
