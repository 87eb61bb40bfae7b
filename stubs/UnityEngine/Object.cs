// Stand-in for the Unity engine: the object model (lifetime, cloning, lookup).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Stubs;

namespace UnityEngine
{
	/// <summary>
	/// Gives every object an id, a name shared with its game object and Unity's null-like
	/// comparison once destroyed. Clones are made by first rebuilding the whole game object tree
	/// and then copying serialized fields through the same map, so references inside the tree point
	/// at the copies.
	/// </summary>
	public class Object
	{
		static int nextId;
		int id = ++nextId;
		string m_Name = "";
		internal bool destroyed;

		public string name
		{
			get { Component c = this as Component; return c != null && (object)c.m_GameObject != null ? c.m_GameObject.name : m_Name; }
			set { Component c = this as Component; if (c != null && (object)c.m_GameObject != null) c.m_GameObject.name = value; else m_Name = value ?? ""; }
		}

		public override string ToString() => destroyed ? "null" : name + " (" + GetType().FullName + ")";
		public override bool Equals(object other) => other is Object o ? this == o : other == null && !Alive(this);
		public override int GetHashCode() => id;

		internal static bool Alive(Object o) => (object)o != null && !o.destroyed;

		public static bool operator ==(Object a, Object b)
		{
			if ((object)a == null || (object)b == null) return !Alive(a) && !Alive(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);

		public static Object Instantiate(Object original) => Clone(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, position, rotation);
		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, position, rotation);

		public static void Destroy(Object obj)
		{
			if (Alive(obj)) Engine.pendingDestroy.Add(obj);
		}
		public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj, true);

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component)?.gameObject;
			if (Alive(g)) g.transform.root.gameObject.keepOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object => (T)Engine.FindAll(typeof(T)).FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => Engine.FindAll(typeof(T)).Cast<T>().ToArray();

		static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				// This is a shallow copy, so arrays, lists and class fields are shared with the
				// original, while Unity gives a cloned ScriptableObject or other asset its own
				// copies of serialized data.
				Object copy = (Object)original.MemberwiseClone();
				copy.id = ++nextId;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			var made = new List<GameObject>();
			GameObject root = CloneTree(src, map, made);
			foreach (var pair in map)
				if (pair.Key is Component sc) CopyFields(sc, (Component)pair.Value, map);
			root.name = src.name + "(Clone)";
			root.transform.localPosition = position ?? src.transform.position;
			root.transform.localRotation = rotation ?? src.transform.rotation;
			foreach (GameObject g in made) g.silent = false;
			Engine.Refresh(root);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<GameObject> made)
		{
			GameObject g = new GameObject(src.name) { silent = true };
			made.Add(g);
			g.tag = src.tag;
			g.layer = src.layer;
			g.m_Active = src.activeSelf;
			if (src.transform is RectTransform) g.SwapTransform(new RectTransform());
			map[src] = g;
			map[src.transform] = g.transform;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				g.Attach(nc);
				map[c] = nc;
			}
			foreach (Transform child in src.transform.children)
				CloneTree(child.gameObject, map, made).transform.AttachTo(g.transform);
			return g;
		}

		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, FieldInfo[]> serialized = new Dictionary<Type, FieldInfo[]>();

		// The fields Unity would serialize: public or [SerializeField], of a serializable type.
		static FieldInfo[] SerializedFields(Type type)
		{
			lock (serialized)
			{
				if (serialized.TryGetValue(type, out FieldInfo[] found)) return found;
				var list = new List<FieldInfo>();
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(Fields))
						if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsLiteral && Serializable(f.FieldType, 0))
							list.Add(f);
				return serialized[type] = list.ToArray();
			}
		}

		static bool Serializable(Type t, int depth)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			// Any non-generic struct passes here, while Unity serializes a struct of its own type
			// only when it is marked Serializable.
			if (t.IsValueType) return !t.IsGenericType;
			if (depth > 0) return CustomClass(t);
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType(), 1);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0], 1);
			return CustomClass(t);
		}

		static bool CustomClass(Type t) =>
			t.IsClass && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly
			&& t.IsDefined(typeof(SerializableAttribute), false);

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in SerializedFields(from.GetType()))
				f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map, 0));
		}

		static object CopyValue(object v, Type type, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (type.IsValueType || v is string) return v;
			if (depth > 7) return null;
			if (v is Array arr)
			{
				Type et = type.GetElementType();
				Array na = Array.CreateInstance(et, arr.Length);
				for (int i = 0; i < arr.Length; i++) na.SetValue(CopyValue(arr.GetValue(i), et, map, depth + 1), i);
				return na;
			}
			if (v is IList list && type.IsGenericType)
			{
				Type et = type.GetGenericArguments()[0];
				IList nl = (IList)Activator.CreateInstance(type);
				foreach (object item in list) nl.Add(CopyValue(item, et, map, depth + 1));
				return nl;
			}
			Type vt = v.GetType();
			object copy = vt.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(vt, true)
				: System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(vt);
			foreach (FieldInfo f in SerializedFields(vt))
				f.SetValue(copy, CopyValue(f.GetValue(v), f.FieldType, map, depth + 1));
			return copy;
		}
	}
}
