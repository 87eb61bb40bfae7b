// Stand-in for DOTween (DG.Tweening): the static entry points and the hidden runner that plays tweens each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTween
	{
		public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
		{
			return TweenManager.Add(new TweenerCore<float>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t));
		}

		public static Sequence Sequence()
		{
			return TweenManager.Add(new Sequence());
		}

		// Kills every playing tween whose id or target equals targetOrId; returns how many.
		public static int Kill(object targetOrId)
		{
			// Unlike DOTween's Kill, there is no complete argument, so matching tweens always stop
			// where they are rather than jumping to their end.
			if (targetOrId == null) return 0;
			int n = 0;
			foreach (Tween t in TweenManager.Snapshot())
			{
				if (!t.active || !(Equals(t.id, targetOrId) || ReferenceEquals(t.target, targetOrId))) continue;
				t.Kill();
				n++;
			}
			return n;
		}
	}

	public static class DOVirtual
	{
		public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
		{
			var t = new TweenerCore<float>(() => 0, v => { }, 0, 0, (a, b, p) => 0);
			t.delay = delay;
			t.onComplete = callback;
			t.independentUpdate = ignoreTimeScale;
			return TweenManager.Add(t);
		}
	}

	internal static class TweenManager
	{
		static readonly List<Tween> tweens = new List<Tween>();
		static DOTweenRunner runner;

		static TweenManager()
		{
			Stubs.Engine.Resetting += () =>
			{
				foreach (Tween t in tweens) t.active = false;
				tweens.Clear();
				runner = null;
			};
		}

		internal static T Add<T>(T t) where T : Tween
		{
			tweens.Add(t);
			if (runner == null)
			{
				var go = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<DOTweenRunner>();
			}
			return t;
		}

		internal static void Remove(Tween t) { tweens.Remove(t); }

		internal static List<Tween> Snapshot() { return new List<Tween>(tweens); }

		internal static void Update()
		{
			foreach (Tween t in Snapshot())
			{
				if (!t.active) continue;
				if (t.target is UnityEngine.Object o && o == null) { t.Kill(); continue; }
				try
				{
					t.Goto(t.position + (t.independentUpdate ? Time.unscaledDeltaTime : Time.deltaTime));
				}
				catch (Exception e)
				{
					Debug.LogError("DOTween: a tween failed and was killed: " + e);
					t.Kill();
					continue;
				}
				if (t.completed && t.active) t.Kill();
			}
		}
	}

	internal sealed class DOTweenRunner : MonoBehaviour
	{
		void Update() { TweenManager.Update(); }
	}
}
