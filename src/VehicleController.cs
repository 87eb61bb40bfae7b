using UnityEngine;

/// <summary>
/// Whether someone is aboard to drive the vehicle; the car controller follows it.
/// </summary>
public class VehicleController : MonoBehaviour
{
	[SerializeField]
	bool canUse = true;

	public bool isCanUse
	{
		get { return canUse; }
		set
		{
			canUse = value;
			RCCCarControllerV2 car = GetComponent<RCCCarControllerV2>();
			if (car != null)
			{
				car.canControl = value;
			}
		}
	}
}
