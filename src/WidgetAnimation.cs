/*
 * Runs a three-stage sequence. PlayAnimationStart fires preEndSetEvent at once, then after preTime
 * fires startEvent and startAction and, unless told not to, the middle stage. PlayAnimationMiddle
 * either tweens the mask fill from startFillAmoutn to 1 or simply waits, both over animationTime,
 * then calls PlayAnimationEnd. PlayAnimationEnd fires endEvent and endAction and shows the
 * endUITween entry when it is set.
 */
using UnityEngine;
using eeGames.Widget;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;

public class WidgetAnimation : MonoBehaviour {

	public float animationTime;

	public Image mask;

	public bool isUseMaskAnimation = false;
	public float startFillAmoutn = 0;

	public float preTime = 0;
	public bool alwaysPlay = true;

	public UnityEvent preStartSetEvent;
	public UnityEvent preEndSetEvent;

	public UnityEvent startEvent;
	public UnityEvent endEvent;

	public bool isAutoPlay = true;
	public UnityAction startAction;
	public UnityAction endAction;

	public string endUITween;

	public bool isIgnorTimeScale = false;





	// Use this for initialization
	void Start () {
		// Start runs once per object, so with alwaysPlay false the sequence auto-plays only on
		// first activation.
		if (alwaysPlay == false && isAutoPlay) {
			PlayAnimationStart();
		}
	}

	void OnEnable() {
		// OnEnable runs on every activation, so with alwaysPlay true the sequence replays each
		// time the object is shown.
		if (alwaysPlay && isAutoPlay) {
			PlayAnimationStart();
		}
	}

	public void SetPreState() {
		if (preStartSetEvent != null) {
			preStartSetEvent.Invoke();
		}
	}

	[ContextMenu("PlayANimation")]
	public void PlayAnimationStart(bool isPlayMiddel = true) {
		if (preEndSetEvent != null) {
			preEndSetEvent.Invoke();
		}

		// The preTime wait passes false for ignoring time scale, so it follows Time.timeScale; the
		// middle wait instead follows isIgnorTimeScale.
		DOVirtual.DelayedCall (preTime,delegate {
			if (startEvent!=null) {
				startEvent.Invoke();
			}

			if (startAction!=null) {
				startAction();
			}

			if (isPlayMiddel) {
				PlayAnimationMiddle();
			}
		}, false);
	}
	[ContextMenu("PlayANimation2")]
	public void PlayAnimationMiddle() {
		if (isUseMaskAnimation) {
			// The fill is reset before tweening, so each play starts from startFillAmoutn rather
			// than where the last play ended.
			mask.fillAmount = startFillAmoutn;
			DOTween.To (() => mask.fillAmount, (x) => mask.fillAmount = x, 1, animationTime).OnComplete (delegate {
				PlayAnimationEnd ();
			});
		}else {
			DOVirtual.DelayedCall (animationTime, delegate {
				PlayAnimationEnd ();
			},isIgnorTimeScale);
		}

	}

	[ContextMenu("PlayANimation3")]
	public void PlayAnimationEnd() {
		if (endEvent != null) {
			endEvent.Invoke();
		}
		

		if (endAction!=null) {
			endAction();
		}

		// An empty or null endUITween skips the tween, so the end stage can fire its events alone.
		if(!string.IsNullOrEmpty(endUITween))
			eeGames.Widget.UITween.ShowTween(endUITween, true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
