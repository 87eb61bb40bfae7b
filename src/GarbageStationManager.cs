using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A garbage station: a truck that parks on it is carried up by the lift to the emptying floor.
/// Animations are queued (AddEnterAnimation) and run one after another by NextMission; when the
/// queue is empty endAnimation is called.
/// </summary>
public class GarbageStationManager : MonoBehaviour
{
	public GameObject stopPoint;
	public GameObject lift;
	public GameObject closeGameobject;
	public GameObject loaderStarPoint;
	public GameObject garbageStartPoint;
	public float liftHeight = 10;
	public float liftTime = 3;
	public bool inskip;
	public Action endAnimation;

	private List<Action<Action>> missionActionList = new List<Action<Action>>();
	private Vector3 liftDownPosition;
	private bool hasLiftDownPosition;
	private Coroutine liftRoutine;
	private Action liftEnd;

	public void AddEnterAnimation()
	{
		missionActionList.Add(LiftUpAction);
	}

	public void NextMission()
	{
		if (missionActionList.Count > 0)
		{
			Action<Action> step = missionActionList[0];
			missionActionList.RemoveAt(0);
			step(NextMission);
		}
		else if (endAnimation != null)
		{
			endAnimation();
		}
	}

	// Finishes the running lift at once; nothing to do when the lift is still.
	public void Skip()
	{
		if (liftEnd == null)
			return;
		inskip = true;
		FinishLift();
	}

	// Puts the station back as it was before a truck came: queue emptied, lift down.
	public void RecovyAnimationStation()
	{
		missionActionList.Clear();
		if (liftRoutine != null)
			StopCoroutine(liftRoutine);
		liftRoutine = null;
		liftEnd = null;
		if (hasLiftDownPosition)
			lift.transform.position = liftDownPosition;
	}

	void LiftUpAction(Action backAction)
	{
		if (!hasLiftDownPosition)
		{
			liftDownPosition = lift.transform.position;
			hasLiftDownPosition = true;
		}
		liftEnd = backAction;
		if (inskip || liftTime <= 0)
			FinishLift();
		else
			liftRoutine = StartCoroutine(LiftUp());
	}

	IEnumerator LiftUp()
	{
		Vector3 top = liftDownPosition + Vector3.up * liftHeight;
		Vector3 from = lift.transform.position;
		for (float t = 0; t < liftTime; t += Time.deltaTime)
		{
			lift.transform.position = Vector3.Lerp(from, top, t / liftTime);
			yield return null;
		}
		liftRoutine = null;
		FinishLift();
	}

	void FinishLift()
	{
		if (liftRoutine != null)
			StopCoroutine(liftRoutine);
		liftRoutine = null;
		lift.transform.position = liftDownPosition + Vector3.up * liftHeight;
		Action end = liftEnd;
		liftEnd = null;
		if (end != null)
			end();
	}

	// The vehicle's park cube marks which station it is on.
	public void OnTriggerEnter(Collider collider)
	{
		if (collider.gameObject.name == "ParkCube")
			CarParkGameRule.single.garbageAnimationControl.enterGarbageStation = this;
	}
}
