using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A level button: its number, and either the lock or the stars earned. A click on an unlocked
/// level starts it.
/// </summary>
public class LevelIcon : MonoBehaviour {

	public int level;
	public int starCount;

	public Text levelText;
	public GameObject lockObj;
	public GameObject[] stars = new GameObject[0];

	void Start()
	{
		GetComponent<Button>().onClick.AddListener(OnClick);
	}

	void OnClick()
	{
		if (!Main.Sington().GetNowLevelData(level).isunlcok)
			return;
		Main.Sington().GetUserData().nowlevel = level;
		Loading.LoadGameLevel();
	}

	public void SetLock()
	{
		lockObj.SetActive(true);
		levelText.text = level.ToString();
		ShowStars(0);
	}

	public void SetUnLock()
	{
		lockObj.SetActive(false);
		levelText.text = level.ToString();
		ShowStars(starCount);
	}

	void ShowStars(int count)
	{
		for (int i = 0; i < stars.Length; i++)
		{
			stars[i].SetActive(i < count);
		}
	}
}
