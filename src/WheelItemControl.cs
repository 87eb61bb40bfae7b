using System.Collections.Generic;
using GameDataEditor;

/// <summary>
/// The garage's wheel list for the shown vehicle.
/// </summary>
public class WheelItemControl : CarItemsControl {

	protected override string ClickNotification
	{
		get { return "ChangeWheel"; }
	}

	protected override List<GDEItemData> GetList(GDECarData car)
	{
		return car.wheel_list;
	}

	protected override GDEItemData GetNowItem(GDECarData car)
	{
		return car.nowwheel;
	}
}
