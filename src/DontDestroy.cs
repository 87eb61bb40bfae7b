/*
 * Keeps its GameObject alive across scene loads, marking it again on each enable.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour {

	void OnEnable () {
	
		DontDestroyOnLoad(gameObject);

	}
}
