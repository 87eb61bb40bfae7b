using System;
using UnityEngine;

/// <summary>
/// One named view of the follow camera: where it sits relative to its target and how fast it catches up.
/// </summary>
[Serializable]
public class SmoothFollowData
{
	public string name;
	public Transform singleTarget;
	// Behind the target along its heading (negative is in front), and above it.
	public float distance = 10f;
	public float height = 5f;
	// Downward tilt of the camera in degrees.
	public float pitch = 15f;
	// Catch-up speeds; 0 or less snaps at once.
	public float heightDamping = 2f;
	public float rotationDamping = 3f;

	public SmoothFollowData Copy()
	{
		return (SmoothFollowData)MemberwiseClone();
	}
}
