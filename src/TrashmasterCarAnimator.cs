using UnityEngine;

/// <summary>
/// Plays the trashmaster's trash animations and keeps its load in missionInfo: collecting adds
/// one trashcan's weight (up to the capacity), clearing empties the truck.
/// </summary>
public class TrashmasterCarAnimator : MonoBehaviour
{
	public Animator animator;
	public MissionInfo missionInfo;
	public string clearTrashState = "ClearTrash";
	public string collectTrashState = "CollectTrash";
	public float trashcanWeight = 10;
	// Where the truck empties its trash: it turns its back to this point first.
	public Transform backwardPivotTransform;

	public void ClearTrash()
	{
		if (backwardPivotTransform != null)
		{
			Vector3 away = transform.position - backwardPivotTransform.position;
			away.y = 0;
			if (away.sqrMagnitude > 0)
				transform.rotation = Quaternion.LookRotation(away);
		}
		if (animator != null)
			animator.Play(clearTrashState);
		if (missionInfo != null)
			missionInfo.trashmasterCurrentTrashWeightValue = 0;
	}

	public void CollectionTrash()
	{
		if (animator != null)
			animator.Play(collectTrashState);
		if (missionInfo != null)
			missionInfo.trashmasterCurrentTrashWeightValue = Mathf.Min(missionInfo.trashmasterFullCapacityValue,
				missionInfo.trashmasterCurrentTrashWeightValue + trashcanWeight);
	}
}
