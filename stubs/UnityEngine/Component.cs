// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using Stubs;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject => m_GameObject;
		public Transform transform => m_GameObject?.m_Transform;
		public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
		public bool CompareTag(string tag) => m_GameObject.CompareTag(tag);

		public T GetComponent<T>() => m_GameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);

		public void SendMessage(string methodName, object value) => m_GameObject.SendMessage(methodName, value);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => m_GameObject.SendMessage(methodName, value, options);
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;
		internal bool awoken, live, started;

		public bool enabled
		{
			get => m_Enabled;
			set { if (m_Enabled == value) return; m_Enabled = value; Engine.UpdateState(this); }
		}
		public bool isActiveAndEnabled => m_Enabled && !destroyed && m_GameObject != null && !m_GameObject.destroyed && m_GameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) => Debug.Log(message);

		public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.InvokeCall { owner = this, method = methodName, due = Time.time + time, repeat = -1f });
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.invokes.Add(new Engine.InvokeCall { owner = this, method = methodName, due = Time.time + time, repeat = Math.Max(repeatRate, 1e-4f) });
		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName);

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
			if (destroyed || m_GameObject == null || !m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(this, routine);
			Engine.coroutines.Add(co);
			co.Step();
			return co;
		}
		public void StopCoroutine(Coroutine routine) => routine?.Finish();
	}

	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		object waitFor;
		int waitFrame;
		float until;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

		internal bool Ready()
		{
			if (Time.frameCount <= waitFrame) return false;
			switch (waitFor)
			{
				case WaitForSeconds _: return Time.time + 1e-5f >= until;
				case WaitForSecondsRealtime _: return Time.realtimeSinceStartup + 1e-5f >= until;
				case AsyncOperation op: return op.isDone;
				case Coroutine inner: return inner.done;
				// WaitForFixedUpdate and a null yield both land here and resume on the next
				// frame's coroutine pass. This stub has no fixed step, unlike Unity, which resumes
				// WaitForFixedUpdate after the physics update.
				default: return true;
			}
		}

		internal void Step()
		{
			while (!done)
			{
				if (stack.Count == 0) { Finish(); return; }
				IEnumerator top = stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Engine.Report(e); Finish(); return; }
				if (done) return;
				if (!moved) { stack.Pop(); continue; }
				object cur = top.Current;
				if (cur is IEnumerator nested) { stack.Push(nested); continue; }
				if (cur is Coroutine c && c.done) continue;
				waitFor = cur;
				waitFrame = Time.frameCount;
				if (cur is WaitForSeconds ws) until = Time.time + ws.seconds;
				else if (cur is WaitForSecondsRealtime wr) until = Time.realtimeSinceStartup + wr.seconds;
				return;
			}
		}

		internal void Finish()
		{
			if (done) return;
			done = true;
			Engine.coroutines.Remove(this);
			foreach (Coroutine co in Engine.coroutines.ToArray())
				if (!co.done && co.waitFor == this) co.Step();
		}
	}
}
