using FluffyUnderware.Curvy;
using UnityEngine;

/// <summary>
/// While enabled, drives the car along its road spline: it heads for the target control point and,
/// on reaching it, takes the next point of the spline, stopping after the last one.
/// </summary>
public class NpcCar : MonoBehaviour
{
	public CurvySplineSegment target;
	public float speed = 8f;

	void Update()
	{
		if (target == null)
		{
			return;
		}
		Vector3 to = target.transform.position - transform.position;
		float step = speed * Time.deltaTime;
		if (to.magnitude <= step)
		{
			transform.position = target.transform.position;
			target = NextPoint(target);
			return;
		}
		transform.rotation = Quaternion.LookRotation(to);
		transform.position += to.normalized * step;
	}

	static CurvySplineSegment NextPoint(CurvySplineSegment point)
	{
		Transform spline = point.transform.parent;
		if (spline == null)
		{
			return null;
		}
		bool passed = false;
		for (int i = 0; i < spline.childCount; i++)
		{
			Transform child = spline.GetChild(i);
			if (passed && child.GetComponent<CurvySplineSegment>() != null)
			{
				return child.GetComponent<CurvySplineSegment>();
			}
			passed = passed || child == point.transform;
		}
		return null;
	}
}
