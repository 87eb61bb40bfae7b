using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A garage tab button that stays chosen: its image shows the chosen or the normal sprite.
/// </summary>
public class ThreeStateButton : MonoBehaviour {

	public Button _button;
	public Image image;
	public Sprite normalSprite;
	public Sprite choosedSprite;

	[SerializeField]
	bool isChoosed;
	public bool IsChoosed
	{
		get { return isChoosed; }
	}

	public void SetChoosed(bool choosed)
	{
		isChoosed = choosed;
		if (image != null)
		{
			image.sprite = choosed ? choosedSprite : normalSprite;
		}
	}
}
