using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The trashmaster truck: announces itself to the level ("RecivedTrashmaster") and plays its
/// action states one by one, each NextMission playing the next (from the first again after the
/// last). In skip mode a state is shown at its end.
/// </summary>
public class TrashmasterBehaviourControl : MonoBehaviour
{
	public MissionInfo currentMissionInfo;
	public Animator animator;
	public List<string> missionStates = new List<string>();
	public bool inSkip;
	private int missionIndex;

	void Start()
	{
		NotificationCenter.DefaultCenter.PostNotification(this, "RecivedTrashmaster");
	}

	public void NextMission()
	{
		if (animator == null || missionStates.Count == 0)
			return;
		missionIndex %= missionStates.Count;
		animator.Play(missionStates[missionIndex], -1, inSkip ? 1f : 0f);
		missionIndex++;
	}
}
