using UnityEngine;

/// <summary>
/// Leaves the current scene through a screen fade, remembering it as lastSceneName.
/// </summary>
public static class ChangeScene
{
	public static string lastSceneName;

	public static void StartChange(string sceneName, float time)
	{
		lastSceneName = Application.loadedLevelName;
		FadeEffect.DoChangeScene (sceneName, time * 0.5f, time * 0.5f);
	}
}
