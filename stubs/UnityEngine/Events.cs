// Stand-in for the Unity engine: UnityEvent and UnityAction (runtime listeners only).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	// Serializable so that a clone gets its own event; runtime listeners are not copied, as in Unity.
	[Serializable]
	public abstract class UnityEventBase
	{
		[NonSerialized] private List<Delegate> listeners;

		protected List<Delegate> Listeners { get { return listeners ?? (listeners = new List<Delegate>()); } }

		protected void Add(Delegate call) { if (call != null) Listeners.Add(call); }
		protected void Remove(Delegate call) { int i = Listeners.LastIndexOf(call); if (i >= 0) listeners.RemoveAt(i); }
		public void RemoveAllListeners() { listeners?.Clear(); }
		// A copy, so that a listener may add or remove listeners while the event runs.
		protected Delegate[] Snapshot() { return listeners == null ? Array.Empty<Delegate>() : listeners.ToArray(); }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) => Add(call);
		public void RemoveListener(UnityAction call) => Remove(call);
		public void Invoke() { foreach (var d in Snapshot()) ((UnityAction)d)(); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) => Add(call);
		public void RemoveListener(UnityAction<T0> call) => Remove(call);
		public void Invoke(T0 arg0) { foreach (var d in Snapshot()) ((UnityAction<T0>)d)(arg0); }
	}
}
