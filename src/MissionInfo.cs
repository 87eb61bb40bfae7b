using UnityEngine;

/// <summary>
/// How much trash the truck carries against what it can hold.
/// </summary>
public class MissionInfo : MonoBehaviour
{
	public float trashmasterFullCapacityValue = 100;
	public float trashmasterCurrentTrashWeightValue;

	// A level starts with an empty truck.
	public void Init()
	{
		trashmasterCurrentTrashWeightValue = 0;
	}
}
