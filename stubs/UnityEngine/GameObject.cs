// Stand-in for the Unity engine: GameObject (active state, components, lookup, messages).
using System;
using System.Collections.Generic;
using System.Linq;
using Stubs;

namespace UnityEngine
{
	/// <summary>
	/// Keeps a game object's components, active flag and transform, and hands refreshes,
	/// registration and message calls to Engine. Tag and layer take any value here, while Unity
	/// rejects a tag that is not defined and a layer outside 0 to 31.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_Active = true;
		internal bool isAsset, silent, keepOnLoad;

		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			isAsset = Engine.building > 0;
			m_Transform = new Transform();
			Attach(m_Transform);
			Engine.objects.Add(this);
		}

		public Transform transform => m_Transform;
		public GameObject gameObject => this;
		public bool activeSelf => m_Active;
		public bool activeInHierarchy
		{
			get { for (Transform t = m_Transform; t != null; t = t.m_Parent) if (!t.m_GameObject.m_Active) return false; return true; }
		}
		internal bool InScene => !destroyed && !isAsset;

		public void SetActive(bool value)
		{
			if (m_Active == value || destroyed) return;
			m_Active = value;
			Engine.Refresh(this);
		}

		internal void Attach(Component c)
		{
			c.m_GameObject = this;
			components.Add(c);
		}

		// Replaces the plain Transform by a RectTransform, keeping place and hierarchy.
		internal void SwapTransform(RectTransform rt)
		{
			Transform old = m_Transform;
			rt.m_GameObject = this;
			rt.CopyPlace(old);
			components[components.IndexOf(old)] = rt;
			m_Transform = rt;
			old.destroyed = true;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(RectTransform) && !(m_Transform is RectTransform))
			{
				SwapTransform(new RectTransform());
				return m_Transform;
			}
			if (typeof(Transform).IsAssignableFrom(componentType)) return componentType.IsInstanceOfType(m_Transform) ? m_Transform : null;
			if (componentType.IsAbstract || !typeof(Component).IsAssignableFrom(componentType))
			{
				Debug.LogError("AddComponent asking for invalid type " + componentType.Name);
				return null;
			}
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (req.type != null && GetComponent(req.type) == null) AddComponent(req.type);
			Component c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			if (c is Behaviour b) Engine.UpdateState(b);
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(false).FirstOrDefault();
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(m_Transform, includeInactive, list);
			return list.ToArray();
		}
		public void GetComponentsInChildren<T>(List<T> results) { results.Clear(); Collect(m_Transform, false, results); }

		static void Collect<T>(Transform t, bool includeInactive, List<T> into)
		{
			if (!includeInactive && !t.m_GameObject.activeInHierarchy) return;
			into.AddRange(t.m_GameObject.GetComponents<T>());
			foreach (Transform c in t.children.ToArray()) Collect(c, includeInactive, into);
		}

		public bool CompareTag(string tag) => this.tag == tag;

		// The first active object in the scene with that name.
		public static GameObject Find(string name) => Engine.objects.Find(g => g.InScene && g.activeInHierarchy && g.name == name);

		public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => Deliver(new[] { this }, methodName, value, options);

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			var chain = new List<GameObject>();
			for (Transform t = m_Transform; t != null; t = t.m_Parent) chain.Add(t.m_GameObject);
			Deliver(chain, methodName, value, options);
		}

		void Deliver(IEnumerable<GameObject> targets, string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject g in targets)
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour mb && !mb.destroyed && Engine.Call(mb, methodName, value, true)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}
}
