// Stand-in for DOTween (DG.Tweening): chained tween settings and the shortcut tweens on engine objects.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
		{
			t.loops = loops < 0 ? -1 : Math.Max(loops, 1);
			t.loopType = loopType;
			return t;
		}

		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

		public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }

		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.independentUpdate = isIndependentUpdate; return t; }

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
	}

	public static class ShortcutExtensions
	{
		static Tweener Make<T>(object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp)
		{
			var t = new TweenerCore<T>(get, set, end, duration, lerp);
			t.target = target;
			return TweenManager.Add(t);
		}

		static float LerpF(float a, float b, float t) { return a + (b - a) * t; }

		static Vector3 LerpV(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }

		static Color LerpC(Color a, Color b, float t)
		{
			return new Color(LerpF(a.r, b.r, t), LerpF(a.g, b.g, t), LerpF(a.b, b.b, t), LerpF(a.a, b.a, t));
		}

		// Spherical interpolation the short way round, not clamped so overshooting eases work.
		static Quaternion LerpQ(Quaternion a, Quaternion b, float t)
		{
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0) { dot = -dot; b = new Quaternion(-b.x, -b.y, -b.z, -b.w); }
			float wa = 1 - t, wb = t;
			if (dot < 0.9995f)
			{
				double th = Math.Acos(dot), s = Math.Sin(th);
				wa = (float)(Math.Sin((1 - t) * th) / s);
				wb = (float)(Math.Sin(t * th) / s);
			}
			float x = wa * a.x + wb * b.x, y = wa * a.y + wb * b.y, z = wa * a.z + wb * b.z, w = wa * a.w + wb * b.w;
			float n = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
			return n > 0 ? new Quaternion(x / n, y / n, z / n, w / n) : b;
		}

		/// <summary>
		/// Unlike DOTween's DOMove, there is no snapping argument.
		/// </summary>
		public static Tweener DOMove(this Transform tr, Vector3 endValue, float duration)
		{
			return Make(tr, () => tr.position, v => tr.position = v, endValue, duration, LerpV);
		}

		public static Tweener DOMoveY(this Transform tr, float endValue, float duration)
		{
			return Make(tr, () => tr.position.y, v => { Vector3 p = tr.position; p.y = v; tr.position = p; }, endValue, duration, LerpF);
		}

		public static Tweener DORotate(this Transform tr, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			// The mode argument is ignored, and RotateMode holds only Fast, whereas DOTween also
			// offers FastBeyond360 and axis-adding modes. Every rotation here takes the short way
			// round through LerpQ, as Fast does in DOTween.
			return Make(tr, () => tr.rotation, v => tr.rotation = v, Quaternion.Euler(endValue), duration, LerpQ);
		}

		public static Tweener DOLocalRotate(this Transform tr, Vector3 endValue, float duration)
		{
			return Make(tr, () => tr.localRotation, v => tr.localRotation = v, Quaternion.Euler(endValue), duration, LerpQ);
		}

		public static Tweener DOScale(this Transform tr, Vector3 endValue, float duration)
		{
			return Make(tr, () => tr.localScale, v => tr.localScale = v, endValue, duration, LerpV);
		}

		public static Tweener DOFade(this CanvasGroup cg, float endValue, float duration)
		{
			return Make(cg, () => cg.alpha, v => cg.alpha = v, endValue, duration, LerpF);
		}

		public static Tweener DOFade(this Image img, float endValue, float duration)
		{
			return Make(img, () => img.color.a, v => { Color c = img.color; c.a = v; img.color = c; }, endValue, duration, LerpF);
		}

		public static Tweener DOColor(this Material mat, Color endValue, float duration)
		{
			return Make(mat, () => mat.color, v => mat.color = v, endValue, duration, LerpC);
		}

		public static int DOKill(this Component target)
		{
			return DOTween.Kill(target);
		}
	}
}
