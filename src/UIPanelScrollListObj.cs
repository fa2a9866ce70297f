using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One item list of a shop or locker screen: the UIScrollList "ItemList&lt;index&gt;" (two digits)
/// under the given parent. Each row is an object made for an item: a button carrying the item
/// (its Data), with "Name" (the item pack's text of the item), "Count" and, for wear items, the
/// toggle "Equip" (0 free, 1 worn, 2 worn by others). A tap on a row selects it and hands it to
/// the owner's ItemSelect.
/// </summary>
public class UIPanelScrollListObj
{
	public enum EPanelScrollListType
	{
		/// <summary>The items the player holds.</summary>
		LockerItem,
		/// <summary>The items on sale.</summary>
		ShopItem,
	}

	protected EPanelScrollListType _listType;
	protected UICommonShopLocker _owner;
	protected int _index;
	protected UIScrollList _scrollList = null;
	protected List<UIButton> _rows = new List<UIButton>();
	protected UIButton _selectedRow = null;
	protected bool _isVisible = true;

	public UIPanelScrollListObj(EPanelScrollListType listType, UICommonShopLocker owner, int index)
	{
		_listType = listType;
		_owner = owner;
		_index = index;
	}

	public void Initialize(Transform parent)
	{
		_scrollList = CommonMisc.GetComponent<UIScrollList>(parent.gameObject, string.Format("ItemList{0:00}", _index));
	}

	/// <summary>
	/// A hidden list and its rows take no taps.
	/// </summary>
	public void SetVisible(bool visible)
	{
		_isVisible = visible;
		_scrollList.controlIsEnabled = visible;
		foreach (UIButton row in _rows)
		{
			row.Hide(!visible);
		}
	}

	public void ClearList()
	{
		_selectedRow = null;
		_rows.Clear();
		if (_scrollList != null)
			_scrollList.ClearList(true);
	}

	/// <summary>
	/// Lists the items the player holds.
	/// </summary>
	public void InstallLocker(List<ShopItem> items)
	{
		foreach (ShopItem shopItem in items)
		{
			if (shopItem.MemberItemAccumulated > 0)
				AddRow(shopItem);
		}
	}

	/// <summary>
	/// Lists the items on display.
	/// </summary>
	public void InstallShop(List<ShopItem> items)
	{
		foreach (ShopItem shopItem in items)
		{
			if (shopItem.ShopItemDB.Display_yn.Equals("Y"))
				AddRow(shopItem);
		}
	}

	protected void AddRow(ShopItem shopItem)
	{
		GameObject rowObj = new GameObject("Item_" + shopItem.ShopItemDB.Item_key_id);
		UIButton row = rowObj.AddComponent<UIButton>();
		row.Data = shopItem;
		row.AddInputDelegate(delegate(ref POINTER_INFO ptr) {
			if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) RowTap(row);
		});

		AddChild(rowObj, "Name").AddComponent<SpriteText>();
		AddChild(rowObj, "Count").AddComponent<SpriteText>().Text = shopItem.MemberItemAccumulated.ToString();
		if (shopItem.NWItemType == ENWItemType.WearItem)
		{
			UIStateToggleBtn equip = AddChild(rowObj, "Equip").AddComponent<UIStateToggleBtn>();
			equip.states = new string[] { "free", "worn", "other" };
			shopItem.Temp_ListContaineEquipTBtn = equip;
		}
		SetRowLanguage(row);
		row.Hide(!_isVisible);

		_scrollList.AddItem(rowObj);
		_rows.Add(row);
	}

	static GameObject AddChild(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	static void SetRowLanguage(UIButton row)
	{
		SpriteText name = CommonMisc.GetComponent<SpriteText>(row.gameObject, "Name");
		Util_Language.instance.Set_spriteText(name, CM_TEXT.ITEM, ((ShopItem)row.Data).ShopItemDB.Local_name);
	}

	protected void RowTap(UIButton row)
	{
		if (_selectedRow != null && _selectedRow != row)
			_selectedRow.SetControlState(UIButton.CONTROL_STATE.NORMAL);
		_selectedRow = row;
		row.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
		_owner.ItemSelect(row, true);
	}

	public void SelectedItemClear()
	{
		if (_selectedRow == null)
			return;
		_selectedRow.SetControlState(UIButton.CONTROL_STATE.NORMAL);
		_owner.ItemSelect(_selectedRow, false);
		_selectedRow = null;
	}

	public void UpdateItemLanguage()
	{
		foreach (UIButton row in _rows)
		{
			SetRowLanguage(row);
		}
	}
}
