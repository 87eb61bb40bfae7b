using UnityEngine;

/// <summary>
/// Whether the offer to skip to the next level shows: the level after the current one exists and
/// is still locked.
/// </summary>
public static class NextLevelIsUnlock
{
	// The answer also shows or hides the given object, when there is one.
	public static bool CheckShow(GameObject target)
	{
		GameDataEditor.GDELevelData next = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1);
		bool show = !Main.IsNullOrEmpty(next) && !next.isunlcok;
		if (target != null)
		{
			target.SetActive(show);
		}
		return show;
	}
}
