using UnityEngine;
using System.Collections;

/// <summary>
/// A full-screen fade on real time: the screen darkens, the action runs while it is dark (a message
/// sent to a GameObject, or a scene load), then the screen clears.
/// </summary>
public class FadeEffect : MonoBehaviour
{
	static FadeEffect single;
	static bool changingScene;
	public CanvasGroup mask;

	static FadeEffect GetSingle()
	{
		if (single == null)
		{
			GameObject go = new GameObject ("FadeEffect");
			DontDestroyOnLoad (go);
			single = go.AddComponent<FadeEffect> ();
			single.mask = go.AddComponent<CanvasGroup> ();
			single.mask.alpha = 0;
			changingScene = false;
		}
		return single;
	}

	public static void DoFade(float time, GameObject target, string method, float delay = 0)
	{
		FadeEffect fade = GetSingle ();
		fade.StartCoroutine (fade.Fade (time * 0.5f, time * 0.5f, delay, () => target.SendMessage (method, SendMessageOptions.DontRequireReceiver)));
	}

	public static void DoChangeScene(string sceneName, float fadeOutTime, float fadeInTime)
	{
		FadeEffect fade = GetSingle ();
		// Asked again while a change is under way (Loading asks every frame), it is ignored.
		if (changingScene)
			return;
		changingScene = true;
		fade.StartCoroutine (fade.Fade (fadeOutTime, fadeInTime, 0, () => {
			changingScene = false;
			Application.LoadLevel (sceneName);
		}));
	}

	IEnumerator Fade(float outTime, float inTime, float delay, System.Action action)
	{
		if (delay > 0)
			yield return new WaitForSecondsRealtime (delay);
		yield return StartCoroutine (FadeTo (1, outTime));
		action ();
		yield return StartCoroutine (FadeTo (0, inTime));
	}

	IEnumerator FadeTo(float alpha, float time)
	{
		float start = mask.alpha;
		for (float t = 0; t < time; t += Time.unscaledDeltaTime)
		{
			mask.alpha = Mathf.Lerp (start, alpha, t / time);
			yield return null;
		}
		mask.alpha = alpha;
	}
}
