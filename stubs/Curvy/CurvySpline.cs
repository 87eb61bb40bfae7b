// Stand-in for the Curvy spline asset: a spline is the polyline through its child control points.
using System.Collections.Generic;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    public class CurvySpline : MonoBehaviour
    {
        // The control points in child order.
        List<CurvySplineSegment> ControlPoints()
        {
            var list = new List<CurvySplineSegment>();
            for (int i = 0; i < transform.childCount; i++)
            {
                var seg = transform.GetChild(i).GetComponent<CurvySplineSegment>();
                if (seg != null) list.Add(seg);
            }
            return list;
        }

        // Direction (normalized) at relative position tf (0..1) along the polyline.
        public Vector3 GetTangent(float tf)
        {
            var pts = ControlPoints();
            if (pts.Count < 2) return transform.forward;
            float total = 0f;
            for (int i = 1; i < pts.Count; i++) total += Vector3.Distance(pts[i - 1].transform.position, pts[i].transform.position);
            float at = Mathf.Clamp01(tf) * total;
            for (int i = 1; i < pts.Count; i++)
            {
                Vector3 a = pts[i - 1].transform.position, b = pts[i].transform.position;
                float len = Vector3.Distance(a, b);
                if (len > 0f && (at <= len || i == pts.Count - 1)) return (b - a) / len;
                at -= len;
            }
            return transform.forward;
        }
    }

    public class CurvySplineSegment : MonoBehaviour
    {
        public CurvySpline Spline => transform.parent != null ? transform.parent.GetComponent<CurvySpline>() : null;
    }
}
