/*
 * Runs the shop screen as a lazily found singleton. On its first run, the Open coroutine builds
 * the tab lists and the item sub-panel lists and fills each with ShopItemMgmt's items for it;
 * every run then shows the stat box with outfit bonuses and the first tab. Each path through Open
 * reports ShopUIOpen to MainCommon: as Failed when ShopItemMgmt is not installed, else as Success.
 * A tapped item goes straight to payment, and UnInstall drops the cached instance so the next
 * lookup finds the screen again.
 */
using UnityEngine;

/// <summary>
/// The shop screen under "MenuShop": the tabs of stars, stamina, items and characters, each
/// listing what is on sale ("ItemList00" under its panel; the item tab's nine lists under its
/// "ItemSubPanel"). Tapping an item buys it.
/// </summary>
public class UIMenuShop : UICommonShopLocker
{
	protected static UIMenuShop s_instance = null;
	public static UIMenuShop Instance
	{
		get
		{
			if (s_instance == null)
			{
				UIMenuShop obj = FindObjectOfType(typeof(UIMenuShop)) as UIMenuShop;
				// The found screen is woken at once, before it is cached and returned.
				if (obj != null) obj.Awake();
				s_instance = obj;
			}
			return s_instance;
		}
	}

	public UIItemStatInfo UIStatInfo
	{
		get { return _uiItemStatInfo; }
	}

	public System.Collections.IEnumerator Open()
	{
		if (!ShopItemMgmt.Instance.IsInstall)
		{
			Debug.LogError("UIMenuShop - Open() - ERROR - <ShopItemMgmt Not Install>");
			yield return new WaitForSeconds(0.1f);
			MainCommon.Instance.FinishMainProcessCommand(EMainProcessType.ShopUIOpen, EMainProcessResultType.Failed, null);
			yield break;
		}

		if (!_isInstallUI)
		{
			Install();
			yield return null;

			for (EPanelTabBtn tab = EPanelTabBtn.Panel_0; tab < EPanelTabBtn.None; ++tab)
			{
				// The item tab has no list of its own (see InitializePanelTab), so its slot is
				// null and is skipped.
				if (_panelTabScrollListObjs[(int)tab] != null)
					_panelTabScrollListObjs[(int)tab].InstallShop(ShopItemMgmt.Instance.GetPanelShopItemList(tab));
			}
			for (EItemListChangeBtn i = EItemListChangeBtn.ItemListBtn00; i < EItemListChangeBtn.None; i++)
			{
				// No null check is needed here, because InitializeItemSubPanel sets every index.
				_itemSubPanelScrollListObjs[(int)i].InstallShop(ShopItemMgmt.Instance.GetPanelShopItemList(i));
			}
			yield return null;
		}

		// With true, each stat shows as "value+bonus" of the worn outfit.
		_uiItemStatInfo.RefreshItemStatInfo(true);
		SetPanelTabState(EPanelTabBtn.Panel_0, true);
		ObjectTools.panelBringInForward("MenuShop");
		yield return null;

		MainCommon.Instance.FinishMainProcessCommand(EMainProcessType.ShopUIOpen, EMainProcessResultType.Success, null);
	}

	public void UIShopClose()
	{
		UIClose();
		ObjectTools.panelDismissBack("MenuShop");
	}

	/// <summary>
	/// A tapped item is bought.
	/// </summary>
	public override void ItemSelect(IUIObject selectedItem, bool isSelect)
	{
		// A deselect from SelectedItemClear (isSelect false) buys nothing.
		if (isSelect && selectedItem != null)
			ShopItemMgmt.Instance.PaymentVaProduct((ShopItem)((IEZDragDrop)selectedItem).Data);
	}

	public override void ItemSelectPopupMsg(IUIObject selectedItem)
	{
	}

	protected override void InitializeVariables()
	{
		_uiMenuRootObj = GameObject.Find("MenuShop");
		_panelTabBtnObjNames = new string[] { "PanelTabVCash_0", "PanelTabStamina_1", "PanelTabItem_2", "PanelTabCharacter_3" };
		_panelTabObjNames = new string[] { "PanelVCash_0", "PanelStamina_1", "PanelItem_2", "PanelCharacter_3" };
		_itemPanelTabIndex = EPanelTabBtn.Panel_2;
		base.InitializeVariables();
	}

	protected override void InitializePanelTab(EPanelTabBtn tabID)
	{
		base.InitializePanelTab(tabID);
		if (tabID != _itemPanelTabIndex)
		{
			// Index 0 binds "ItemList00" under that tab's panel.
			_panelTabScrollListObjs[(int)tabID] = new UIPanelScrollListObj(UIPanelScrollListObj.EPanelScrollListType.ShopItem, this, 0);
			_panelTabScrollListObjs[(int)tabID].Initialize(_panelTabs[(int)tabID].transform);
		}
	}

	protected override void InitializeItemSubPanel()
	{
		base.InitializeItemSubPanel();
		for (EItemListChangeBtn i = EItemListChangeBtn.ItemListBtn00; i < EItemListChangeBtn.None; i++)
		{
			// Each index i binds its own list: 0 gives "ItemList00", 8 gives "ItemList08".
			UIPanelScrollListObj panelList = new UIPanelScrollListObj(UIPanelScrollListObj.EPanelScrollListType.ShopItem, this, (int)i);
			panelList.Initialize(_itemSubPanel.transform);
			panelList.SetVisible(false);
			_itemSubPanelScrollListObjs[(int)i] = panelList;
		}
	}

	protected override void UnInstall()
	{
		// When the UI was never installed, the cached instance is kept.
		if (!_isInstallUI) return;
		base.UnInstall();
		s_instance = null;
	}

	protected override void RefreshWearItemGameType(EItemListChangeBtn itemSubPaneType)
	{
		ShopItemMgmt.Instance.EquipWearItemSetGameType(itemSubPaneType);
	}
}
