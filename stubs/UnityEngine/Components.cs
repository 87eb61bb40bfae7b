// Stand-in for the Unity engine: audio, animation, physics, camera, rendering and device data components.
using System;
using System.Collections.Generic;
using Stubs;

namespace UnityEngine
{
	public struct Rect
	{
		public float width, height;
	}

	public class Texture : Object { }
	public class Mesh : Object { }

	/// <summary>
	/// rect is never set, so every sprite has zero width and height here, while Unity gives its
	/// area on the texture.
	/// </summary>
	public class Sprite : Object
	{
		// The sprite's area on its texture, in pixels; blank sprites are empty.
		public Rect rect { get; }
	}

	// A clip plays until stopped.
	public class AudioClip : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			foreach (var pair in source.textures) textures[pair.Key] = pair.Value;
		}

		public Color color { get; set; } = Color.white;
		public void SetTexture(string propertyName, Texture texture) => textures[propertyName] = texture;
		public Texture GetTexture(string propertyName) => textures.TryGetValue(propertyName, out Texture t) ? t : null;
	}

	public sealed class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_Clip;
		[SerializeField] bool m_Loop, m_Mute;
		[SerializeField] float m_Volume = 1f, m_MinDistance = 1f, m_MaxDistance = 500f;
		bool playing;

		public AudioClip clip { get => m_Clip; set => m_Clip = value; }
		public bool loop { get => m_Loop; set => m_Loop = value; }
		public bool mute { get => m_Mute; set => m_Mute = value; }
		public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
		public float minDistance { get => m_MinDistance; set => m_MinDistance = Math.Max(0f, value); }
		public float maxDistance { get => m_MaxDistance; set => m_MaxDistance = Math.Max(m_MinDistance, value); }

		public bool isPlaying => playing;

		public void Play()
		{
			if (!isActiveAndEnabled) { Debug.LogWarning("Can not play a disabled audio source"); return; }
			// No sound plays, and isPlaying stays true until Stop or OnDisable even for a clip
			// that does not loop; in Unity it turns false when the clip ends.
			playing = true;
		}
		public void Stop() => playing = false;

		void OnDisable() => playing = false;
	}

	public sealed class AudioListener : Behaviour { }

	public class Animator : Behaviour
	{
		public float speed { get; set; } = 1f;
		// The state last played or faded to; the host reads it back.
		public string currentStateName { get; private set; }

		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => currentStateName = stateName;
		public void CrossFade(string stateName, float transitionDuration) => currentStateName = stateName;
	}

	public class Rigidbody : Component
	{
		[SerializeField] bool m_IsKinematic;

		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public bool isKinematic { get => m_IsKinematic; set => m_IsKinematic = value; }
	}

	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
	}

	public class WheelCollider : Collider { }

	public struct ContactPoint
	{
		public Vector3 point { get; }
	}

	// Made by the host, which sends collision messages as the physics would.
	public class Collision
	{
		public GameObject gameObject { get; set; }
		public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
		/// <summary>
		/// Never set, so it always reads zero, unlike Unity, which reports the collision's relative
		/// velocity.
		/// </summary>
		public Vector3 relativeVelocity { get; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; }
	}

	// No colliders exist for the stand-in's physics, so a ray hits nothing.
	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = default(RaycastHit);
			return false;
		}
	}

	public struct LayerMask
	{
		// Unity's built-in layers; the others are unnamed.
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		int m_Mask;

		public int value => m_Mask;

		public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };

		public static string LayerToName(int layer) => layer >= 0 && layer < names.Length ? names[layer] : "";
		public static int NameToLayer(string layerName) => string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(names, layerName);
		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string n in layerNames)
			{
				int layer = NameToLayer(n);
				if (layer >= 0) mask |= 1 << layer;
			}
			return mask;
		}
	}

	public class Camera : Behaviour
	{
		// The first enabled camera in the scene tagged "MainCamera", else the first enabled camera.
		public static Camera main
		{
			// Unlike Unity, which gives null when no enabled camera is tagged MainCamera, this
			// falls back to an untagged one.
			get
			{
				Camera first = null;
				foreach (Camera c in FindObjectsOfType<Camera>())
				{
					if (!c.enabled) continue;
					if (c.CompareTag("MainCamera")) return c;
					if (first == null) first = c;
				}
				return first;
			}
		}
	}

	public class Renderer : Component
	{
		[SerializeField] Material m_Material;
		Material instance;

		public Material sharedMaterial { get => m_Material; set => m_Material = value; }

		// Reading gives this renderer its own copy of the shared material, as Unity does.
		public Material material
		{
			get
			{
				if (m_Material != null && !ReferenceEquals(m_Material, instance))
				{
					instance = new Material(m_Material) { name = m_Material.name + " (Instance)" };
					m_Material = instance;
				}
				return m_Material;
			}
			set => m_Material = value;
		}
	}

	public class MeshRenderer : Renderer { }

	public sealed class MeshFilter : Component
	{
		[SerializeField] Mesh m_Mesh;

		public Mesh mesh { get => m_Mesh; set => m_Mesh = value; }
	}

	public static class RenderSettings
	{
		static RenderSettings() { Engine.Resetting += () => { skybox = null; fog = false; }; }

		public static Material skybox { get; set; }
		public static bool fog { get; set; }
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	public static class Screen
	{
		static Screen() { Engine.Resetting += () => width = 1280; }

		/// <summary>
		/// Unity's Screen.width is read-only and reports the real window width.
		/// </summary>
		public static int width { get; set; } = 1280;
	}

	public static class Handheld
	{
		public static void Vibrate() => Debug.Log("Vibrate");
	}
}
