/*
 * Restores past purchases on Start. It checks each game-data entry's purchase id with SDKManager
 * and marks matching entries unlocked. useCarData and useSceneData switch the car and scene
 * passes, and any restored item also turns off banner and interstitial ads. It can also be run by
 * hand from the context menu.
 */
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;

public class RestorePurchaseCheck : MonoBehaviour
{
    List<GDECarData> carDatas = new List<GDECarData>();
    List<GDESceneData> sceneDatas = new List<GDESceneData>();
    //给礼物车解锁的标志位
    bool giveGiftCar = false;
    public bool useCarData = true;
    public bool useSceneData = false;
    public bool useModeData = false;
    public string modeBuyKey = "casual_0.99";

	// Use this for initialization
	void Start () 
    {
        RestorePurchase();
	}

    /// <summary>
    /// 恢复购买
    /// </summary>
    [ContextMenu("RestorePurchase")]
    public void RestorePurchase()
    {
        #region 恢复购买
        if(useCarData)
        {
            // Reads every car entry by key into carDatas before any check runs.
            List<string> keys = Main.Sington().GetKeysList<GDECarData>();
            foreach (string key in keys)
            {
                GDECarData temp;
                Main.Sington().GetGameDate().TryGetCustom(key, out temp);
                carDatas.Add(temp);
            }

            for (int i = 0; i < carDatas.Count; i++)
            {
                if(SDKManager.Instance().CheckRestoreItem(carDatas[i].unLockItem.purchaseId))
                {
                    carDatas[i].isunlcok = true;
                    SDKManager.Instance().CloseAdMobeBannerAllTheTime();
                    SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
                    giveGiftCar = true;
                }

                // Compares the entry's unlock type key with the name of the Gift value in
                // GDEUnlockTypeDataKeys.
                if(giveGiftCar && carDatas[i].unLockItem.unlockType.Key == GDEUnlockTypeDataKeys.Gift.ToString())
                {
                    carDatas[i].isunlcok = true;
                }
            }
        }

        if (useSceneData)
        {
            List<string> keys = Main.Sington().GetKeysList<GDESceneData>();
            foreach (string key in keys)
            {
                GDESceneData temp;
                Main.Sington().GetGameDate().TryGetCustom(key, out temp);
                sceneDatas.Add(temp);
            }
            for (int i = 0; i < sceneDatas.Count; i++)
            {
                // Scenes are matched by their paykey field rather than by an unlock item.
                if (SDKManager.Instance().CheckRestoreItem(sceneDatas[i].paykey))
                {
                    sceneDatas[i].isunlcok = true;
                    SDKManager.Instance().CloseAdMobeBannerAllTheTime();
                    SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
                }
            }
            
        }

        if(useModeData)
        {
           
        }
        #endregion
    }
}
