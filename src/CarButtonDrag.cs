/*
 * Turns a RectTransform into a paged list driven by pointer drags. OnDrag moves the content and
 * keeps nowPage on the nearest page. OnEndDrag may step one page on a fast release and then
 * reports the page. Update eases the content to that page whenever no drag is running. Page n
 * rests at the Awake position minus n times pageDistance. nowPage and maxPage come from
 * PageSelect.
 */
using UnityEngine;
using UnityEngine.UI;
using eeGames.Widget;
using DarkTonic.MasterAudio;
using GameDataEditor;
using UnityEngine.EventSystems;


// 界面上元素拖动，是当自定义拖动方式，不用unity自带的scrollview，页面比较规整
public class CarButtonDrag : PageSelect
	, IPointerDownHandler
	, IPointerUpHandler
	, IDragHandler
	, IEndDragHandler

{
	private Vector2 oldPosition;
	private Vector2 oldAnchoredPosition;
	public int oldPage;

	public bool draging;

	public float moveScale = 3;
	public float moveSpeed = 5;
	private float screenScale;
	public bool moveX = true;
	public bool moveY = false;
	public float pageDistance = 1280;

	public float movePageByDragSpeed = 50;
	public RectTransform rectTransfrom;
	public bool fixLimit = false;
	Vector2 lastDelta = Vector2.zero;
    public bool useSendMessageUpwards;
    public string SendMessageUpwards = "DragEnd";

    public Vector2 _movePosition;


	public void SendDragEnd() {
		if (useSendMessageUpwards) {
			// The message name is read from the SendMessageUpwards field and carries nowPage;
			// DontRequireReceiver keeps Unity from logging an error when nothing handles it.
			this.gameObject.SendMessageUpwards(SendMessageUpwards, nowPage, SendMessageOptions.DontRequireReceiver);
		}else {
			this.gameObject.SendMessage(SendMessageUpwards, nowPage, SendMessageOptions.DontRequireReceiver);
		}
	}


	void Awake() {
		// Converts pixels to UI units against an 800-pixel width: on a 1600-pixel screen this is
		// 0.5, so a 10-pixel move with moveScale 3 shifts the content 15 units.
		screenScale = 800.0f / Screen.width;
		// rectTransfrom must be assigned before Awake; its position here is the page 0 origin for
		// every target and limit.
		oldAnchoredPosition = rectTransfrom.anchoredPosition;
	}



	public void OnPointerUp(PointerEventData eventData) {
	}


	public void OnPointerDown(PointerEventData eventData) {
		// Remembers the page at press time, so OnEndDrag can tell whether the drag itself already
		// changed pages.
		oldPage = nowPage;
	}

	public void OnEndDrag(PointerEventData eventData) {
		draging = false;

		// A drag that already crossed a page is not also flicked, so one gesture moves at most the
		// pages dragged. Receivers get the page the list settles on.
		if (nowPage != oldPage) {
			SendDragEnd();
			return;
		}

		if (moveX) {
			// Uses the last frame's unscaled delta stored in the lastDelta field. A positive delta
			// (moving right or up) goes back a page.
			if (lastDelta.x > movePageByDragSpeed) {
				nowPage--;
			}
			if (lastDelta.x < -movePageByDragSpeed) {
				nowPage++;
			}
		}
		if (moveY) {
			if (lastDelta.y > movePageByDragSpeed) {
				nowPage--;
			}
			if (lastDelta.y < -movePageByDragSpeed) {
				nowPage++;
			}
		}

		if (nowPage < 0) {
			nowPage = 0;
		}
		// Keeps nowPage within 0 to maxPage-1; with maxPage 0 this second clamp runs last and
		// leaves nowPage at -1.
		if (nowPage > maxPage - 1) {
			nowPage = maxPage - 1;
		}
		SendDragEnd();
	}

	public void OnDrag(PointerEventData eventData) {
		// This local vec holds the offset from home, not the pointer delta.
		Vector2 vec =  rectTransfrom.anchoredPosition - oldAnchoredPosition;
        _movePosition = vec;

		if (moveX) {
			// With pageDistance 1280, an offset of -1900 gives -1.48, which rounds to -1, so
			// nowPage becomes 1.
			nowPage = -Mathf.RoundToInt((vec.x)/(pageDistance));
		}
		if (moveY) {
			// Nearest page by offset, as for x: page n rests at an offset of -n*pageDistance.
			nowPage = -Mathf.RoundToInt((vec.y)/(pageDistance));
		}

		if (nowPage < 0) {
			nowPage = 0;
		}
		if (nowPage > maxPage - 1) {
			nowPage = maxPage - 1;
		}
		vec = eventData.delta * moveScale * screenScale;

		if (!moveX) {
			vec.x = 0;
		}
		if (!moveY) {
			vec.y = 0;
		}

		rectTransfrom.anchoredPosition += vec;
		if (fixLimit) {

			if (moveX) {
				// With fixLimit the offset is held between 0 and -(maxPage-1)*pageDistance; for 3
				// pages of 1280 that range is -2560 to 0.
				if (rectTransfrom.anchoredPosition.x - oldAnchoredPosition.x < -(maxPage - 1) * pageDistance) {
					vec = rectTransfrom.anchoredPosition;

					vec.x = -(maxPage -1) * pageDistance + oldAnchoredPosition.x;

					rectTransfrom.anchoredPosition = vec;
				}
				if (rectTransfrom.anchoredPosition.x - oldAnchoredPosition.x > 0) {
					vec = rectTransfrom.anchoredPosition;

					vec.x = 0 + oldAnchoredPosition.x;

					rectTransfrom.anchoredPosition = vec;
				}
			}

			if (moveY) {
				if (rectTransfrom.anchoredPosition.y - oldAnchoredPosition.y < -(maxPage -1) * pageDistance) {
					vec = rectTransfrom.anchoredPosition;

					vec.y = -(maxPage - 1) * pageDistance + oldAnchoredPosition.y;

					rectTransfrom.anchoredPosition = vec;
				}
				if (rectTransfrom.anchoredPosition.y - oldAnchoredPosition.y > 0) {
					vec = rectTransfrom.anchoredPosition;

					vec.y = 0 + oldAnchoredPosition.y;

					rectTransfrom.anchoredPosition = vec;
				}
			}
		}


		// While the event system reports a drag this stays true, which pauses the easing in Update
		// so it does not pull against the pointer.
		draging = eventData.dragging;
		lastDelta = eventData.delta;
	}

	void Update() {
		if (draging == false) {
			if (moveX) {
				// Each frame this covers the fraction moveSpeed*deltaTime of the remaining
				// distance, about 8% with moveSpeed 5 at 60 fps, so motion slows near the page.
				rectTransfrom.anchoredPosition = Vector2.Lerp(rectTransfrom.anchoredPosition,
					new Vector2(-nowPage * pageDistance + oldAnchoredPosition.x, oldAnchoredPosition.y),
					moveSpeed * Time.deltaTime);
			}


			if (moveY) {
				rectTransfrom.anchoredPosition = Vector2.Lerp(rectTransfrom.anchoredPosition, 
					new Vector2(oldAnchoredPosition.x, -nowPage * pageDistance + oldAnchoredPosition.y),
					moveSpeed * Time.deltaTime);
			}
		}
	}
}
