using UnityEngine;

/// <summary>
/// The shared base of the shop and the locker screens. Under the screen's root: four panel tabs,
/// each a tab button and a panel (names set by the subclass in InitializeVariables); the item tab
/// holds "ItemSubPanel" with the buttons "ItemListBtn00".."ItemListBtn08" that switch its nine
/// item lists; "ItemStatInfo" shows the character's stats. Install builds it once; a tab or list
/// button brings its panel or list forward; UIClose puts it all away.
/// </summary>
public abstract class UICommonShopLocker : MonoBehaviour
{
	public enum EPanelTabBtn
	{
		Panel_0,
		Panel_1,
		Panel_2,
		Panel_3,
		None,
	}

	public enum EItemListChangeBtn
	{
		ItemListBtn00,
		ItemListBtn01,
		ItemListBtn02,
		ItemListBtn03,
		ItemListBtn04,
		ItemListBtn05,
		ItemListBtn06,
		ItemListBtn07,
		ItemListBtn08,
		None,
	}

	protected GameObject _uiMenuRootObj = null;
	protected string[] _panelTabBtnObjNames = null;
	protected string[] _panelTabObjNames = null;
	protected UIButton[] _panelTabBtns = null;
	protected UIPanel[] _panelTabs = null;
	protected UIPanelScrollListObj[] _panelTabScrollListObjs = null;
	/// <summary>The tab whose panel holds the item sub panel.</summary>
	protected EPanelTabBtn _itemPanelTabIndex = EPanelTabBtn.None;
	protected GameObject _itemSubPanel = null;
	protected UIButton[] _itemListChangeBtns = null;
	protected UIPanelScrollListObj[] _itemSubPanelScrollListObjs = null;
	protected UIItemStatInfo _uiItemStatInfo = null;
	protected EPanelTabBtn _currentTabIndex = EPanelTabBtn.None;
	protected EItemListChangeBtn _currentItemProductIndex = EItemListChangeBtn.None;
	protected bool _isInstallUI = false;

	/// <summary>
	/// Also called by the subclass's Instance before the engine may have; an installed screen is
	/// left as it is.
	/// </summary>
	protected void Awake()
	{
		if (!_isInstallUI)
			InitializeVariables();
	}

	protected void OnDestroy()
	{
		UnInstall();
	}

	protected void Update()
	{
		if (_isInstallUI)
			UpdateMenu(Time.deltaTime);
	}

	protected virtual void InitializeVariables()
	{
		_panelTabBtns = new UIButton[(int)EPanelTabBtn.None];
		_panelTabs = new UIPanel[(int)EPanelTabBtn.None];
		_panelTabScrollListObjs = new UIPanelScrollListObj[(int)EPanelTabBtn.None];
		_itemListChangeBtns = new UIButton[(int)EItemListChangeBtn.None];
		_itemSubPanelScrollListObjs = new UIPanelScrollListObj[(int)EItemListChangeBtn.None];
		_currentTabIndex = EPanelTabBtn.None;
		_currentItemProductIndex = EItemListChangeBtn.None;
	}

	protected void Install()
	{
		if (BaseGame.sound == null)
			BaseGame.sound = GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();

		Initialize();
		_isInstallUI = true;
	}

	protected virtual void Initialize()
	{
		for (EPanelTabBtn tab = EPanelTabBtn.Panel_0; tab < EPanelTabBtn.None; ++tab)
		{
			InitializePanelTab(tab);

			EPanelTabBtn tabID = tab;
			UIButton tabBtn = CommonMisc.GetComponent<UIButton>(_uiMenuRootObj, _panelTabBtnObjNames[(int)tab]);
			tabBtn.AddInputDelegate(delegate(ref POINTER_INFO ptr) {
				if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) PanelTabBtnTap(tabID);
			});
			_panelTabBtns[(int)tab] = tabBtn;
		}

		InitializeItemSubPanel();

