using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Turns the shown vehicle around its vertical axis while the player drags, when canRota is set.
/// </summary>
public class CarTouchRota : MonoBehaviour, IDragHandler {

	public bool canRota = true;
	public Transform target;
	public float rotaSpeed = 0.5f;

	public void OnDrag(PointerEventData eventData)
	{
		if (canRota)
		{
			(target != null ? target : transform).Rotate(0, -eventData.delta.x * rotaSpeed, 0);
		}
	}
}
