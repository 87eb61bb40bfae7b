using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A map of the scene seen from above: world X/Z plus an offset, times a scale, is the map position.
/// The active map is MiniMap.single; points register with it and get an icon on it.
/// </summary>
public class MiniMap : MonoBehaviour
{
	public static MiniMap single;

	public List<MiniMapPoint> points = new List<MiniMapPoint>();
	// Where point icons go, and where route items go (the point root when unset).
	public RectTransform pointParent;
	public Transform navigationParent;
	public Vector2 centerOffset;
	public float mapScale = 1f;

	void OnEnable()
	{
		single = this;
	}

	void OnDisable()
	{
		if (single == this)
		{
			single = null;
		}
	}

	public Transform NavigationItemParent()
	{
		return navigationParent != null ? navigationParent : PointParent();
	}

	public Vector2 WorldToMap(Vector3 world)
	{
		return new Vector2((world.x + centerOffset.x) * mapScale, (world.z + centerOffset.y) * mapScale);
	}

	/// <summary>
	/// Gives the point an icon built from its sprite, size and color; a point already shown stays as it is.
	/// </summary>
	public void AddPoint(MiniMapPoint point)
	{
		if (points.Contains(point) && point.inMiniMapUI != null)
		{
			return;
		}
		if (point.inMiniMapUI != null)
		{
			Destroy(point.inMiniMapUI.gameObject);
		}
		GameObject icon = new GameObject(point.gameObject.name);
		Image image = icon.AddComponent<Image>();
		icon.transform.SetParent(PointParent(), false);
		image.sprite = point.pointSptite;
		image.color = point.uiColor;
		image.rectTransform.sizeDelta = new Vector2(point.width, point.height);
		point.inMiniMapUI = image;
		if (!points.Contains(point))
		{
			points.Add(point);
		}
		Place(point);
	}

	public void RemovePoint(MiniMapPoint point)
	{
		points.Remove(point);
		if (point.inMiniMapUI != null)
		{
			Destroy(point.inMiniMapUI.gameObject);
			point.inMiniMapUI = null;
		}
	}

	void LateUpdate()
	{
		for (int i = points.Count - 1; i >= 0; i--)
		{
			if (points[i] == null)
			{
				points.RemoveAt(i);
			}
			else
			{
				Place(points[i]);
			}
		}
	}

	// Icons follow their point's position and heading.
	void Place(MiniMapPoint point)
	{
		if (point.inMiniMapUI == null)
		{
			return;
		}
		point.inMiniMapUI.rectTransform.anchoredPosition = WorldToMap(point.transform.position);
		point.inMiniMapUI.rectTransform.localEulerAngles = new Vector3(0f, 0f, -point.transform.eulerAngles.y);
	}

	Transform PointParent()
	{
		return pointParent != null ? pointParent : transform;
	}
}
