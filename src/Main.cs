/*
 * Main is a persistent component that wraps the game data manager. It initializes the manager once
 * from "gde_data", then reads user, car, level and unlock-item records out of its data dictionary
 * by key, and offers typed list and key lookups over those records. Static helpers reach the one
 * instance through Sington(), which builds a scene-surviving object on first use, so coin checks,
 * money changes and item sales all act on the same cached user record. Update opens an exit dialog
 * on Escape, except in the loading and in-game scenes.
 */
using UnityEngine;
using GameDataEditor;
using System.Collections.Generic;
using System;
using ExtensityMethodLibrary;
using PromotSystemLibrary;

public class Main : MonoBehaviour
{
	public GDEUserDataData data ;
	public GDECarData carData ;
	public GDELevelData level ;
	static Main mainSington ;
	/// <summary>
	/// The flag is static and shared by every Main, so Init runs at most once even though both
	/// Awake and Sington call InitGDEDataManager. It is cleared whether or not Init succeeds, so a
	/// failure is logged once and is not retried.
	/// </summary>
	static bool initDataFlag = true;

	void Awake()
	{
		InitGDEDataManager ();
	}
	static void InitGDEDataManager()
	{
		if(initDataFlag)
		{
			if (!GDEDataManager.Init ("gde_data")) {
				Debug.LogError ("Error initializing!");
			}
			initDataFlag = false ;
		}
	}
	public Dictionary<string,object> GetGameDate()
	{
		return GDEDataManager.DataDictionary ;
	}
	public GDELevelData GetNowLevelData(int levelIndex)
	{
		// The key is "level" followed by the index, so index 3 looks up "level3". The result is
		// written into the public level field before it is returned.
		GDEDataManager.DataDictionary.TryGetCustom ("level"+levelIndex.ToString(),out level);
		return level ;
	}
	public GDEUserDataData GetUserData()
	{
		// The user record is cached in data and fetched again only when it is null or keyless, so
		// money changes made on it stay on that one object.
		if(data == null || data.Key == null)
			GDEDataManager.DataDictionary.TryGetCustom ("UserData",out data);
		return data;
	}
	public GDECarData GetNowCarData()
	{
		// The car key is the user record's nowcar value, so this depends on GetUserData finding
		// "UserData".
		GDEDataManager.DataDictionary.TryGetCustom (GetUserData ().nowcar,out carData);
		return carData;
	}
	public bool TryGetCustom<T>(string key,out T value) where T : IGDEData , new()
	{
		return GDEDataManager.DataDictionary.TryGetCustom<string,object,T> (key,out  value);
	}
	public T TryGetCustom<T>(string key) where T : IGDEData , new()
	{
		T t = null; ;
		// Returns the record, or null when the key is missing, which lets GetDataList skip absent
		// keys.
		if(GDEDataManager.DataDictionary.TryGetCustom<string,object,T> (key,out  t))
		{
			return t ;
		}
		return null;
	}
	public List<T> GetDataList<T>() where T : IGDEData , new()
	{
		// The keys come from the schema name derived from T, and each key is then fetched as a T.
		List<string>dataKeys = GetKeysList<T> ();
		return GetDataList<T> (dataKeys);
	}
	/// <summary>
	/// Get Data's List by input dataKeys
	/// </summary>
	public List<T> GetDataList<T>(List<string>dataKeys) where T: IGDEData , new()
	{
		List<T> dataList = new List<T> ();

		// Keys with no matching record are skipped, so the result can be shorter than dataKeys. An
		// empty key list gives an empty list.
		for(int i = 0; i < dataKeys.Count ; i++)
		{
			T t = TryGetCustom<T> (dataKeys [i]);
			if(t!=null)
			{
				dataList.Add (t);
			}
		}
		return dataList;
	}
	public List<string> GetKeysList<T>() where T : IGDEData
	{
		List<string> result_Names = null;
		string schemaNameText = typeof(T).ToString();
		// The schema name is the type name after its last dot, minus its first three and last four
		// characters. For example, GDECarData becomes "CarData" and then "Car". With no dot in the
		// name, LastIndexOf gives -1, so endLength is 0 and the cut starts at index 3.
		int endLength = schemaNameText.LastIndexOf(".") + 1;
		schemaNameText = schemaNameText.Substring(Mathf.Clamp( endLength, 0 , schemaNameText.Length - 1) + 3);
		schemaNameText = schemaNameText.Substring(0, schemaNameText.Length - 4);
		GDEDataManager.GetAllDataKeysBySchema (schemaNameText, out result_Names);
		return result_Names ;
	}
	/// <summary>
	/// Get All Data's name List
	/// </summary>
	public static List<string> GetKeysList<T>(List<T> dataValues) where T : IGDEData {
		List<string> keysList = new List<string> ();
		for(int i = 0 ; i < dataValues.Count ; i++)
		{
			keysList.Add (dataValues[i].Key);
		}
		return keysList;
	}
	public static int GetListIndex<T>(List<T> list,T data) where T : IGDEData , new()
	{
		// A null or keyless record becomes an empty key, which the overload below rejects with a
		// logged error and a result of -1.
		string searchKay = IsNullOrEmpty (data) == true ? string.Empty : data.Key;
		return GetListIndex (list, searchKay);
	}
	public static int GetListIndex<T>(List<T> list,string targetKey) where T : IGDEData , new()
	{
		// Returns the first index whose key equals targetKey exactly. It returns -1 when nothing
		// matches or the key is empty. Null or keyless entries are logged and skipped.
		int resultIndex = -1;
		if(string.IsNullOrEmpty(targetKey) == false)
		{
			for (int i = 0; i < list.Count; i++) {
				if (IsNullOrEmpty (list [i]) == false) {
					if (targetKey == list [i].Key) {
						resultIndex = i;
						break;
					}
				} else {
					if(IsNullOrEmpty(list[i]))
					{
						Debug.LogError ("Error : list["+i.ToString()+"] is null!");
					}
				}
			}
		}
		else
		{
			Debug.LogError ("Error data is null!");
		}
		return resultIndex;
	}
	public static T GetListElementData<T>(List<T> list ,string targetKey) where T : IGDEData , new()
	{
		if(string.IsNullOrEmpty(targetKey) == false)
		{
			for (int i = 0; i < list.Count; i++) {
				if (IsNullOrEmpty (list [i]) == false) {
					// Unlike GetListIndex, this compares keys after trimming whitespace on both
					// sides, so " car1" matches "car1".
					if (targetKey.Trim() == list [i].Key.Trim()) {
						return list [i];
					}
				} else {
					if(IsNullOrEmpty(list[i]))
					{
						Debug.LogError ("Error : list["+i.ToString()+"] is null!");
					}
				}
			}
		}
		else
		{
			Debug.LogError ("Error data is null!");
		}
		return null;
	}
	public static bool IsNullOrEmpty<T>(T value) where T : IGDEData , new()
	{
		// A record counts as empty when it is null or its Key is null or "".
		if(value == null || string.IsNullOrEmpty(value.Key))
		{
			return true ;
		}
		return false;
	}

