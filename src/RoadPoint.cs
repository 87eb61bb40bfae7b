using UnityEngine;

public class RoadPoint : MonoBehaviour {

	public RoadPoint next ;
	// Use this for initialization
	void Start () {
		// Road points are editor-only markers and are removed at runtime.
		Destroy (this.gameObject);


	}
	void LoadCar()
	{
		
	}
	// Update is called once per frame
	void Update () {

	}
	void OnDrawGizmos()
	{
	}
	void OnTriggerEnter(Collider other)
	{
		// On overlap, the other point is merged: its link is taken over and it is destroyed.
		if (next == null && other.GetComponent<RoadPoint>()) {
			next = other.GetComponent<RoadPoint> ().next ;
			Destroy (other.gameObject);
		}
	}
}
