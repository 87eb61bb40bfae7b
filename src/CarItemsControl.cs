using System.Collections.Generic;
using UnityEngine;
using EnhancedUI.EnhancedScroller;
using GameDataEditor;

/// <summary>
/// The common part of the garage's paint, wheel and vinyl lists: one CarItemsView per item of the
/// shown vehicle's list, cloned from itemPrefab under content, the current item checked.
/// </summary>
public abstract class CarItemsControl : MonoBehaviour {

	public GameObject itemPrefab;
	public Transform content;
	public EnhancedScroller scroller;
	public List<CarItemsView> items = new List<CarItemsView>();

	protected abstract string ClickNotification { get; }
	protected abstract List<GDEItemData> GetList(GDECarData car);
	protected abstract GDEItemData GetNowItem(GDECarData car);

	public void Init()
	{
		FreshView(true);
	}

	/// <summary>
	/// With rebuild the views are laid out again for the shown vehicle; otherwise only their lock and
	/// checked flags are refreshed.
	/// </summary>
	public void FreshView(bool rebuild)
	{
		GDECarData car = Garage.single.GetNowCar();
		List<GDEItemData> list = GetList(car);
		if (rebuild)
		{
			while (items.Count > list.Count)
			{
				Destroy(items[items.Count - 1].gameObject);
				items.RemoveAt(items.Count - 1);
			}
			while (items.Count < list.Count)
			{
				GameObject item = Instantiate(itemPrefab);
				item.transform.SetParent(content != null ? content : transform, false);
				item.SetActive(true);
				items.Add(item.GetComponent<CarItemsView>());
			}
			for (int i = 0; i < list.Count; i++)
			{
				items[i]._data = list[i];
				items[i].clickNotification = ClickNotification;
			}
		}

		int nowIndex = Main.GetListIndex(list, GetNowItem(car));
		for (int i = 0; i < items.Count; i++)
		{
			items[i].FreshView(i == nowIndex);
		}
	}

	/// <summary>
	/// The scroller stopped on item: it is chosen as if its view had been clicked.
	/// </summary>
	public void DragEndClick(GDEItemData item)
	{
		for (int i = 0; i < items.Count; i++)
		{
			if (items[i]._data.Key == item.Key)
			{
				items[i].OnClick();
				return;
			}
		}
	}

	public void ToggleCheckedFlag(CarItemsView target)
	{
		for (int i = 0; i < items.Count; i++)
		{
			items[i].SetChecked(items[i] == target);
		}
	}

	/// <summary>
	/// Centres the scroller on item.
	/// </summary>
	public void JumpTo(GDEItemData item)
	{
		int index = Main.GetListIndex(GetList(Garage.single.GetNowCar()), item);
		if (index >= 0)
		{
			scroller.centerDestNumber = index;
		}
	}
}
