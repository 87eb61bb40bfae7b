/*
 * Each frame, shows hasObject or noObject according to the promotion system's enablePromot flag.
 * While hasObject is active, yoAnimation plays once per cycle. Each cycle waits timeDuration
 * seconds of unscaled time, plays the animation, then EndPlayAnimation restarts the wait.
 */
using UnityEngine;
using PromotSystem;
using DG.Tweening;
using eeGames.Widget;

public class MoreGameAnimation : MonoBehaviour {

	public bool hasPromote = false;
	public GameObject hasObject;
	public GameObject noObject;

	public float timeDuration;
	float timer;

	public UiAnimation yoAnimation;

	bool isPlaying = false;

	// Use this for initialization
	void Start () {
		// The timer starts full, so the animation plays on the first frame hasObject is active.
		timer = timeDuration;
	}
	
	// Update is called once per frame
	void Update () {

		hasObject.SetActive(PromotSystemManagers.Instance ().enablePromot);
		noObject.SetActive(!PromotSystemManagers.Instance().enablePromot);

		// The timer only advances while hasObject is active.
		if (hasObject.activeInHierarchy||hasObject.activeSelf) {
			timer += Time.unscaledDeltaTime;

			if (isPlaying == false) {
				if (timer > timeDuration) {
					isPlaying  = true;
					UnityEngine.Events.UnityAction callback = null;
					// With loop 0 the animation's own completion callback ends the cycle;
					// otherwise a half-second delayed call, ignoring time scale, ends it.
					if (yoAnimation.loop == 0) {
						callback = () => {
							EndPlayAnimation();
						};
					}
					
					yoAnimation.PlayOnce(callback, true);

					if (yoAnimation.loop != 0) {
						DOVirtual.DelayedCall (0.5f, EndPlayAnimation, true);
					}



				}
			}
		}
	}

	public void EndPlayAnimation() {
		// Resetting timer and isPlaying makes the next play wait a full timeDuration; the
		// "yojoShake" tween is shown each time a cycle ends.
		timer = 0;
		isPlaying  = false;
		UITween.ShowTween ("yojoShake");

	}
}
