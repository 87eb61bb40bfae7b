using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The camera rig: it follows the target of the current named view, easing its heading and height.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
	public List<SmoothFollowData> cameraList = new List<SmoothFollowData>();
	public SmoothFollowData nowFollowData;
	// Followed by views that have no target of their own; when unset, the vehicle being driven.
	public Transform target;

	// The name of the view in use, so callers can tell which view is showing.
	public new string name
	{
		get { return nowFollowData != null ? nowFollowData.name : base.name; }
	}

	public void ChangeCameraByName(string viewName)
	{
		SmoothFollowData data = Find(viewName);
		if (data == null)
		{
			Debug.LogWarning("SmoothFollow: no camera view " + viewName);
			return;
		}
		nowFollowData = data;
	}

	/// <summary>
	/// Replaces the values of the view with the same name (adding it when missing) and gives it a target.
	/// </summary>
	public void OverrideCamera(SmoothFollowData data, Transform newTarget)
	{
		SmoothFollowData copy = data.Copy();
		copy.singleTarget = newTarget;
		SmoothFollowData old = Find(data.name);
		if (old == null)
		{
			cameraList.Add(copy);
			return;
		}
		cameraList[cameraList.IndexOf(old)] = copy;
		if (nowFollowData == old)
		{
			nowFollowData = copy;
		}
	}

	void LateUpdate()
	{
		UpdateCamera(false);
	}

	/// <summary>
	/// Moves the rig toward the view's place behind the target; immediate puts it there at once.
	/// </summary>
	public void UpdateCamera(bool immediate)
	{
		if (nowFollowData == null)
		{
			return;
		}
		Transform followed = nowFollowData.singleTarget != null ? nowFollowData.singleTarget : target;
		if (followed == null && CarParkGameRule.single != null && CarParkGameRule.single.userCar != null)
		{
			followed = CarParkGameRule.single.userCar.transform;
		}
		if (followed == null)
		{
			return;
		}
		float wantedYaw = followed.eulerAngles.y;
		float wantedHeight = followed.position.y + nowFollowData.height;
		float yaw = wantedYaw;
		float height = wantedHeight;
		if (!immediate)
		{
			yaw = transform.eulerAngles.y;
			float delta = ((wantedYaw - yaw) % 360f + 540f) % 360f - 180f;
			yaw += delta * Step(nowFollowData.rotationDamping);
			height = Mathf.Lerp(transform.position.y, wantedHeight, Step(nowFollowData.heightDamping));
		}
		Quaternion heading = Quaternion.Euler(0f, yaw, 0f);
		Vector3 position = followed.position - heading * Vector3.forward * nowFollowData.distance;
		position.y = height;
		transform.position = position;
		transform.rotation = Quaternion.Euler(nowFollowData.pitch, yaw, 0f);
	}

	float Step(float damping)
	{
		return damping <= 0f ? 1f : Mathf.Clamp(damping * Time.deltaTime, 0f, 1f);
	}

	SmoothFollowData Find(string viewName)
	{
		for (int i = 0; i < cameraList.Count; i++)
		{
			if (cameraList[i] != null && cameraList[i].name == viewName)
			{
				return cameraList[i];
			}
		}
		return null;
	}
}
