using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Marks an object on the active minimap (and on the career map when there is one) while it is enabled.
/// </summary>
public class MiniMapPoint : MonoBehaviour
{
	public enum MiniPointType
	{
		Player,
		GarbageCan,
		Station
	}

	public MiniPointType type;
	public Sprite pointSptite;
	public float width = 20f;
	public float height = 20f;
	public Color uiColor = Color.white;
	// The icon on the active minimap and the icon on the career map.
	public Image inMiniMapUI;
	public Image inNewMap;

	MiniMap nowMap;
	bool started;

	void Start()
	{
		started = true;
		NotificationCenter.DefaultCenter.AddObserver(this, "AddToAnotherMap");
		Register();
	}

	void OnEnable()
	{
		// Before Start the map may not be awake yet; Start registers then.
		if (started)
		{
			Register();
		}
	}

	void OnDisable()
	{
		if (nowMap != null)
		{
			nowMap.RemovePoint(this);
		}
		nowMap = null;
		CareerUIManaget career = CareerMap();
		if (career != null)
		{
			career.RemovePoint(this);
		}
	}

	// Posted when the shown minimap changes: the point moves to the new one.
	void AddToAnotherMap(NotificationCenter.Notification note)
	{
		if (enabled && gameObject.activeInHierarchy)
		{
			Register();
		}
	}

	void Register()
	{
		if (MiniMap.single != null)
		{
			if (nowMap != null && nowMap != MiniMap.single)
			{
				nowMap.points.Remove(this);
			}
			nowMap = MiniMap.single;
			nowMap.AddPoint(this);
		}
		CareerUIManaget career = CareerMap();
		if (career != null)
		{
			career.AddPoint(this);
		}
	}

	static CareerUIManaget CareerMap()
	{
		CarParkGameRule rule = CarParkGameRule.single;
		if (rule == null || rule.uiManager == null || rule.uiManager.minimapParent == null)
		{
			return null;
		}
		return rule.uiManager;
	}
}
