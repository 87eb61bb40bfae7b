using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Walks its object through the path points in order at a steady speed, facing the way it goes.
/// </summary>
public class PathWalker : MonoBehaviour
{
	public List<Transform> points = new List<Transform>();
	public float speed = 5f;
	public int nowIndex;

	void Update()
	{
		if (nowIndex >= points.Count)
		{
			return;
		}
		if (points[nowIndex] == null)
		{
			nowIndex++;
			return;
		}
		Vector3 to = points[nowIndex].position - transform.position;
		float step = speed * Time.deltaTime;
		if (to.magnitude <= step)
		{
			transform.position = points[nowIndex].position;
			nowIndex++;
			return;
		}
		transform.rotation = Quaternion.LookRotation(to);
		transform.position += to.normalized * step;
	}
}
