// Stand-in for the Unity engine: the event-system handler interfaces and pointer event data.
namespace UnityEngine.EventSystems
{
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IDragHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }

	// Filled in by the host, which sends pointer events as the event system would.
	public class PointerEventData
	{
		public Vector2 delta { get; set; }
		public bool dragging { get; set; }
	}
}