		_uiItemStatInfo = new UIItemStatInfo(CommonMisc.GetGameObject(_uiMenuRootObj, "ItemStatInfo"));
	}

	protected virtual void InitializePanelTab(EPanelTabBtn tabID)
	{
		_panelTabs[(int)tabID] = CommonMisc.GetComponent<UIPanel>(_uiMenuRootObj, _panelTabObjNames[(int)tabID]);
	}

	protected virtual void InitializeItemSubPanel()
	{
		_itemSubPanel = CommonMisc.GetGameObject(_panelTabs[(int)_itemPanelTabIndex].gameObject, "ItemSubPanel");
		for (EItemListChangeBtn i = EItemListChangeBtn.ItemListBtn00; i < EItemListChangeBtn.None; i++)
		{
			EItemListChangeBtn listID = i;
			UIButton listBtn = CommonMisc.GetComponent<UIButton>(_itemSubPanel, i.ToString());
			listBtn.AddInputDelegate(delegate(ref POINTER_INFO ptr) {
				if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) ItemListChangeBtnTap(listID);
			});
			_itemListChangeBtns[(int)i] = listBtn;
		}
	}

	/// <summary>
	/// Empties the lists; the next Install builds the screen again.
	/// </summary>
	protected virtual void UnInstall()
	{
		foreach (UIPanelScrollListObj list in _itemSubPanelScrollListObjs)
		{
			if (list != null) list.ClearList();
		}
		foreach (UIPanelScrollListObj list in _panelTabScrollListObjs)
		{
			if (list != null) list.ClearList();
		}
		_uiItemStatInfo = null;
		_isInstallUI = false;
	}

	protected virtual void UpdateMenu(float deltaTime)
	{
	}

	/// <summary>
	/// Enabling a tab puts the current one away and brings its panel in; the item tab opens on its
	/// first list.
	/// </summary>
	protected virtual void SetPanelTabState(EPanelTabBtn tabIndex, bool isEnable)
	{
		if (isEnable)
		{
			if (_currentTabIndex != EPanelTabBtn.None && _currentTabIndex != tabIndex)
				SetPanelTabState(_currentTabIndex, false);

			_currentTabIndex = tabIndex;
			_panelTabBtns[(int)tabIndex].SetControlState(UIButton.CONTROL_STATE.ACTIVE);
			_panelTabs[(int)tabIndex].BringIn();

			if (tabIndex == _itemPanelTabIndex && _currentItemProductIndex == EItemListChangeBtn.None)
				SetItemListState(EItemListChangeBtn.ItemListBtn00);
		}
		else
		{
			if (_currentTabIndex == tabIndex)
				_currentTabIndex = EPanelTabBtn.None;

			_panelTabBtns[(int)tabIndex].SetControlState(UIButton.CONTROL_STATE.NORMAL);
			_panelTabs[(int)tabIndex].Dismiss();
		}
	}

	/// <summary>
	/// Shows one item list (hiding the one shown) and dresses the character for its event.
	/// </summary>
	protected void SetItemListState(EItemListChangeBtn itemSubPaneType)
	{
		if (_currentItemProductIndex != EItemListChangeBtn.None)
		{
			_itemListChangeBtns[(int)_currentItemProductIndex].SetControlState(UIButton.CONTROL_STATE.NORMAL);
			_itemSubPanelScrollListObjs[(int)_currentItemProductIndex].SelectedItemClear();
			_itemSubPanelScrollListObjs[(int)_currentItemProductIndex].SetVisible(false);
		}

		_currentItemProductIndex = itemSubPaneType;
		_itemListChangeBtns[(int)itemSubPaneType].SetControlState(UIButton.CONTROL_STATE.ACTIVE);
		_itemSubPanelScrollListObjs[(int)itemSubPaneType].SetVisible(true);

		RefreshWearItemGameType(itemSubPaneType);
	}

	protected void PanelTabBtnTap(EPanelTabBtn tabIndex)
	{
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
		SetPanelTabState(tabIndex, true);
	}

	protected void ItemListChangeBtnTap(EItemListChangeBtn itemSubPaneType)
	{
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
		SetItemListState(itemSubPaneType);
	}

	/// <summary>
	/// Puts the open tab and list away and dresses the character in its main-menu outfit again.
	/// </summary>
	protected void UIClose()
	{
		if (_currentItemProductIndex != EItemListChangeBtn.None)
		{
			_itemSubPanelScrollListObjs[(int)_currentItemProductIndex].SelectedItemClear();
			_itemSubPanelScrollListObjs[(int)_currentItemProductIndex].SetVisible(false);
			_currentItemProductIndex = EItemListChangeBtn.None;
		}
		if (_currentTabIndex != EPanelTabBtn.None)
			SetPanelTabState(_currentTabIndex, false);

		RefreshWearItemGameType(EItemListChangeBtn.None);
	}

	/// <summary>
	/// A list item was tapped (isSelect) or let go.
	/// </summary>
	public abstract void ItemSelect(IUIObject selectedItem, bool isSelect);

	public abstract void ItemSelectPopupMsg(IUIObject selectedItem);

	protected abstract void RefreshWearItemGameType(EItemListChangeBtn itemSubPaneType);
}
