using UnityEngine;

/// <summary>
/// The game's time scale: 0 stops the game time, 1 runs it.
/// </summary>
public static class TimeManager
{
	public static float scale
	{
		get { return Time.timeScale; }
		set { Time.timeScale = value; }
	}
}
