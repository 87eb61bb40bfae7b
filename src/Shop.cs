/*
 * A shop window that, when opened, hides buttons found in the scene and remembers them in
 * coinbutton, then brings them all back on close. Outside the Garage scene it shows its own close
 * button and coin display. In the Garage it also hides the remove-ad button and the settings
 * object, and hides its own close button and coins.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class Shop : GameWindowInterface
{
	public GameObject closeButton;
	public GameObject coins;
	public List<GameObject> coinbutton = new List<GameObject>();

	// Use this for initialization
	void Start()
	{
	
	}

	public void Back()
	{
		// Back returns to the previously recorded scene through the "Loading" scene.
		Loading.LoadScene(ChangeScene.lastSceneName, "Loading");
	}

	public void AddButton(GameObject obj)
	{
		coinbutton.Add(obj);
	}
	public override void OpenWindow ()
	{
		base.OpenWindow ();
		Coins[] allCoins = FindObjectsOfType<Coins>();
		foreach(Coins coin in allCoins)
		{
			if(coin)
			{
				// Only a direct child named "Button" under each Coins object is hidden and
				// remembered.
				Transform button = coin.transform.FindChild("Button") ;
				if(button)
				{
					button.gameObject.SetActive (false);
					AddButton(button.gameObject);
				}
			}
		}
		if(Application.loadedLevelName != "Garage")
		{
			closeButton.SetActive(true);
			coins.SetActive(true);
		}else
		{
			// The Garage branch needs a RemoveAdButton in the scene and TestWindow.test to be set.
			RemoveAdButton removeButton = FindObjectOfType<RemoveAdButton>();
			removeButton.gameObject.SetActive(false);
			coinbutton.Add(removeButton.gameObject);
			
			coins.SetActive(false);
			
			TestWindow.test.settingobj.gameObject.SetActive(false);
			coinbutton.Add(TestWindow.test.settingobj.gameObject);
			closeButton.SetActive(false);
		}
	}

	public override void CloseWindow ()
	{
		base.CloseWindow ();
		// Every remembered object is reactivated and removed, front first, leaving the list empty
		// for the next open.
		while(coinbutton.Count>0)
		{
			coinbutton[0].SetActive(true);
			coinbutton.RemoveAt(0);
		}
	}
	void OnBuy1()
	{
	}
	void OnBuy2()
	{
	}
	void OnBuy3()
	{
	}
	void OnBuy4()
	{
	}
	void OnBuy5()
	{
	}
	void OnBuy6()
	{
	}


}
