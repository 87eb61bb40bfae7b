using UnityEngine;

/// <summary>
/// A window of the game: opening shows it, closing hides it.
/// </summary>
public class GameWindowInterface : MonoBehaviour {

	public virtual void OpenWindow()
	{
		gameObject.SetActive(true);
	}

	public virtual void CloseWindow()
	{
		gameObject.SetActive(false);
	}
}
