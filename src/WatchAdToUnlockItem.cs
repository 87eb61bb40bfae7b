using UnityEngine;

/// <summary>
/// The offer to unlock a garage item by watching an ad; info is its popup.
/// </summary>
public class WatchAdToUnlockItem : MonoBehaviour {

	public GameObject info;

	/// <summary>
	/// Hides the popup of every offer in the scene.
	/// </summary>
	public static void CloseInfo()
	{
		foreach (WatchAdToUnlockItem item in FindObjectsOfType<WatchAdToUnlockItem>())
		{
			if (item.info != null)
			{
				item.info.SetActive(false);
			}
		}
	}
}
