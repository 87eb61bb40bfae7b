using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The special camera anchors a vehicle offers, looked up by view name.
/// </summary>
public class SpecialCameraView : MonoBehaviour
{
	public List<SpecialView> specialViews = new List<SpecialView>();

	/// <summary>
	/// Returns the view with this name that has an anchor, or null when the vehicle offers none.
	/// </summary>
	public SpecialView SetSpecialView(string viewName)
	{
		for (int i = 0; i < specialViews.Count; i++)
		{
			SpecialView view = specialViews[i];
			if (view != null && view.name == viewName && view.targetTransform != null)
			{
				return view;
			}
		}
		return null;
	}
}
