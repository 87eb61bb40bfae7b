using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays a vehicle's garbage animations: the truck collecting a bin and emptying its tank, the
/// loader scooping garbage. Animations are queued (AddCollectAnimation, ClearTankGarbageAnimation)
/// and run one after another by NextMission; each plays its animator state for its time, and when
/// the queue is empty endAnimation is called. Skip finishes the running one at once.
/// </summary>
public class GarbageAnimationControl : MonoBehaviour
{
	public Animator animator;
	public string collectState = "CollectGarbage";
	public float collectTime = 4;
	public string clearTankState = "ClearTankGarbage";
	public float clearTankTime = 4;
	public string loaderState = "LoaderGetGarbage";
	public float loaderTime = 4;

	// The garbage shown in the tank or bucket.
	public GameObject copyGarbage;
	// The loose garbage bodies the loader carries.
	public GameObject garbageRigidbodyParent;
	// The garbage falling from the bucket while the loader scoops.
	public GameObject dropGarbage;
	// Keeps the load in the body while driving.
	public GameObject topCollider;

	public bool isWorking;
	public bool inskip;
	public GarbagecanControl currentTargetTrashcan;
	public GarbageStationManager enterGarbageStation;
	public LandFillManage enterLandFill;
	public Action endAnimation;

	private List<Action<Action>> missionActionList = new List<Action<Action>>();
	private Coroutine playingRoutine;
	private string playingState;
	private Action playingEnd;

	public void AddCollectAnimation()
	{
		missionActionList.Add(backAction => PlayStep(collectState, collectTime, () => {
			// The bin's garbage has gone into the truck.
			if (currentTargetTrashcan != null && currentTargetTrashcan.copyGarbage != null)
				currentTargetTrashcan.copyGarbage.SetActive(false);
			backAction();
		}));
	}

	public void ClearTankGarbageAnimation()
	{
		missionActionList.Add(backAction => PlayStep(clearTankState, clearTankTime, backAction));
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

	// The loader's scoop, with its own end callback instead of endAnimation.
	public void PlayLoaderAnimation(Action callback)
	{
		CloseDropGarbage(false);
		PlayStep(loaderState, loaderTime, callback);
	}

	// Ends the running animation at once (its end callback runs now), and the station lift or
	// landfill cutscene this vehicle is in.
	public void Skip()
	{
		if (enterLandFill != null)
			enterLandFill.Skip();
		if (enterGarbageStation != null)
			enterGarbageStation.Skip();
		if (playingEnd == null)
			return;
		inskip = true;
		FinishStep();
	}

	public void ToggleCopyGarbage(bool flag)
	{
		if (copyGarbage != null)
			copyGarbage.SetActive(flag);
	}

	// Active: the copy's bodies are left to physics (they fall out when the tank tips);
	// inactive: they are held still in the body.
	public void ToogleCopyGarbageActive(bool flag)
	{
		if (copyGarbage == null)
			return;
		foreach (Rigidbody body in copyGarbage.GetComponentsInChildren<Rigidbody>(true))
			body.isKinematic = !flag;
	}

	public void ToggleGarbageRigidbodyParent(bool flag)
	{
		if (garbageRigidbodyParent != null)
			garbageRigidbodyParent.SetActive(flag);
	}

	public void CloseDropGarbage(bool flag)
	{
		if (dropGarbage != null)
			dropGarbage.SetActive(!flag);
	}

	void PlayStep(string state, float time, Action end)
	{
		// A step started over a running one replaces it; the old one's end is dropped.
		if (playingRoutine != null)
			StopCoroutine(playingRoutine);
		playingRoutine = null;
		playingState = state;
		playingEnd = end;
		if (animator != null)
			animator.Play(state);
		if (inskip || time <= 0)
			FinishStep();
		else
			playingRoutine = StartCoroutine(WaitStep(time));
	}

	IEnumerator WaitStep(float time)
	{
		yield return new WaitForSeconds(time);
		playingRoutine = null;
		FinishStep();
	}

	void FinishStep()
	{
		if (playingRoutine != null)
			StopCoroutine(playingRoutine);
		playingRoutine = null;
		if (animator != null)
			animator.Play(playingState, -1, 1f);
		Action end = playingEnd;
		playingEnd = null;
		if (end != null)
			end();
	}
}
