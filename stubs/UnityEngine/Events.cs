// Stand-in for the Unity engine: UnityEvent and UnityAction (runtime listeners only).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	// Serializable so that a clone gets its own event; runtime listeners are not copied, as in Unity.
	[Serializable]
	public class UnityEvent
	{
		[NonSerialized] private List<UnityAction> listeners;

		public void AddListener(UnityAction call) { if (call != null) (listeners ?? (listeners = new List<UnityAction>())).Add(call); }
		public void RemoveAllListeners() { listeners?.Clear(); }
		// Over a copy, so that a listener may add or remove listeners while the event runs.
		public void Invoke() { if (listeners != null) foreach (UnityAction d in listeners.ToArray()) d(); }
	}
}
