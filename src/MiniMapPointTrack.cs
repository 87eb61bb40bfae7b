/*
 * Pins a UI RectTransform onto the minimap icon of a chosen scene point. The first matching point
 * of targetMapType is searched for and cached. Its icon position is then copied once at Start, or
 * every frame when alwayTrack is set.
 */
using UnityEngine;

public class MiniMapPointTrack : MonoBehaviour {
    public string keyWord;
    public MiniMapPoint.MiniPointType targetMapType;
    public bool alwayTrack;

    public MiniMap sceneMiniMap;
    public MiniMapPoint targetMiniMapPoint;
    public RectTransform currentTransform;
    public Vector3 targetPosition;
	// Use this for initialization
	void Start () {
        sceneMiniMap = FindObjectOfType<MiniMap>();
	    TrackMapPoint();
	}
	
	void Update () {
        if (alwayTrack)
        {
            TrackMapPoint();
        }
	}
    public void TrackMapPoint()
    {
        if (sceneMiniMap == null)
        {
            return;
        }
        if (targetMiniMapPoint == null)
        {
            // The loop does not stop at a match, so the last matching point wins. An empty keyWord
            // matches every point of the type.
            for (int i = 0; i < sceneMiniMap.points.Count; i++)
            {
               if(sceneMiniMap.points[i].type == targetMapType)
               { 
                   if (string.IsNullOrEmpty(keyWord) || sceneMiniMap.points[i].gameObject.name.Contains(keyWord))
                   {
                       targetMiniMapPoint = sceneMiniMap.points[i];
                   }
               }
            }
        
        }

        if (targetMiniMapPoint != null)
        {
            targetPosition = targetMiniMapPoint.inMiniMapUI. rectTransform.position;
            // Keeps this object's own z, so only x and y follow the icon.
            targetPosition.z =currentTransform.position.z;
            currentTransform.position = targetPosition;
        }

    }
}
