/*
 * Applies a car's saved paint, decal and wheel textures and its top speed from the game data
 * record named CarName. Start paints the surfaces, subscribes to "FreashPartyBusSurface"
 * notifications so later changes repaint it, and sets the RCC controller's max speed. Editor menu
 * items swap wheel meshes and materials, or sort both lists by name so their indexes line up.
 */
using UnityEngine;
using GameDataEditor;
using System;
using System.Collections.Generic;
using UnityEngine.Serialization;

public class PartyBus : MonoBehaviour {
	public string CarName = "car1";
	public Material body;
	public Material wheel;

	/// <summary>
	/// {0} is filled with a part's resouce field to form a Resources path under CarTex.
	/// </summary>
	static string texResourcePath = "CarTex/{0}";
	static string texPropertyName = "_MainTex";

	public List<Mesh> wheelMeshes; 
	public List<Material> wheelMaterial;
	public GameObject[] wheels; 

	// Use this for initialization
	void Start () {
		FreashPartyBusSurface ();
		NotificationCenter.DefaultCenter.AddObserver (this, "FreashPartyBusSurface");
		SetSpeed ();
	}

	public void SetSpeed()
	{
		if(this.gameObject.GetComponent<RCCCarControllerV2>()!=null)
		{
			GDECarData carData;
			Main.Sington().GetGameDate().TryGetCustom(CarName , out carData);
			// Max speed is the base plus the per-level bonus times the level; speed 100, addspeed
			// 5 and nowLevel 2 give 110.
			if (carData != null)
				this.gameObject.GetComponent<RCCCarControllerV2>().maxspeed = carData.speed + (carData.addspeed * carData.nowLevel);
		}
	}

	public void FreashPartyBusSurface()
	{
		GDECarData carData;
		Main.Sington ().GetGameDate ().TryGetCustom (CarName, out carData);

		if (carData != null) {
			Texture paint = (Texture)Resources.Load (string.Format (texResourcePath, carData.nowpaint.resouce));
			// Paint goes into the body's main texture and the image into its "_Detail" texture.
			body.SetTexture (texPropertyName, paint);

			Texture image = (Texture)Resources.Load (string.Format (texResourcePath, carData.nowimage.resouce));
			body.SetTexture ("_Detail", image);

			Texture wheelTexture = (Texture)Resources.Load (string.Format (texResourcePath, carData.nowwheel.resouce));
			wheel.SetTexture (texPropertyName, wheelTexture);

		}

	}
	//change wheel .
	public void ChangeWheel(int index)
	{
		for (int i = 0; i < wheels.Length; i++) {
			MeshFilter mf = (MeshFilter)wheels [i].GetComponent (typeof(MeshFilter));
			// One index selects from both lists, so wheelMeshes and wheelMaterial must have the
			// same length and matching order.
			mf.mesh = wheelMeshes [index];

			MeshRenderer mr = (MeshRenderer)wheels [i].GetComponent (typeof(MeshRenderer));
			mr.sharedMaterial = wheelMaterial [index];
		}
	}
	[ContextMenu("fandom")]
	public void ChangeWheelRandom()
	{
		// Random.Range with int bounds excludes the upper bound, so any index from 0 to Count-1
		// can be chosen.
		int index = UnityEngine.Random.Range (0, wheelMeshes.Count);
		for (int i = 0; i < wheels.Length; i++) {
			MeshFilter mf = (MeshFilter)wheels [i].GetComponent (typeof(MeshFilter));
			mf.mesh = wheelMeshes [index];

			MeshRenderer mr = (MeshRenderer)wheels [i].GetComponent (typeof(MeshRenderer));
			mr.sharedMaterial = wheelMaterial [index];
		}
	}


	[ContextMenu("sort")]
	public void Sort()
	{
		// Both lists are sorted by name so that a mesh and its material share an index.
		wheelMeshes.Sort (new Comparison<Mesh> (delegate(Mesh x, Mesh y) {
			return x.name.CompareTo (y.name);
		}));
		wheelMaterial.Sort (new Comparison<Material> (delegate(Material x , Material y) {
			return x.name.CompareTo (y.name);
		}));
	}
}
