using System.Collections.Generic;
using GameDataEditor;

/// <summary>
/// The garage's vinyl list for the shown vehicle.
/// </summary>
public class VinylsItemControl : CarItemsControl {

	protected override string ClickNotification
	{
		get { return "ChangeVinyls"; }
	}

	protected override List<GDEItemData> GetList(GDECarData car)
	{
		return car.image_list;
	}

	protected override GDEItemData GetNowItem(GDECarData car)
	{
		return car.nowimage;
	}
}
