namespace JointItems
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// Moves joints one step after another: each step takes its item from its present value to
	/// targetValue over duration seconds (a step without an item only waits). Skip, or beginning
	/// in skip mode, sets every remaining target at once. The end callback runs when it is done.
	/// </summary>
	public class JointItemSequenceAction : MonoBehaviour
	{
		[Serializable]
		public class Step
		{
			public JointItem item;
			public float targetValue;
			public float duration = 1;
		}

		public List<Step> steps = new List<Step>();
		private int stepIndex = -1;
		private Coroutine routine;
		private Action endAction;

		public void BeginSequenceAction()
		{
			BeginSequenceAction(null, false);
		}

		// Beginning again while running starts over; the earlier end callback is dropped.
		public void BeginSequenceAction(Action end, bool skip)
		{
			if (routine != null)
				StopCoroutine(routine);
			routine = null;
			endAction = end;
			stepIndex = 0;
			if (skip || !gameObject.activeInHierarchy)
				Complete();
			else
				routine = StartCoroutine(Run());
		}

		public void Skip()
		{
			if (stepIndex < 0)
				return;
			if (routine != null)
				StopCoroutine(routine);
			routine = null;
			Complete();
		}

		IEnumerator Run()
		{
			for (; stepIndex < steps.Count; stepIndex++)
			{
				Step step = steps[stepIndex];
				float from = 0;
				if (step.item != null)
				{
					step.item.Init();
					from = step.item.GetCurrentValue();
				}
				for (float t = 0; t < step.duration; )
				{
					yield return null;
					t += Time.deltaTime;
					if (step.item != null)
						step.item.SetCurrentValue(Mathf.Lerp(from, step.targetValue, t / step.duration));
				}
				if (step.item != null)
					step.item.SetCurrentValue(step.targetValue);
			}
			routine = null;
			Complete();
		}

		void Complete()
		{
			for (; stepIndex >= 0 && stepIndex < steps.Count; stepIndex++)
			{
				Step step = steps[stepIndex];
				if (step.item != null)
				{
					step.item.Init();
					step.item.SetCurrentValue(step.targetValue);
				}
			}
			stepIndex = -1;
			Action end = endAction;
			endAction = null;
			if (end != null)
				end();
		}
	}
}
