using System;
using System.IO;
using System.Reflection;
using Stubs;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine and fresh saved data, as a new install would.
/// </summary>
public abstract class GameTest
{
	protected GameTest()
	{
		Engine.Reset();
		Engine.PersistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		PlayerPrefs.DeleteAll();
	}

	/// <summary>
	/// Lays out a component's scene bindings: every unset inspector field of a UnityEngine.Object
	/// type gets a fresh object of that type, as the scene would bind it; the named fields stay unset.
	/// </summary>
	public static T Bind<T>(T component, params string[] unset) where T : Component
	{
		for (Type type = component.GetType(); type != typeof(MonoBehaviour) && type != null; type = type.BaseType)
			foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				bool inspector = field.IsPublic || field.IsDefined(typeof(SerializeField), false);
				if (!inspector || Array.IndexOf(unset, field.Name) >= 0 || field.IsDefined(typeof(NonSerializedAttribute), false) || !typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType)
					|| field.FieldType.IsAbstract || (UnityEngine.Object)field.GetValue(component) != null)
					continue;
				field.SetValue(component, Fresh(field.FieldType, field.Name, component.transform));
			}
		return component;
	}

	static UnityEngine.Object Fresh(Type type, string name, Transform parent)
	{
		if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(parent, false);
			if (type == typeof(GameObject))
				return go;
			return type == typeof(Transform) ? go.transform : go.GetComponent(type) ?? go.AddComponent(type);
		}
		return (UnityEngine.Object)Activator.CreateInstance(type);
	}

	/// <summary>Runs frames until the condition holds or the time is up.</summary>
	protected static bool RunUntil(Func<bool> condition, float seconds = 30)
	{
		for (float t = 0; t < seconds; t += 1f / 60f)
		{
			if (condition())
				return true;
			Engine.Frame();
		}
		return condition();
	}
}
