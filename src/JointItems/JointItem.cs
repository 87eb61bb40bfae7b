namespace JointItems
{
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// One joint of a rig (an arm, a piston...). Its value is the component of actionCurrentValue
	/// along valueAxis; subclasses apply actionCurrentValue to itemRoot. After a change the
	/// connected items are refreshed so they follow.
	/// </summary>
	public class JointItem : MonoBehaviour
	{
		public Transform itemRoot;
		public Vector3 valueAxis = Vector3.forward;
		public Vector3 actionCurrentValue;
		public List<JointItem> connectedItems = new List<JointItem>();
		private bool isFreshing;

		protected virtual void Awake()
		{
			if (itemRoot == null)
				itemRoot = transform;
		}

		public virtual void Reset()
		{
			itemRoot = transform;
		}

		// Subclasses read the joint's present state into actionCurrentValue before this.
		public virtual void Init()
		{
			FreshConnectedItem();
		}

		public virtual void FreshItem()
		{
			FreshConnectedItem();
		}

		public float GetCurrentValue()
		{
			return Vector3.Dot(actionCurrentValue, valueAxis.normalized);
		}

		public virtual void SetCurrentValue(float value)
		{
			actionCurrentValue += valueAxis.normalized * (value - GetCurrentValue());
		}

		public void FreshConnectedItem()
		{
			// Guards against items connected in a loop.
			if (isFreshing)
				return;
			isFreshing = true;
			for (int i = 0; i < connectedItems.Count; i++)
			{
				if (connectedItems[i] != null && connectedItems[i] != this)
					connectedItems[i].FreshItem();
			}
			isFreshing = false;
		}

		// A point in itemRoot's local space, measured in unscaled units.
		public void LocalScalePositionToNormalScale(ref Vector3 position)
		{
			position = Vector3.Scale(position, itemRoot.localScale);
		}
	}
}
