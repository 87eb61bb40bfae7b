using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button showing one of its states: 0 normal, 1 selected, further states when listed. Each state
/// may have a sprite for the image and an object shown only in that state.
/// </summary>
public class TwoStateButton : MonoBehaviour
{
	public Image targetImage;
	public List<Sprite> stateSprites = new List<Sprite>();
	public List<GameObject> stateObjects = new List<GameObject>();
	public int nowState;

	public void ChangeToNormal()
	{
		ChangeTo(0);
	}

	public void ChangeToSelect()
	{
		ChangeTo(1);
	}

	public void ChangeTo(int state)
	{
		nowState = state;
		if (targetImage != null && state >= 0 && state < stateSprites.Count && stateSprites[state] != null)
		{
			targetImage.sprite = stateSprites[state];
		}
		for (int i = 0; i < stateObjects.Count; i++)
		{
			if (stateObjects[i] != null)
			{
				stateObjects[i].SetActive(i == state);
			}
		}
	}

	// The static forms accept a button that is not there.
	public static void ChangeTo(TwoStateButton button, int state)
	{
		if (button != null)
		{
			button.ChangeTo(state);
		}
	}

	public static void ChangeToNormal(TwoStateButton button)
	{
		ChangeTo(button, 0);
	}

	public static void ChangeToSelect(TwoStateButton button)
	{
		ChangeTo(button, 1);
	}
}
