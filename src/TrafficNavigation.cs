/*
 * Builds routes over the scene's road splines and draws them on a minimap. AddNavigation asks
 * Route for a list of world points, which Draw turns into UI images under the map. Route builds a
 * graph from the control points of every spline in the scene, joining neighbours within a spline
 * and crossings between splines, then searches it for the shortest path. GetNearstPointTraffic
 * projects a position onto each leg between control points. Every call scans the scene's splines
 * again; nothing is cached between calls.
 */
using System;
using System.Collections.Generic;
using FluffyUnderware.Curvy;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Finds routes along the road splines of the scene (a spline runs through its control points in
/// child order; points of different splines lying close together are crossings) and draws them on a minimap.
/// </summary>
public class TrafficNavigation : MonoBehaviour
{
	[Serializable]
	public class MapNavigationPathConfigure
	{
		public MiniMap map;
		public Color color = Color.green;
		/// <summary>
		/// Height of each straight item; its width is the length of its leg.
		/// </summary>
		public float lineWidth = 4f;
		/// <summary>
		/// Width and height of each dot.
		/// </summary>
		public float dotSize = 8f;
	}

	// The route drawn on a map: one straight item per leg and one dot per corner.
	[Serializable]
	public class MapNavigation
	{
		public List<Image> straightItems = new List<Image>();
		public List<Image> dotItems = new List<Image>();
	}

	[Serializable]
	public class TargetNavigation
	{
		public Transform to;
		public MapNavigation mapNavigation = new MapNavigation();
	}

	public MapNavigationPathConfigure mapNavigationPathConfigure = new MapNavigationPathConfigure();
	public List<TargetNavigation> targetNavigationList = new List<TargetNavigation>();
	/// <summary>
	/// Points of different splines within this distance are joined. Points of the same spline are
	/// joined only to their neighbours, however close they are.
	/// </summary>
	public float crossingDistance = 2f;

	/// <summary>
	/// The nearest point on any road spline: returns the control point starting that stretch, with the
	/// point itself and its relative position (0..1) along the spline.
	/// </summary>
	public static CurvySplineSegment GetNearstPointTraffic(Vector3 position, out Vector3 nearest, out float tf)
	{
		CurvySplineSegment best = null;
		float bestDistance = float.MaxValue;
		// With no spline or no control point, the result is null, nearest stays the given position
		// and tf is 0.
		nearest = position;
		tf = 0f;
		foreach (CurvySpline spline in FindObjectsOfType<CurvySpline>())
		{
			List<CurvySplineSegment> points = ControlPoints(spline);
			float total = 0f;
			// The total is the length of the straight lines through the control points, not of the
			// curve.
			for (int i = 1; i < points.Count; i++)
			{
				total += Vector3.Distance(points[i - 1].transform.position, points[i].transform.position);
			}
			float walked = 0f;
			for (int i = 0; i < points.Count; i++)
			{
				Vector3 a = points[i].transform.position;
				// The last point gets a leg of zero length, so only the point itself is tested.
				Vector3 b = i + 1 < points.Count ? points[i + 1].transform.position : a;
				Vector3 ab = b - a;
				Vector3 ap = position - a;
				float length = ab.magnitude;
				// Projects the position onto the leg and clamps it to the leg. For a=(0,0,0),
				// b=(10,0,0) and position (4,3,0), t is 0.4 and onRoad is (4,0,0) at distance 3.
				// With walked 0 and total 20, tf is 4/20 = 0.2.
				float t = length > 0f ? Mathf.Clamp((ap.x * ab.x + ap.y * ab.y + ap.z * ab.z) / (length * length), 0f, 1f) : 0f;
				Vector3 onRoad = a + ab * t;
				float distance = Vector3.Distance(position, onRoad);
				// The strict comparison lets an earlier point win a tie.
				if (distance < bestDistance)
				{
					bestDistance = distance;
					best = points[i];
					nearest = onRoad;
					tf = total > 0f ? (walked + length * t) / total : 0f;
				}
				walked += length;
			}
		}
		return best;
	}

	/// <summary>
	/// Adds a route from one object to another and, for the map option, draws it on the configured map.
	/// </summary>
	public void AddNavigation(Transform from, Transform to, NavigationOption option)
	{
		TargetNavigation navigation = new TargetNavigation();
		navigation.to = to;
		MiniMap map = mapNavigationPathConfigure.map;
		// The route is added to the list whatever the option; only the map option draws it.
		if (option == NavigationOption.Map && map != null)
		{
			Draw(map, Route(from.position, to.position), navigation.mapNavigation);
		}
		targetNavigationList.Add(navigation);
	}

	static List<CurvySplineSegment> ControlPoints(CurvySpline spline)
	{
		List<CurvySplineSegment> points = new List<CurvySplineSegment>();
		for (int i = 0; i < spline.transform.childCount; i++)
		{
			CurvySplineSegment point = spline.transform.GetChild(i).GetComponent<CurvySplineSegment>();
			if (point != null)
			{
				points.Add(point);
			}
		}
		return points;
	}

	// The shortest way through the road network: start, the control points between the two nearest ones, end.
	List<Vector3> Route(Vector3 start, Vector3 end)
	{
		// Parallel lists indexed by node: its position, its spline's index and its neighbours.
		List<Vector3> nodes = new List<Vector3>();
		List<int> splineOf = new List<int>();
		List<List<int>> links = new List<List<int>>();
		CurvySpline[] splines = FindObjectsOfType<CurvySpline>();
		for (int s = 0; s < splines.Length; s++)
		{
			List<CurvySplineSegment> points = ControlPoints(splines[s]);
			for (int i = 0; i < points.Count; i++)
			{
				nodes.Add(points[i].transform.position);
				splineOf.Add(s);
				links.Add(new List<int>());
				if (i > 0)
				{
					// Since i > 0, the node before the new one belongs to the same spline.
					Link(links, nodes.Count - 2, nodes.Count - 1);
				}
			}
		}
		for (int i = 0; i < nodes.Count; i++)
		{
			for (int j = i + 1; j < nodes.Count; j++)
			{
				if (splineOf[i] != splineOf[j] && Vector3.Distance(nodes[i], nodes[j]) <= crossingDistance)
				{
					Link(links, i, j);
				}
			}
		}
		List<Vector3> route = new List<Vector3>();
		route.Add(start);
		// Both are -1 only when there are no nodes; the route is then just start and end.
		int first = Nearest(nodes, start);
		int last = Nearest(nodes, end);
		if (first >= 0)
		{
			// Dijkstra's algorithm, using a linear scan for the cheapest unfinished node.
			float[] cost = new float[nodes.Count];
			int[] previous = new int[nodes.Count];
			bool[] done = new bool[nodes.Count];
			for (int i = 0; i < nodes.Count; i++)
			{
				cost[i] = float.MaxValue;
				previous[i] = -1;
			}
			cost[first] = 0f;
			while (true)
			{
				int current = -1;
				for (int i = 0; i < nodes.Count; i++)
				{
					// Unreached nodes are skipped, so the loop ends when nothing left is
					// reachable.
					if (!done[i] && cost[i] < float.MaxValue && (current < 0 || cost[i] < cost[current]))
					{
						current = i;
					}
				}
				// Once the end node is the cheapest unfinished one, its cost can no longer drop.
				if (current < 0 || current == last)
				{
					break;
				}
				done[current] = true;
				foreach (int next in links[current])
				{
					float through = cost[current] + Vector3.Distance(nodes[current], nodes[next]);
					if (through < cost[next])
					{
						cost[next] = through;
						previous[next] = current;
					}
				}
			}
			// With no way between them, the route goes straight from the nearest road point.
			int index = cost[last] < float.MaxValue ? last : first;
			List<Vector3> path = new List<Vector3>();
			// Follows previous back to first, whose previous is -1. When index is first, the path
			// is that single node.
			for (; index >= 0; index = previous[index])
			{
				path.Insert(0, nodes[index]);
			}
			route.AddRange(path);
		}
		route.Add(end);
		// Drops points within 0.01 of the one before, as when start lies on a control point. Going
		// backward keeps removals from shifting indices still to be checked.
		for (int i = route.Count - 1; i > 0; i--)
		{
			if (Vector3.Distance(route[i], route[i - 1]) < 0.01f)
			{
				route.RemoveAt(i);
			}
		}
		return route;
	}

	static void Link(List<List<int>> links, int a, int b)
	{
		links[a].Add(b);
		links[b].Add(a);
	}

	static int Nearest(List<Vector3> nodes, Vector3 position)
	{
		int best = -1;
		for (int i = 0; i < nodes.Count; i++)
		{
			if (best < 0 || Vector3.Distance(nodes[i], position) < Vector3.Distance(nodes[best], position))
			{
				best = i;
			}
		}
		return best;
	}

	void Draw(MiniMap map, List<Vector3> route, MapNavigation items)
	{
		Transform parent = map.NavigationItemParent();
		float dot = mapNavigationPathConfigure.dotSize;
		for (int i = 0; i < route.Count; i++)
		{
			Vector2 point = map.WorldToMap(route[i]);
			items.dotItems.Add(Item("Dot", parent, point, new Vector2(dot, dot), 0f));
			if (i + 1 < route.Count)
			{
				Vector2 leg = map.WorldToMap(route[i + 1]) - point;
				// Vector3.Angle gives an unsigned 0..180 degrees, and the sign of leg.y extends it
				// to -180..180. A leg of (0,-5) gives -90.
				float angle = Vector3.Angle(Vector3.right, new Vector3(leg.x, leg.y, 0f)) * (leg.y < 0f ? -1f : 1f);
				// Each straight is centred on the midpoint of its leg, so it spans both ends.
				items.straightItems.Add(Item("Straight", parent, point + leg * 0.5f, new Vector2(leg.magnitude, mapNavigationPathConfigure.lineWidth), angle));
			}
		}
	}

	Image Item(string itemName, Transform parent, Vector2 position, Vector2 size, float angle)
	{
		GameObject item = new GameObject(itemName);
		Image image = item.AddComponent<Image>();
		// Passing false keeps the new item in the parent's local space, so the anchored position
		// is a position on the map.
		item.transform.SetParent(parent, false);
		image.color = mapNavigationPathConfigure.color;
		image.rectTransform.sizeDelta = size;
		image.rectTransform.anchoredPosition = position;
		image.rectTransform.localEulerAngles = new Vector3(0f, 0f, angle);
		return image;
	}
}
