// Stand-in for DOTween (DG.Tweening): tweens, sequences, eases and loop types.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	/// <summary>
	/// DOTween's Ease has many more members. Only these six exist here, and Evaluate treats any
	/// other value as Linear.
	/// </summary>
	public enum Ease { Linear, OutQuad, InOutSine, InExpo, OutExpo, OutElastic }

	public enum LoopType { Restart, Yoyo }

	public enum RotateMode { Fast }

	public abstract class Tween
	{
		internal float delay, duration, position;
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease ease;
		internal object id, target;
		internal bool independentUpdate, started, completed, active = true;
		internal TweenCallback onComplete;
		internal Sequence parent;

		protected Tween(Ease defaultEase) { ease = defaultEase; }

		internal virtual float Duration { get { return duration; } }

		// Reads start values when the tween first starts (after its delay).
		internal virtual void Startup() { }

		// Shows the state at time loopPos (0..Duration) inside loop number loop.
		internal abstract void Render(float loopPos, int loop);

		// Moves the tween to pos on its own timeline (delay included).
		internal void Goto(float pos)
		{
			float prev = position;
			position = pos;
			if (pos < delay)
			{
				if (started && prev >= delay) Render(0, 0);
				completed = false;
				return;
			}
			if (!started) { started = true; Startup(); }
			float t = pos - delay, d = Duration;
			if (d <= 0 || (loops >= 0 && t >= d * loops))
			{
				if (completed) return;
				completed = true;
				Render(d, Math.Max(loops, 1) - 1);
				if (onComplete != null) onComplete();
				return;
			}
			completed = false;
			int loop = (int)(t / d);
			Render(t - loop * d, loop);
		}

		internal void Rewind()
		{
			if (started) Render(0, 0);
			completed = false;
			position = -1;
		}

		/// <summary>
		/// Unlike DOTween's Kill, there is no complete argument. The tween stops where it is and
		/// onComplete does not run.
		/// </summary>
		public void Kill()
		{
			if (!active) return;
			active = false;
			TweenManager.Remove(this);
		}

		// Eased fraction p (0..1) as a position within loop number loop, direction handled.
		internal float LoopFraction(float loopPos, int loop)
		{
			float d = Duration;
			float p = d <= 0 ? 1 : loopPos / d;
			if (loopType == LoopType.Yoyo && (loop & 1) == 1) p = 1 - p;
			return Evaluate(ease, p);
		}

		internal static float Evaluate(Ease e, float p)
		{
			switch (e)
			{
				case Ease.Linear: return p;
				case Ease.OutQuad: return -p * (p - 2);
				case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * p) - 1);
				case Ease.InExpo: return p <= 0 ? 0 : (float)Math.Pow(2, 10 * (p - 1));
				case Ease.OutExpo: return p >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * p);
				case Ease.OutElastic:
					if (p <= 0 || p >= 1) return p <= 0 ? 0 : 1;
					return (float)(Math.Pow(2, -10 * p) * Math.Sin((p * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
				default: return p;
			}
		}
	}

	public abstract class Tweener : Tween
	{
		protected Tweener() : base(Ease.OutQuad) { }
	}

	// A tweener on one value of type T, read and written through a getter and a setter.
	internal sealed class TweenerCore<T> : Tweener
	{
		readonly Func<T> getter;
		readonly Action<T> setter;
		readonly Func<T, T, float, T> lerp;
		readonly T endValue;
		T startValue;

		internal TweenerCore(Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
		{
			this.getter = getter; this.setter = setter; this.endValue = endValue; this.duration = duration; this.lerp = lerp;
		}

		internal override void Startup() { startValue = getter(); }

		internal override void Render(float loopPos, int loop)
		{
			setter(lerp(startValue, endValue, LoopFraction(loopPos, loop)));
		}
	}

	public sealed class Sequence : Tween
	{
		readonly List<Tween> children = new List<Tween>();
		readonly List<float> starts = new List<float>();
		int lastLoop;

		internal Sequence() : base(Ease.Linear) { }

		internal override float Duration
		{
			get
			{
				float d = 0;
				for (int i = 0; i < children.Count; i++)
				{
					Tween c = children[i];
					d = Math.Max(d, starts[i] + c.delay + c.Duration * Math.Max(c.loops, 1));
				}
				return d;
			}
		}

		/// <summary>
		/// Only Append exists here. DOTween's Sequence also has Join, Insert, Prepend, and interval
		/// and callback methods.
		/// </summary>
		public Sequence Append(Tween t)
		{
			if (t == null || t.parent != null) return this;
			starts.Add(Duration);
			TweenManager.Remove(t);
			t.parent = this;
			if (t.loops < 0) t.loops = 1;
			children.Add(t);
			return this;
		}

		internal override void Render(float loopPos, int loop)
		{
			if (loop != lastLoop)
			{
				if (loop > lastLoop && loopType != LoopType.Yoyo)
				{
					for (int i = 0; i < children.Count; i++) children[i].Goto(float.MaxValue);
					for (int i = children.Count - 1; i >= 0; i--) children[i].Rewind();
				}
				lastLoop = loop;
			}
			float at = LoopFraction(loopPos, loop) * Duration;
			for (int i = 0; i < children.Count; i++)
				if (children[i].active) children[i].Goto(at - starts[i]);
		}
	}
}
