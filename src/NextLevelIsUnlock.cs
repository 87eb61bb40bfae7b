using UnityEngine;

/// <summary>
/// Whether the level after the current one exists and is unlocked.
/// </summary>
public static class NextLevelIsUnlock
{
	// The answer also shows or hides the given object, when there is one.
	public static bool CheckShow(GameObject target)
	{
		GameDataEditor.GDELevelData next = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1);
		bool unlocked = !Main.IsNullOrEmpty(next) && next.isunlcok;
		if (target != null)
		{
			target.SetActive(unlocked);
		}
		return unlocked;
	}
}
