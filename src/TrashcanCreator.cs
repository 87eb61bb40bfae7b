using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The root of a level prefab: holds the level's MissionNodes and runs them one after another.
/// </summary>
public class TrashcanCreator : MonoBehaviour
{
	public List<MissionNode> missionNodes = new List<MissionNode>();
	public MissionNode nowMissionNode;
	// Where the level's vehicles wait: the loader, when the level has one, and the truck, which is
	// driven first.
	public Transform loaderStartPoint;
	public Transform truckStartPoint;

	// The vehicles are in place before the first step starts, since its navigation starts at them.
	void Awake()
	{
		if (loaderStartPoint != null)
			CarParkGameRule.single.LoadVehicleInLevel(CarType.Loader, loaderStartPoint);
		if (truckStartPoint != null)
			CarParkGameRule.single.LoadVehicleInLevel(CarType.GarbageTruck, truckStartPoint);
	}

	public void LevelInit()
	{
		missionNodes = new List<MissionNode>(GetComponentsInChildren<MissionNode>(true));
		// Every step is prepared first, so the later steps' areas and bins stay hidden until their
		// turn; then the first one starts.
		for (int i = 0; i < missionNodes.Count; i++)
		{
			missionNodes[i].creator = this;
			missionNodes[i].MissionInit();
		}
		StartMission(0);
	}

	public void NextMission(MissionNode finished)
	{
		int index = missionNodes.IndexOf(finished);
		if (index >= 0)
			StartMission(index + 1);
	}

	void StartMission(int index)
	{
		nowMissionNode = index < missionNodes.Count ? missionNodes[index] : null;
		if (nowMissionNode != null)
			nowMissionNode.MissionStart();
	}
}
