// Stand-in for the Unity engine: the UI components (plain state holders; no layout or drawing).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : MonoBehaviour
	{
		[SerializeField] Color m_Color = Color.white;

		public Color color { get { return m_Color; } set { m_Color = value; } }
		public RectTransform rectTransform => transform as RectTransform;
	}

	public class Image : Graphic
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] float m_FillAmount = 1f;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

		// The sprite's size in pixels, as Unity sizes an image to its sprite.
		public void SetNativeSize()
		{
			// Only sizeDelta is set here, while Unity's SetNativeSize also sets anchorMax to
			// anchorMin.
			if (m_Sprite != null) rectTransform.sizeDelta = new Vector2(m_Sprite.rect.width, m_Sprite.rect.height);
		}
	}

	public class Text : Graphic
	{
		[SerializeField] string m_Text = "";

		public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
	}

	public class Button : MonoBehaviour
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
		[SerializeField] bool m_Interactable = true;

		public ButtonClickedEvent onClick { get { return m_OnClick; } }
		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
	}

	public class Slider : MonoBehaviour
	{
		[SerializeField] float m_Value = 0f;

		/// <summary>
		/// Clamps to 0..1 in this stub, unlike Unity's Slider, which clamps to its
		/// minValue..maxValue range (0 to 1 only by default).
		/// </summary>
		public float value { get { return m_Value; } set { m_Value = Mathf.Clamp01(value); } }
	}

	public class ScrollRect : MonoBehaviour { }

	[RequireComponent(typeof(RectTransform))]
	public class Mask : MonoBehaviour { }
}

namespace UnityEngine
{
	public sealed class CanvasGroup : Behaviour
	{
		[SerializeField] float m_Alpha = 1f;

		public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
	}
}
