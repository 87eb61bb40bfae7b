using System.Collections.Generic;
using GameDataEditor;

/// <summary>
/// The garage's paint list for the shown vehicle.
/// </summary>
public class PaintItemControl : CarItemsControl {

	protected override string ClickNotification
	{
		get { return "ChangeColor"; }
	}

	protected override List<GDEItemData> GetList(GDECarData car)
	{
		return car.paint_list;
	}

	protected override GDEItemData GetNowItem(GDECarData car)
	{
		return car.nowpaint;
	}
}
