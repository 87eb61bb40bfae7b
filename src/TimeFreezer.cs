using UnityEngine;

/// <summary>
/// Stops the game time while a window is open and gives back the scale it had.
/// </summary>
public class TimeFreezer : MonoBehaviour {

	bool frozen;
	float savedScale = 1f;

	public void FreezeTime()
	{
		if (frozen)
			return;
		savedScale = TimeManager.scale;
		TimeManager.scale = 0;
		frozen = true;
	}

	public void UnFreezeTime()
	{
		if (!frozen)
			return;
		TimeManager.scale = savedScale;
		frozen = false;
	}
}
