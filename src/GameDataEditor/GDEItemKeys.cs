/*
 * Holds a flat table of public static strings. Their values are the entry keys and fixed type
 * names used across the game data: 40 levels, vehicles, trashmaster entries, per-vehicle paint,
 * wheel and image items, shop packs, scenes, user data, unlock items, unlock types, item types and
 * lottery entries. Each field name is a group prefix, an underscore and then the value itself, so
 * only the string value, never the field name, reaches any key built from it. The fields are
 * static but neither const nor readonly, so an assignment anywhere changes the value that every
 * later reader sees.
 */
namespace GameDataEditor
{
    public class GDEItemKeys
    {
		/// <summary>
		/// Level keys run from level1 to level40 with no gaps, and each value is the part of the
		/// field name after Level_. For example, a GDELevelData built with Level_level1 as its key
		/// has its hp setter write to level1_hp, because that class joins its key, an underscore
		/// and the field key.
		/// </summary>
		public static string Level_level1 = "level1";
		public static string Level_level2 = "level2";
		public static string Level_level3 = "level3";
		public static string Level_level4 = "level4";
		public static string Level_level5 = "level5";
		public static string Level_level6 = "level6";
		public static string Level_level7 = "level7";
		public static string Level_level8 = "level8";
		public static string Level_level9 = "level9";
		public static string Level_level10 = "level10";
		public static string Level_level11 = "level11";
		public static string Level_level12 = "level12";
		public static string Level_level13 = "level13";
		public static string Level_level14 = "level14";
		public static string Level_level15 = "level15";
		public static string Level_level16 = "level16";
		public static string Level_level17 = "level17";
		public static string Level_level18 = "level18";
		public static string Level_level19 = "level19";
		public static string Level_level20 = "level20";
		public static string Level_level21 = "level21";
		public static string Level_level22 = "level22";
		public static string Level_level23 = "level23";
		public static string Level_level24 = "level24";
		public static string Level_level25 = "level25";
		public static string Level_level26 = "level26";
		public static string Level_level27 = "level27";
		public static string Level_level28 = "level28";
		public static string Level_level29 = "level29";
		public static string Level_level30 = "level30";
		public static string Level_level31 = "level31";
		public static string Level_level32 = "level32";
		public static string Level_level33 = "level33";
		public static string Level_level34 = "level34";
		public static string Level_level35 = "level35";
		public static string Level_level36 = "level36";
		public static string Level_level37 = "level37";
		public static string Level_level38 = "level38";
		public static string Level_level39 = "level39";
		public static string Level_level40 = "level40";
		/// <summary>
		/// Only two vehicle entries are listed, car1 and loader1. Each has its own block of paints,
		/// wheels and images below, whose values start with the same stem.
		/// </summary>
		public static string Car_car1 = "car1";
		public static string Car_loader1 = "loader1";
		/// <summary>
		/// Trashmaster entries are numbered 1 to 8, plus one unnumbered entry that is declared
		/// between 6 and 7 rather than in numeric order.
		/// </summary>
		public static string Trashmaster_trashmaster1 = "trashmaster1";
		public static string Trashmaster_trashmaster2 = "trashmaster2";
		public static string Trashmaster_trashmaster3 = "trashmaster3";
		public static string Trashmaster_trashmaster4 = "trashmaster4";
		public static string Trashmaster_trashmaster5 = "trashmaster5";
		public static string Trashmaster_trashmaster6 = "trashmaster6";
		/// <summary>
		/// This value, trashmaster, differs from ItemType_Trashmaster's value only in the case of
		/// its first letter, so the two are distinct strings only under a case-sensitive
		/// comparison.
		/// </summary>
		public static string Trashmaster_trashmaster = "trashmaster";
		public static string Trashmaster_trashmaster7 = "trashmaster7";
		public static string Trashmaster_trashmaster8 = "trashmaster8";
		/// <summary>
		/// Item values join the vehicle key, an underscore and the part name, so car1 plus Paint1
		/// gives car1_Paint1. Each vehicle gets five paints, five wheels and ten images.
		/// </summary>
		public static string Item_car1_Paint1 = "car1_Paint1";
		public static string Item_car1_Paint2 = "car1_Paint2";
		public static string Item_car1_Paint3 = "car1_Paint3";
		public static string Item_car1_Paint4 = "car1_Paint4";
		public static string Item_car1_Paint5 = "car1_Paint5";
		public static string Item_car1_Wheel1 = "car1_Wheel1";
		public static string Item_car1_Wheel2 = "car1_Wheel2";
		public static string Item_car1_Wheel3 = "car1_Wheel3";
		public static string Item_car1_Wheel4 = "car1_Wheel4";
		public static string Item_car1_Wheel5 = "car1_Wheel5";
		/// <summary>
		/// Images run to ten per vehicle. In plain ordinal string order car1_Image10 sorts before
		/// car1_Image2, because '1' comes before '2', so ordering by value does not follow the
		/// numbers.
		/// </summary>
		public static string Item_car1_Image1 = "car1_Image1";
		public static string Item_car1_Image2 = "car1_Image2";
		public static string Item_car1_Image3 = "car1_Image3";
		public static string Item_car1_Image4 = "car1_Image4";
		public static string Item_car1_Image5 = "car1_Image5";
		public static string Item_car1_Image6 = "car1_Image6";
		public static string Item_car1_Image7 = "car1_Image7";
		public static string Item_car1_Image8 = "car1_Image8";
		public static string Item_car1_Image9 = "car1_Image9";
		public static string Item_car1_Image10 = "car1_Image10";
		/// <summary>
		/// This block repeats car1's layout of five paints, five wheels and ten images with loader1
		/// as the stem, so loader1 plus Wheel3 gives loader1_Wheel3.
		/// </summary>
		public static string Item_loader1_Paint1 = "loader1_Paint1";
		public static string Item_loader1_Paint2 = "loader1_Paint2";
		public static string Item_loader1_Paint3 = "loader1_Paint3";
		public static string Item_loader1_Paint4 = "loader1_Paint4";
		public static string Item_loader1_Paint5 = "loader1_Paint5";
		public static string Item_loader1_Wheel1 = "loader1_Wheel1";
		public static string Item_loader1_Wheel2 = "loader1_Wheel2";
		public static string Item_loader1_Wheel3 = "loader1_Wheel3";
		public static string Item_loader1_Wheel4 = "loader1_Wheel4";
		public static string Item_loader1_Wheel5 = "loader1_Wheel5";
		public static string Item_loader1_Image1 = "loader1_Image1";
		public static string Item_loader1_Image2 = "loader1_Image2";
		public static string Item_loader1_Image3 = "loader1_Image3";
		public static string Item_loader1_Image4 = "loader1_Image4";
		public static string Item_loader1_Image5 = "loader1_Image5";
		public static string Item_loader1_Image6 = "loader1_Image6";
		public static string Item_loader1_Image7 = "loader1_Image7";
		public static string Item_loader1_Image8 = "loader1_Image8";
		public static string Item_loader1_Image9 = "loader1_Image9";
		public static string Item_loader1_Image10 = "loader1_Image10";
		/// <summary>
		/// Shop pack keys run from pack1 to pack5. The pack1Unlock to pack5Unlock values further
		/// down are each of these with Unlock appended.
		/// </summary>
		public static string Shop_pack1 = "pack1";
		public static string Shop_pack2 = "pack2";
		public static string Shop_pack3 = "pack3";
		public static string Shop_pack4 = "pack4";
		public static string Shop_pack5 = "pack5";
		/// <summary>
		/// Scene keys run from scene1 to scene4, and scene1Unlock to scene4Unlock below are these
		/// values with Unlock appended.
		/// </summary>
		public static string Scene_scene1 = "scene1";
		public static string Scene_scene2 = "scene2";
		public static string Scene_scene3 = "scene3";
		public static string Scene_scene4 = "scene4";
		public static string UserData_UserData = "UserData";
		/// <summary>
		/// Unlock item values here append Unlock to another key's value, as scene1 becomes
		/// scene1Unlock. From LotteryChanceUnlock onward, several values do not follow that
		/// pattern.
		/// </summary>
		public static string UnLockItem_scene1Unlock = "scene1Unlock";
		public static string UnLockItem_scene2Unlock = "scene2Unlock";
		public static string UnLockItem_scene3Unlock = "scene3Unlock";
		public static string UnLockItem_scene4Unlock = "scene4Unlock";
		public static string UnLockItem_pack1Unlock = "pack1Unlock";
		public static string UnLockItem_pack2Unlock = "pack2Unlock";
		public static string UnLockItem_pack3Unlock = "pack3Unlock";
		public static string UnLockItem_pack4Unlock = "pack4Unlock";
		public static string UnLockItem_pack5Unlock = "pack5Unlock";
		/// <summary>
		/// The values car1Unlock to car8Unlock cover eight numbered cars, while the Car_ group
		/// lists only car1 and loader1. car7Unlock and car8Unlock are declared apart from the first
		/// six.
		/// </summary>
		public static string UnLockItem_car1Unlock = "car1Unlock";
		public static string UnLockItem_car2Unlock = "car2Unlock";
		public static string UnLockItem_car3Unlock = "car3Unlock";
		public static string UnLockItem_car4Unlock = "car4Unlock";
		public static string UnLockItem_car5Unlock = "car5Unlock";
		public static string UnLockItem_car6Unlock = "car6Unlock";
		public static string UnLockItem_loader1Unlock = "loader1Unlock";
		public static string UnLockItem_carPaintUnlock = "carPaintUnlock";
		public static string UnLockItem_carWheelUnlock = "carWheelUnlock";
		public static string UnLockItem_car7Unlock = "car7Unlock";
		public static string UnLockItem_car8Unlock = "car8Unlock";
		public static string UnLockItem_trashmaster7Unlock = "trashmaster7Unlock";
		public static string UnLockItem_trashmaster8Unlock = "trashmaster8Unlock";
		public static string UnLockItem_LotteryChanceUnlock = "LotteryChanceUnlock";
		/// <summary>
		/// Lottery reward values run from LotteryRewardCoin1 to LotteryRewardCoin10, then drop Coin
		/// from the name for 11 to 13, so no single prefix plus a number yields all thirteen
		/// values.
		/// </summary>
		public static string UnLockItem_LotteryRewardCoin1 = "LotteryRewardCoin1";
		public static string UnLockItem_LotteryRewardCoin2 = "LotteryRewardCoin2";
		public static string UnLockItem_LotteryRewardCoin3 = "LotteryRewardCoin3";
		public static string UnLockItem_LotteryRewardCoin4 = "LotteryRewardCoin4";
		public static string UnLockItem_LotteryRewardCoin5 = "LotteryRewardCoin5";
		public static string UnLockItem_LotteryRewardCoin6 = "LotteryRewardCoin6";
		public static string UnLockItem_LotteryRewardCoin7 = "LotteryRewardCoin7";
		public static string UnLockItem_LotteryRewardCoin8 = "LotteryRewardCoin8";
		public static string UnLockItem_LotteryRewardCoin9 = "LotteryRewardCoin9";
		public static string UnLockItem_LotteryRewardCoin10 = "LotteryRewardCoin10";
		public static string UnLockItem_LotteryReward11 = "LotteryReward11";
		public static string UnLockItem_LotteryReward12 = "LotteryReward12";
		public static string UnLockItem_LotteryReward13 = "LotteryReward13";
		/// <summary>
		/// removead and removead_FirstPurchase are separate keys; the second is the first with
		/// _FirstPurchase appended.
		/// </summary>
		public static string UnLockItem_removead = "removead";
		public static string UnLockItem_removead_FirstPurchase = "removead_FirstPurchase";
		public static string UnLockItem_IgnoreNullUnlockItem = "IgnoreNullUnlockItem";
		/// <summary>
		/// WatchAdUnlockWheel and WatchAdUnlockPaint name the same parts as carWheelUnlock and
		/// carPaintUnlock, but they are distinct values.
		/// </summary>
		public static string UnLockItem_WatchAdUnlockWheel = "WatchAdUnlockWheel";
		public static string UnLockItem_WatchAdUnlockPaint = "WatchAdUnlockPaint";
		public static string UnLockItem_UnlockImageType1 = "UnlockImageType1";
		public static string UnLockItem_UnlockImageType2 = "UnlockImageType2";
		public static string UnLockItem_UnlockImageType3 = "UnlockImageType3";
		public static string UnLockItem_UnlockImageType4 = "UnlockImageType4";
		public static string UnLockItem_UnlockImageType5 = "UnlockImageType5";
		/// <summary>
		/// Image reward values come in truck and loader pairs counting down from 4 to 2. The loader
		/// values spell loader in lower case, while Truck is capitalised.
		/// </summary>
		public static string UnLockItem_LotteryRewardImageTruck4 = "LotteryRewardImageTruck4";
		public static string UnLockItem_LotteryRewardImageloader4 = "LotteryRewardImageloader4";
		public static string UnLockItem_LotteryRewardImageTruck3 = "LotteryRewardImageTruck3";
		public static string UnLockItem_LotteryRewardImageloader3 = "LotteryRewardImageloader3";
		public static string UnLockItem_LotteryRewardImageTruck2 = "LotteryRewardImageTruck2";
		public static string UnLockItem_LotteryRewardImageloader2 = "LotteryRewardImageloader2";
		/// <summary>
		/// Unlock type values are bare words. The compound values CoinAndDollar, CoinAndAd and
		/// AdAndDollar are separate strings, not built by joining the others, and they say Ad where
		/// the single type says WatchAd.
		/// </summary>
		public static string UnlockType_Coin = "Coin";
		public static string UnlockType_Dollar = "Dollar";
		public static string UnlockType_WatchAd = "WatchAd";
		public static string UnlockType_CoinAndDollar = "CoinAndDollar";
		public static string UnlockType_CoinAndAd = "CoinAndAd";
		public static string UnlockType_AdAndDollar = "AdAndDollar";
		public static string UnlockType_Gift = "Gift";
		/// <summary>
		/// There are ten item type values, all capitalised words with no number. Scene differs from
		/// the scene entry keys in case as well as by having no number.
		/// </summary>
		public static string ItemType_Vehicle = "Vehicle";
		public static string ItemType_Wheel = "Wheel";
		public static string ItemType_Paint = "Paint";
		public static string ItemType_Scene = "Scene";
		public static string ItemType_CashPack = "CashPack";
		public static string ItemType_Trashmaster = "Trashmaster";
		public static string ItemType_LotteryChance = "LotteryChance";
		public static string ItemType_RemoveAd = "RemoveAd";
		public static string ItemType_LotteryEmpty = "LotteryEmpty";
		public static string ItemType_Image = "Image";
		/// <summary>
		/// Lottery keys run from Lottery1 to Lottery18. A GDELotteryData built with
		/// Lottery_Lottery1 stores its probability under Lottery1_probability.
		/// </summary>
		public static string Lottery_Lottery1 = "Lottery1";
		public static string Lottery_Lottery2 = "Lottery2";
		public static string Lottery_Lottery3 = "Lottery3";
		public static string Lottery_Lottery4 = "Lottery4";
		public static string Lottery_Lottery5 = "Lottery5";
		public static string Lottery_Lottery6 = "Lottery6";
		public static string Lottery_Lottery7 = "Lottery7";
		public static string Lottery_Lottery8 = "Lottery8";
		public static string Lottery_Lottery9 = "Lottery9";
		public static string Lottery_Lottery10 = "Lottery10";
		public static string Lottery_Lottery11 = "Lottery11";
		public static string Lottery_Lottery12 = "Lottery12";
		public static string Lottery_Lottery13 = "Lottery13";
		public static string Lottery_Lottery14 = "Lottery14";
		public static string Lottery_Lottery15 = "Lottery15";
		public static string Lottery_Lottery16 = "Lottery16";
		public static string Lottery_Lottery17 = "Lottery17";
		public static string Lottery_Lottery18 = "Lottery18";
    }
}