	/// <summary>
	/// Check Player have more coins then Unlock Item need ?
	/// </summary>
	public static bool CheckEnoughtMoney(GDEUnLockItemData item)
	{
		return CheckEnoughtMoney (item.coin);
	}
	/// <summary>
	/// Check Player have more coins then input count ?
	/// </summary>
	public static bool CheckEnoughtMoney(int count)
	{
		// An equal amount counts as enough: with 100 coins, a price of 100 passes.
		return Sington ().GetUserData ().money >= count ;
	}
	/// <summary>
	/// Player get money , and play player effect
	/// </summary>
	public static void EarnMoney(int count , bool playSoundEffect = true)
	{
		AdjustMoney (count , playSoundEffect) ;
	}
	/// <summary>
	/// Player use money to get Item , and play buy effect . 
	/// </summary>
	/// <param name="item">Item.</param>
	public static void PayMoeny(GDEUnLockItemData item , bool playSoundEffect = true)
	{
		PayMoeny (item.coin , playSoundEffect);
	}
	/// <summary>
	/// Player use money to get Item , and play buy effect .
	/// </summary>
	/// <param name="count">Count.</param>
	public static void PayMoeny(int count , bool playSoundEffect = true)
	{
		// Paying is AdjustMoney with the count negated, so PayMoeny(50) takes 50 from the cached
		// user record.
		AdjustMoney (-count , playSoundEffect);
	}
	public static void AdjustMoney(int countOffset , bool playSoundEffect)
	{
		// The offset goes onto the singleton's cached user record. When asked, the same "Buy"
		// sound plays for both earning and paying.
		Sington ().GetUserData ().money += countOffset ;
		if(playSoundEffect)
			DarkTonic.MasterAudio.MasterAudio.PlaySound ("Buy");
	}
	/// <summary>
	/// Get Schema's Data List
	/// </summary>
	public List<string> GetKeysBySchema(string schemaName)
	{
		List<string> data_key_list;
		GDEDataManager.GetAllDataKeysBySchema (schemaName, out data_key_list);
		return data_key_list ;
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape is ignored in the "Loading" and "ingame" scenes, and while an object named
			// "ExitGame" exists, so a second dialog cannot open.
			if(Application.loadedLevelName == "Loading")
			{
				return;
			}
			if(Application.loadedLevelName == "ingame")
			{
				return;
			}
			if(GameObject.Find("ExitGame") != null)
			{
				return;
			}
			SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
			// The instance is renamed to "ExitGame", dropping Unity's clone suffix, so the Find
			// check above sees it on the next press.
			GameObject exitDialog = Instantiate(Resources.Load("ExitGame")) as GameObject;
			exitDialog.name = "ExitGame";
		}
	}
	public static void SellUnlockItems(GDEUnLockItemData item)
	{
		if (item == null) {
			Debug.LogError ("GDEUnLockItemData Item is null");	
			return ;
		}
		// A goodcount of -1 returns at once and is never decremented. CheckUnlockItemsAvailable
		// treats it as available, since only 0 means sold out.
		if(item.goodcount == -1)
			return ;
		// Each sale takes one from goodcount. If the item names a firstPurchaseUnlock, that record
		// is fetched and sold too. This recurses along the chain until an item has no next key,
		// has a count of -1, or is missing (logged as null).
		if (item.goodcount > 0) {
			item.goodcount -- ;
			//Remove wheel , remove paint , remove image . all items has "firstPurchaseUnlock parameres" , exp : Remove Wheel_1 then set Wheel_2 is to shopping ; but some else is not like that , exp : need cost 100 coins to buy,"firstPurchaseUnlock" is empty ,
			if(! string.IsNullOrEmpty(item.firstPurchaseUnlock))
			{
				GDEUnLockItemData nextItem ;
				GDEDataManager.DataDictionary.TryGetCustom (item.firstPurchaseUnlock , out nextItem) ;
				SellUnlockItems(nextItem) ;
			}
		} else {
			// A count of 0, or any negative count other than -1, logs an error and changes
			// nothing.
			Debug.LogError (item.Key + " --> Good have been sell out. Shouldn't be selled again");
		}
	}
	public static Main Sington()
	{
		// The first call creates a "Main" object that survives scene loads and adds this component
		// to it. A Main placed in a scene never assigns mainSington, so the singleton is always
		// the one built here.
		if(mainSington==null)
		{
			GameObject mainObj = new GameObject ();
			mainObj.name = "Main";
			GameObject.DontDestroyOnLoad (mainObj);
			mainSington = mainObj.AddComponent<Main> ();
			InitGDEDataManager ();
			return mainSington;
		}
		return mainSington ;
	}
	/// <summary>
	/// Check player has rest number to get this item
	/// </summary>
	public static bool CheckUnlockItemsAvailable(GDEUnLockItemData item)
	{
		// Only a count of exactly 0 is unavailable; -1 and positive counts pass.
		if(item.goodcount == 0)
		{
			return false ;
		}
		return true ;
	}
}
