using System;
using UnityEngine;

/// <summary>
/// A named anchor on a vehicle where the camera is parented for an action view.
/// </summary>
[Serializable]
public class SpecialView
{
	public string name;
	public Transform targetTransform;
}
