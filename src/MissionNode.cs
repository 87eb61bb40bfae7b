using UnityEngine;

/// <summary>
/// One step of a level, run by the level's TrashcanCreator in children order: MissionInit prepares
/// it, MissionStart makes it the current step, MissionComplete ends it and starts the next one.
/// </summary>
public class MissionNode : EasyPrefabExData
{
	public bool isActive;
	[HideInInspector]
	public TrashcanCreator creator;

	public virtual void MissionInit()
	{
		isActive = false;
	}

	public virtual void MissionStart()
	{
		isActive = true;
	}

	public virtual void MissionComplete()
	{
		// A step that is not running has nothing to hand on, so a late or repeated call is ignored.
		if (!isActive)
			return;
		isActive = false;
		if (creator != null)
			creator.NextMission(this);
	}
}
