// Stand-in for the Unity engine: the event-system handler interfaces and pointer event data.
namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

	public class BaseEventData { }

	// Filled in by the host, which sends pointer events as the event system would.
	public class PointerEventData : BaseEventData
	{
		public Vector2 delta { get; set; }
		public bool dragging { get; set; }
	}

	public abstract class UIBehaviour : MonoBehaviour { }
}
