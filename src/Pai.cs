using UnityEngine;
using DG.Tweening;

public class Pai : MonoBehaviour {
	public Material mat;
	static bool show = true;
	// Use this for initialization
	void Start () {
		mat = this.GetComponent<Renderer> ().material;
		// Pulses the tint from its own colour to half grey and back every 0.8 s, forever.
		mat.DOColor (Color.white * 0.5f, 0.8f).SetLoops(-1,LoopType.Yoyo).SetEase(Ease.InOutSine);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnDrawGizmos()
	{
		if(show)
		{
			Gizmos.color = Color.yellow;
			Gizmos.DrawSphere (this.transform.position, 5);
		}
	}
}
