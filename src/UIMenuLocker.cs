/*
 * Drives the locker menu for the current character slot: stat gauges, consumable boosts, event
 * records, coupon text and which wear items are equipped, on top of the tab and scroll-list
 * handling in UICommonShopLocker. Open is a coroutine that installs the UI when needed, rebuilds
 * the item lists when ShopItemMgmt asks for it, fills each panel on its own frame, brings the
 * panels forward and reports the result to MainCommon. UpdateInfoPanel computes each gauge's
 * target, ReplayProgressBars resets the shared timing fields, and UpdateMenu animates the bars
 * from those fields every frame. Deleting a character goes through a popup whose OK handler clears
 * the slot and reloads the main menu. UnInstall drops references and raises the refresh flag, so
 * the next Open rebuilds the lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIMenuLocker : UICommonShopLocker {
    /// <summary>
    /// Names Panel_2 as the item tab, the same value InitializeVariables stores in
    /// _itemPanelTabIndex.
    /// </summary>
    public const UICommonShopLocker.EPanelTabBtn LockerItemPanelTabIndex = UICommonShopLocker.EPanelTabBtn.Panel_2;

    /// <summary>
    /// Set true only at the end of a successful Open and false in UILockerClose;
    /// ChangeCharacterSlot does nothing while it is false.
    /// </summary>
    protected bool _isLockerOpen = false;

    /// <summary>
    /// Seconds UpdateMenu waits before the gauges start filling; Open sets it to 0.5 after the
    /// panels are filled.
    /// </summary>
    protected float _updateProgressDelay = 0f;
    /// <summary>
    /// Elapsed fill time and total fill time; with both at zero UpdateMenu does no animation until
    /// ReplayProgressBars sets the total to 1.4.
    /// </summary>
    protected float _progressAccrueTime = 0.0f;
    protected float _progressFinishTime = 0.0f;

    protected UIButton _mainStatBar;
    protected UIButton _charDeleteBtn;

    /// <summary>
    /// One stat row of the info tab; array elements are written through _charInfoStates[i].Field so
    /// the struct in the array changes, not a copy.
    /// </summary>
    protected struct SCharInfoState {
        public SpriteText NowText;
        public SpriteText MaxText;
        public SpriteText GaugeText;
        public UIProgressBar ProgressBar;
        public float TargetProgressValue;
        public SpriteText CntText;
        public UIStateToggleBtn EfficiencyToggleBtn;
        public UIStateToggleBtn DecorateToggleBtn;
    };
    /// <summary>
    /// Seven rows in the order Level, Strength, Balance, Agility, Accuracy, Flexibility, Mind; the
    /// index is also cast to BASE_STATE and used to index MemberConsumeItems.
    /// </summary>
    protected SCharInfoState[] _charInfoStates;

    protected SpriteText _goldMedalText;
    protected SpriteText _silverMedalText;
    protected SpriteText _bronzeMedalText;
    /// <summary>
    /// Nine entries each, one per event row built in InitializeRecordPanelTab.
    /// </summary>
    protected SpriteText[] _gameRecordText;
    protected UIStateToggleBtn[] _gameRecordMark;

    protected SpriteText _couponText_1;
    protected SpriteText _couponText_2;

    protected static UIMenuLocker s_instance = null;
    /// <summary>
    /// Lazily finds the scene instance and calls its Awake by hand before caching it; returns null
    /// when no such object exists, and UnInstall clears the cache so the next access searches
    /// again.
    /// </summary>
    public  static UIMenuLocker Instance {
        get {
            if (s_instance == null) {
                UIMenuLocker obj = FindObjectOfType(typeof(UIMenuLocker)) as UIMenuLocker;
                if (obj != null) obj.Awake();
                s_instance = obj;
            }
            
            return s_instance;
        }
    }
	
    public System.Collections.IEnumerator Open()
    {
        // Without installed shop data the panels cannot be filled, so it logs, waits 0.1 s and
        // reports Failed for LockerUIOpen instead of opening.
        if (!ShopItemMgmt.Instance.IsInstall) {
            Debug.LogError("UIMenuLocker - Open() - ERROR - <ShopItemMgmt Not Install>");
            yield return new WaitForSeconds(0.1f);
            MainCommon.Instance.FinishMainProcessCommand(EMainProcessType.LockerUIOpen, EMainProcessResultType.Failed, null);
            yield break;
        }

        // Installs the UI once, then gives up a frame before filling panels.
        if (!_isInstallUI) {
            Install();
            yield return null;
        }

        // The flag is cleared before rebuilding, and each list from ItemListBtn00 up to but not
        // including None is cleared and refilled from ShopItemMgmt, one list per frame.
        if (ShopItemMgmt.Instance.IsRefreshUILocker) {
            ShopItemMgmt.Instance.IsRefreshUILocker = false;
            for (UICommonShopLocker.EItemListChangeBtn i = UICommonShopLocker.EItemListChangeBtn.ItemListBtn00;
                                                       i < UICommonShopLocker.EItemListChangeBtn.None; i++ ) {

                _itemSubPanelScrollListObjs[(int)i].ClearList();
                _itemSubPanelScrollListObjs[(int)i].InstallLocker( ShopItemMgmt.Instance.GetPanelShopItemList(i) );

                yield return null;
            }
        }

        UpdateInfoPanel();
        yield return null;
        UpdateInfoPanelConsumeItem();
        yield return null;
        UpdateRecordPanel();
        yield return null;
        UpdateSlotWearItemEquip();
        yield return null;

        // Goes through the SetPanelTabState override, which refreshes the info panel again and
        // restarts the gauge animation.
        SetPanelTabState(UICommonShopLocker.EPanelTabBtn.Panel_0, true);
        yield return null;

        ObjectTools.panelBringInForward("MenuLocker_panel");
        ObjectTools.panelBringInForward("LockerBg_panel");
        ObjectTools.panelBringInForward("MenuLocker");

        yield return null;

        // Success is reported before the gauge delay is set and the locker is marked open.
        MainCommon.Instance.FinishMainProcessCommand(EMainProcessType.LockerUIOpen, EMainProcessResultType.Success, null);

        // Overrides the zero delay left by ReplayProgressBars, so the gauges start filling half a
        // second after opening.
        _updateProgressDelay = 0.5f;
        _isLockerOpen = true;
    }

    /// <summary>
    /// Undoes what Open did: closes the UI, sends the three panels back and marks the locker
    /// closed.
    /// </summary>
    public void UILockerClose()
    {
        UIClose();

        ObjectTools.panelDismissBack("MenuLocker_panel");
        ObjectTools.panelDismissBack("LockerBg_panel");
        ObjectTools.panelDismissBack("MenuLocker");

        _isLockerOpen = false;
    }

    /// <summary>
    /// Acts only on a selection with an item; the item's drag-drop data is cast to ShopItem, and a
    /// gender mismatch for the current slot stops here once Item_GenderMissPopup returns true.
    /// </summary>
    public override void ItemSelect(IUIObject selectedItem, bool isSelect)
    {
        if (isSelect &&
            selectedItem != null) 
        {
            
            ShopItem shopItem = (ShopItem)((IEZDragDrop)selectedItem).Data; 
            if( Util.Item_GenderMissPopup( BaseGame.slotIndex, shopItem ) )
				    return;

            
            // Only a wear item that the current slot does not already wear is equipped; any item
            // it replaces has its list equip button set to 0, the new one to 1, and the stat info
            // is refreshed.
            if (shopItem.NWItemType == ENWItemType.WearItem && !ShopItemMgmt.Instance.GetSlotWearMemberItem(BaseGame.slotIndex).IsWearMemberItem(shopItem) ) {
                ShopItem outRemoveShopItem = null;
                ShopItemMgmt.Instance.SetSlotWearMemberItem(BaseGame.slotIndex, shopItem, out outRemoveShopItem);

                if (outRemoveShopItem != null) {
                    outRemoveShopItem.Temp_ListContaineEquipTBtn.SetToggleState(0);
                }
                shopItem.Temp_ListContaineEquipTBtn.SetToggleState(1);

                _uiItemStatInfo.RefreshItemStatInfo(true);
            }
        }
    }
    public override void ItemSelectPopupMsg(IUIObject selectedItem)
    {

    }
	

    /// <summary>
    /// Runs only while the locker is open: clears the selection in the current tab list and the
    /// current item sub-list, then refreshes info, records and equip marks for the newly selected
    /// slot; the consumable rows are not refreshed here.
    /// </summary>
    public void ChangeCharacterSlot()
    {
        if (_isLockerOpen) 
        {
            if (_currentTabIndex != UICommonShopLocker.EPanelTabBtn.None) {
                UIPanelScrollListObj tempList = _panelTabScrollListObjs[(int)_currentTabIndex];
                if (tempList != null) tempList.SelectedItemClear();
            }

            if (_currentItemProductIndex != UICommonShopLocker.EItemListChangeBtn.None) {
                UIPanelScrollListObj tempList = _itemSubPanelScrollListObjs[(int)_currentItemProductIndex];
                if (tempList != null) tempList.SelectedItemClear();
            }

            UpdateInfoPanel();
            UpdateRecordPanel();
            UpdateSlotWearItemEquip();
        }
    }

    /// <summary>
    /// Reapplies the coupon texts with the same keys InitializePanelTab used, then asks every item
    /// sub-list to refresh its own text.
    /// </summary>
    public void UpdateItemLanguage()
    {
        Util_Language.instance.Set_spriteText(_couponText_1, CM_TEXT.ETC, "6071");
        Util_Language.instance.Set_spriteText(_couponText_2, CM_TEXT.ETC, "6072");

        for (UICommonShopLocker.EItemListChangeBtn i = UICommonShopLocker.EItemListChangeBtn.ItemListBtn00;
                                                   i < UICommonShopLocker.EItemListChangeBtn.None; i++) {

            _itemSubPanelScrollListObjs[(int)i].UpdateItemLanguage();
        }
    }


    /// <summary>
    /// Tab object names are indexed by EPanelTabBtn value; the 7 and 9 element arrays match the
    /// loop bounds used by the info and record panels.
    /// </summary>
    protected override void InitializeVariables() {
        _uiMenuRootObj = GameObject.Find("MenuLocker");

        _panelTabBtnObjNames = new string[] {
                "PanelTabInfo_0",
                "PanelTabRecord_1",
                "PanelTabItem_2",
                "PanelTabCoupon_3"
            };

        _panelTabObjNames = new string[] {
                "PanelInfo_0",
                "PanelRecord_1",
                "PanelItem_2",
                "PanelCoupon_3"
            };

        _itemPanelTabIndex = UICommonShopLocker.EPanelTabBtn.Panel_2;

        _charInfoStates = new SCharInfoState[7];
        _gameRecordText     = new SpriteText[9];
        _gameRecordMark     = new UIStateToggleBtn[9];

        base.InitializeVariables();
    }
    protected override void Initialize()
    {
        base.Initialize();
    }
	
    /// <summary>
    /// Finds the tab's panel under the root by its name and caches its UIPanel; Panel_2 has no
    /// extra setup in this switch.
    /// </summary>
    protected override void InitializePanelTab(UICommonShopLocker.EPanelTabBtn tabID)
    {
        GameObject uiPanel = ObjectTools.findChild(_uiMenuRootObj, _panelTabObjNames[(int)tabID]);
        _panelTabs[(int)tabID] = uiPanel.GetComponent<UIPanel>();

        switch (tabID) {
            case UICommonShopLocker.EPanelTabBtn.Panel_0: InitializeInfoPanelTab(); break;
            case UICommonShopLocker.EPanelTabBtn.Panel_1: InitializeRecordPanelTab(); break;
            case UICommonShopLocker.EPanelTabBtn.Panel_3: {
                    UIPanel panel = _panelTabs[3];
                    _couponText_1 = CommonMisc.GetGameObject(panel.gameObject, "Text_1").GetComponent<SpriteText>();
                    _couponText_2 = CommonMisc.GetGameObject(panel.gameObject, "Text_2").GetComponent<SpriteText>();
                    Util_Language.instance.Set_spriteText(_couponText_1, CM_TEXT.ETC, "6071");
                    Util_Language.instance.Set_spriteText(_couponText_2, CM_TEXT.ETC, "6072");
                } break;
        }
    }
    /// <summary>
    /// After the base setup, creates one hidden LockerItem scroll list per EItemListChangeBtn value
    /// under _itemSubPanel, stored at that value's index.
    /// </summary>
    protected override void InitializeItemSubPanel()
    {
        base.InitializeItemSubPanel();

        for (UICommonShopLocker.EItemListChangeBtn i = UICommonShopLocker.EItemListChangeBtn.ItemListBtn00;
                                                   i < UICommonShopLocker.EItemListChangeBtn.None; i++) {

            UIPanelScrollListObj panelList = new UIPanelScrollListObj(UIPanelScrollListObj.EPanelScrollListType.LockerItem, this, (int)i);
            panelList.Initialize(_itemSubPanel.transform);
            panelList.SetVisible(false);
            _itemSubPanelScrollListObjs[(int)i] = panelList;
        }
    }
    /// <summary>
    /// Binds the delete button's tap to CharacterDeleteBtnTap by method name, caches the components
    /// of the seven stat rows, and routes each row's StateBtn tap to MoveShopBtnTap.
    /// </summary>
    protected void InitializeInfoPanelTab()
    {
        UIPanel uiPanel = _panelTabs[0];

        _mainStatBar = CommonMisc.GetGameObject(uiPanel.gameObject, "MainStatBar").GetComponent<UIButton>();

        GameObject charStatBtns = CommonMisc.GetGameObject(uiPanel.gameObject, "MainBtns");
        _charDeleteBtn = CommonMisc.GetGameObject(charStatBtns.gameObject, "DeleteBtn").GetComponent<UIButton>();

        _charDeleteBtn.scriptWithMethodToInvoke = this;
        _charDeleteBtn.methodToInvoke = "CharacterDeleteBtnTap";
        _charDeleteBtn.whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
			
        string[] charStatName = new string[] {
                "Level",
                "Strength", 
                "Balance", 
                "Agility", 
                "Accuracy", 
                "Flexibility", 
                "Mind"
            };
        // The order of charStatName fixes which row each index refers to in every later loop.
        for (int i = 0; i < 7; i++) {
            GameObject stateObj = CommonMisc.GetGameObject(uiPanel.gameObject, charStatName[i] );

            _charInfoStates[i].NowText      = CommonMisc.GetGameObject(stateObj.gameObject, "NowText").GetComponent<SpriteText>();
            _charInfoStates[i].MaxText      = CommonMisc.GetGameObject(stateObj.gameObject, "MaxText").GetComponent<SpriteText>();
            _charInfoStates[i].GaugeText    = CommonMisc.GetGameObject(stateObj.gameObject, "GaugeText").GetComponent<SpriteText>();
            _charInfoStates[i].ProgressBar  = CommonMisc.GetGameObject(stateObj.gameObject, "Progress").GetComponent<UIProgressBar>();
            _charInfoStates[i].TargetProgressValue = 0.0f;
            _charInfoStates[i].CntText      = CommonMisc.GetGameObject(stateObj.gameObject, "CntText").GetComponent<SpriteText>();
            _charInfoStates[i].EfficiencyToggleBtn = CommonMisc.GetGameObject(stateObj.gameObject, "Efficiency").GetComponent<UIStateToggleBtn>();
            _charInfoStates[i].DecorateToggleBtn   = CommonMisc.GetGameObject(stateObj.gameObject, "Decorate").GetComponent<UIStateToggleBtn>();

            UIButton stateBtn = CommonMisc.GetGameObject(stateObj.gameObject, "StateBtn").GetComponent<UIButton>();
            stateBtn.scriptWithMethodToInvoke = this;
            stateBtn.methodToInvoke = "MoveShopBtnTap";
            stateBtn.whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
        }
    }
    /// <summary>
    /// Caches the three medal texts and, per event, a record text and a mark toggle; index i is the
    /// event index later used for _my_record, world_record, olympic_record and Convert_RecordText.
    /// </summary>
    protected void InitializeRecordPanelTab()
    {
        UIPanel uiPanel = _panelTabs[1];

        _goldMedalText      = CommonMisc.GetGameObject(uiPanel.gameObject, "MainText1").GetComponent<SpriteText>();
        _silverMedalText    = CommonMisc.GetGameObject(uiPanel.gameObject, "MainText2").GetComponent<SpriteText>();
        _bronzeMedalText    = CommonMisc.GetGameObject(uiPanel.gameObject, "MainText3").GetComponent<SpriteText>();
			
        string[] recordRootName = new string[] {
                "RecordRun100",
                "RecordRun110", 
                "RecordRuntri", 
                "RecordPolejump", 
                "RecordFreestyle", 
                "RecordButterfly", 
                "RecordKayak", 
                "RecordDouble", 
                "RecordArchery"
            };
        for (int i = 0; i < 9; i++) {
            GameObject recordItem = CommonMisc.GetGameObject(uiPanel.gameObject, recordRootName[i]);

            _gameRecordText[i] = CommonMisc.GetGameObject(recordItem.gameObject, "ItemRecordText").GetComponent<SpriteText>();
            _gameRecordMark[i] = CommonMisc.GetGameObject(recordItem.gameObject, "ItemRecord").GetComponent<UIStateToggleBtn>();
        }
    }

    /// <summary>
    /// Returns at once when nothing is installed; otherwise drops cached components, sets
    /// IsRefreshUILocker so the next Open refills the item lists, and clears the cached instance.
    /// </summary>
    protected override void UnInstall() {
        if (!_isInstallUI) return;
        base.UnInstall();

        _charDeleteBtn = null;
        _charInfoStates = null;

        _goldMedalText		= null;
        _silverMedalText	= null;
        _bronzeMedalText	= null;
        for (int i = 0; i < 9; i++) {
            _gameRecordText[i]	    = null;
            _gameRecordMark[i]	    = null;
        }
        _gameRecordText	= null;
        _gameRecordMark	= null;

        ShopItemMgmt.Instance.IsRefreshUILocker = true;
        s_instance = null;
    }

    /// <summary>
    /// Enabling Panel_0 also refreshes the info panel, so the gauges replay each time the info tab
    /// is shown.
    /// </summary>
    protected override void SetPanelTabState(UICommonShopLocker.EPanelTabBtn tabIndex, bool isEnable) {
        base.SetPanelTabState(tabIndex, isEnable);

        if (tabIndex == UICommonShopLocker.EPanelTabBtn.Panel_0 && isEnable) {
            UpdateInfoPanel();
        }
    }

    /// <summary>
    /// Empties all seven bars and restarts the fill clock over 1.4 s with no delay, so filling
    /// starts on the next UpdateMenu unless a caller sets a delay afterwards.
    /// </summary>
    protected void ReplayProgressBars() {
        _updateProgressDelay = 0f;
        _progressAccrueTime    = 0.0f;
        _progressFinishTime    = 1.4f;

        for (int i = 0; i < 7; i++) {
            _charInfoStates[i].ProgressBar.Value = 0f;
        }
    }
    /// <summary>
    /// Plays the button sound and opens the dispose popup in delete mode (type 1).
    /// </summary>
    protected void CharacterDeleteBtnTap()
    {
        BaseGame.sound.Play_Sound( CM_SOUND.SFX_BASIC_BUTTON, false );

        CharacterDispose("4011", 1);
    }
    /// <summary>
    /// Sets up popup P_ID_PP_102 with text from the popup table; type 1 sends OK to
    /// PopupCharacterDeleteOk and any other value to PopupCharacterSellOk, while cancel goes to
    /// PopupCharacterDisposeCancel.
    /// </summary>
    protected void CharacterDispose( string msgKey, int disposeType )
    {
        PopupMgmt.setListData( POPUP_ID.P_ID_PP_102 );

        PopupMgmt._text = LanguageManager.GetText( (int)CM_TEXT.POPUP, msgKey );

        if( disposeType == 1 ) {
            PopupMgmt.AddButtonInputDelegate( "ok", this, "PopupCharacterDeleteOk" );
        }
        else {
            PopupMgmt.AddButtonInputDelegate( "ok", this, "PopupCharacterSellOk" );
        }
        PopupMgmt.AddButtonInputDelegate( "cancel", this, "PopupCharacterDisposeCancel" );

        // The popup id is stored so the OK and cancel handlers close the same popup.
        PopupMgmt._slectpopup = POPUP_ID.P_ID_PP_102;

        PopupMgmt.startMoveList( PopupMgmt._slectpopup, false );
    }
    protected void PopupCharacterDeleteOk()
    {
        BaseGame.sound.Play_Sound( CM_SOUND.SFX_BASIC_BUTTON, false );

        PopupCharacterDisposeOk();
    }
    /// <summary>
    /// Deletes the slot and then closes the popup; if the slot is empty CharacterSlotDelete returns
    /// early and only the popup closes.
    /// </summary>
    protected void PopupCharacterDisposeOk()
    {
        CharacterSlotDelete();
        PopupMgmt.startMoveList(PopupMgmt._slectpopup, true);
    }

    protected void PopupCharacterDisposeCancel()
    {
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);

        PopupMgmt.startMoveList(PopupMgmt._slectpopup, true);
    }

    /// <summary>
    /// Sends the shop tab command to the menu_cmd object, so a tap on a stat row leads to the shop.
    /// </summary>
    protected void MoveShopBtnTap()
    {
        ObjectTools.Use_GameObj_Method("menu_cmd", "tab_btn_shop");
    }

    /// <summary>
    /// While fill time is below total, the delay is used up first, then the percent
    /// accrueTime/finishTime grows from 0 toward 1 over 1.4 s and each bar is set to the smaller of
    /// that percent and its target, so all bars rise together and each stops at its own target; for
    /// example targets 0.5 and 0.8 are reached after 0.7 s and 1.12 s.
    /// </summary>
    protected override void UpdateMenu(float deltaTime)
    {
        base.UpdateMenu(deltaTime);

        if(_progressAccrueTime < _progressFinishTime)
        {
            if( _updateProgressDelay > 0f ) {
                _updateProgressDelay -= deltaTime;
            }
            else {
                _progressAccrueTime += deltaTime;
                float progressPercent = _progressAccrueTime / _progressFinishTime;
                for (int i = 0; i < 7; i++)
                {
                    float target = _charInfoStates[i].TargetProgressValue;
                    // Bars already at their target are left alone.
                    if (_charInfoStates[i].ProgressBar.Value != target )
                    {
                        _charInfoStates[i].ProgressBar.Value = Mathf.Min(progressPercent, target);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Does nothing for an empty slot; otherwise positions the delete button and main stat marker
    /// and fills the seven stat rows.
    /// </summary>
    protected void UpdateInfoPanel()
    {
        if ( Util.Check_SlotEmpty( BaseGame.slotIndex ) )
            return;

        BaseChar myChar = BaseGame.humanObj[BaseGame.slotIndex]._playerAttrs;

			
        int SlotCount = ShopItemMgmt.Instance.GetSlotCount();
        // With more than one slot the delete button sits at z 0; with one or fewer it is moved to
        // z 10, away from the screen.
        if (SlotCount > 1) {
            Vector3 v = _charDeleteBtn.transform.localPosition;
            v.z = 0;
            _charDeleteBtn.transform.localPosition = v;
        }
        else {
            Vector3 v = _charDeleteBtn.transform.localPosition;
            v.z = 10;
            _charDeleteBtn.transform.localPosition = v;
        }

        // For a main stat of 1 to 6 the marker is parented to that row's progress bar at local z
        // 1.5; any other value, including 0 for Level, moves it 10 further along z.
        switch(myChar._mainstet)
        {
            case 1: case 2: case 3: case 4: case 5: case 6:
                _mainStatBar.transform.parent = _charInfoStates[myChar._mainstet].ProgressBar.gameObject.transform;
                _mainStatBar.transform.position = Vector3.zero;
                Vector3 pos = Vector3.zero;
                    pos.z += 1.5f;
                _mainStatBar.transform.localPosition = pos;
                break;
            default:
                _mainStatBar.transform.position = Vector3.zero;
                Vector3 pos2 = _mainStatBar.transform.localPosition;
                    pos2.z += 10f;
                _mainStatBar.transform.localPosition = pos2;
                break;
        }

        for (int i = 0; i < 7; i++)
        {
            // Current and maximum values of stat i are shown as plain numbers.
            _charInfoStates[i].NowText.Text = string.Format("{0}", Util.Get_MyAbility(BaseGame.slotIndex, (BASE_STATE)i, BASE_VALUE.NUM));
            _charInfoStates[i].MaxText.Text = string.Format("{0}", Util.Get_MyAbility(BaseGame.slotIndex, (BASE_STATE)i, BASE_VALUE.NUMMAX) );

            float accVal = Util.Get_MyAbility(BaseGame.slotIndex, (BASE_STATE)i, BASE_VALUE.EXPNOW);
            float maxVal = Util.Get_MyAbility(BaseGame.slotIndex, (BASE_STATE)i, BASE_VALUE.EXPMAX);
            _charInfoStates[i].GaugeText.Text = string.Format("{0}/{1}", accVal, maxVal );

            // The gauge target is the experience fraction: accVal 30 and maxVal 120 show "30/120"
            // and give a target of 0.25.
            _charInfoStates[i].TargetProgressValue = (accVal / maxVal);
        }

        // Restarts the animation so the bars fill toward the new targets.
        ReplayProgressBars();
    }
    /// <summary>
    /// For each stat row, shows whether a consumable boost is held for that stat.
    /// </summary>
    protected void UpdateInfoPanelConsumeItem()
    {
        for (int i = 0; i < 7; i++)
        {
            SpriteText CntText = _charInfoStates[i].CntText;
            UIStateToggleBtn efficiencyTBtn = _charInfoStates[i].EfficiencyToggleBtn;
            UIStateToggleBtn decorateTBtn   = _charInfoStates[i].DecorateToggleBtn;

            ShopItem shopConsumeItem = ShopItemMgmt.Instance.MemberConsumeItems[i];
            // With no item the count text goes back to z 0, efficiency shows state 0 and decorate
            // state 1.
            if (shopConsumeItem == null) {
                Vector3 v = CntText.transform.localPosition;
                v.z = 0;
                CntText.transform.localPosition = v;

                efficiencyTBtn.SetToggleState(0);
                decorateTBtn.SetToggleState(1);
            }
            else {
                Vector3 v = CntText.transform.localPosition;
                v.z = -2;   // minus-Z face the screen
                CntText.transform.localPosition = v;

                // With an item the count text is brought to z -2 and shows the accumulated amount.
                CntText.Text =string.Format("{0}", shopConsumeItem.MemberItemAccumulated );

                CommonVariables.ShopItemRow_Consume consumeItem = (CommonVariables.ShopItemRow_Consume)shopConsumeItem.ShopItemDB;
                // Add_exp_cnt of 2 or less gives efficiency state 1; for example 3 gives state 2.
                if( consumeItem.Add_exp_cnt <= 2 ) {
                    efficiencyTBtn.SetToggleState(1);
                }
                else {
                    efficiencyTBtn.SetToggleState(2);
                }

                decorateTBtn.SetToggleState(0);
            }
        }
    }
    /// <summary>
    /// Does nothing for an empty slot; otherwise shows the medal counts and each event record with
    /// its mark.
    /// </summary>
    protected void UpdateRecordPanel()
    {
        if ( Util.Check_SlotEmpty( BaseGame.slotIndex ) )
            return;

        BaseChar myChar = BaseGame.humanObj[BaseGame.slotIndex]._playerAttrs;

        _goldMedalText.Text     = string.Format("{0}", myChar._playerMedal[(int)EME_MEDALTYPE.GOLD]);
        _silverMedalText.Text   = string.Format("{0}", myChar._playerMedal[(int)EME_MEDALTYPE.SILVER]);
        _bronzeMedalText.Text   = string.Format("{0}", myChar._playerMedal[(int)EME_MEDALTYPE.BRONZE]);

        for (int i = 0; i < 9; i++)
        {
            int score = myChar._my_record[i];

            _gameRecordText[i].Text = Util.Convert_RecordText(i, score, false);

            // The world record is checked first, so a score equal to both records shows mark 3; a
            // score equal only to the olympic record shows 2, any other score 0.
            if (GameSaveLoad.instance.Get_Data().world_record[i] == score)
            {
                _gameRecordMark[i].SetToggleState(3);
            }
            else if (GameSaveLoad.instance.Get_Data().olympic_record[i] == score)
            {
                _gameRecordMark[i].SetToggleState(2);
            }
            else
            {
                _gameRecordMark[i].SetToggleState(0);
            }
        }
    }
    /// <summary>
    /// Refreshes the list equip buttons of wear items across the three slots, other slots first and
    /// the current slot last; face items are skipped because more than one can be worn.
    /// </summary>
    protected void UpdateSlotWearItemEquip() {
        if ( Util.Check_SlotEmpty( BaseGame.slotIndex ) )
            return;

        SlotWearMemberItem wearItem = null;
        List<ShopItem> equipWearItemList = new List<ShopItem>();

        //-- Set All Slot Equip to Other.
        for (int index = 0; index < 3; index++) {
            if (index != BaseGame.slotIndex ) {
                wearItem = ShopItemMgmt.Instance.GetSlotWearMemberItem(index);
                if (wearItem.GetEquipWearItemList(ref equipWearItemList) > 0) {
                    foreach (ShopItem shopItem in equipWearItemList) {
                        if (shopItem.WearItemType == ENWItemWearType.FACE) {
                            //-- 얼굴치장은 2개 이상이 들어갈수 있기 때문에 비우지않고 다른 슬롯 것을 표시.
                        }
                        else {
                            // An item worn in other slots gets state 2 when the count worn across
                            // all slots has reached the owned amount, else 0; owning 2 and wearing
                            // 2 gives 2, owning 2 and wearing 1 gives 0.
                            int accountCnt = ShopItemMgmt.Instance.GetAllSlotWearItemCount(shopItem);
                            if( accountCnt >= shopItem.MemberItemAccumulated ) {
                                shopItem.Temp_ListContaineEquipTBtn.SetToggleState(2);
                            }
                            else {
                                shopItem.Temp_ListContaineEquipTBtn.SetToggleState(0);
                            }
                        }
                    }
                }
            }
        }

        //-- Set Cur-Slot Equip.
        wearItem = ShopItemMgmt.Instance.GetSlotWearMemberItem(BaseGame.slotIndex);
        // Runs after the other slots, so an item the current slot wears ends at state 1 even if it
        // was just set to 2 or 0.
        if (wearItem.GetEquipWearItemList(ref equipWearItemList) > 0) {
            foreach (ShopItem shopItem in equipWearItemList) {
                if (shopItem.WearItemType == ENWItemWearType.FACE) {
                }
                else {
                    shopItem.Temp_ListContaineEquipTBtn.SetToggleState(1);
                }
            }
        }

        //-- Clear
        equipWearItemList.Clear();
        equipWearItemList = null;
    }

    /// <summary>
    /// Does nothing for an empty slot; otherwise frees the slot's non-face equip buttons, clears
    /// its wear items, deletes its saved data, closes the UI and loads menu_main.
    /// </summary>
    protected void CharacterSlotDelete()
    {
        if ( Util.Check_SlotEmpty( BaseGame.slotIndex ) )
            return;

        SlotWearMemberItem wearItem = ShopItemMgmt.Instance.GetSlotWearMemberItem(BaseGame.slotIndex);
        List<ShopItem> equipWearItemList = new List<ShopItem>();
        if (wearItem.GetEquipWearItemList(ref equipWearItemList) > 0) {
            foreach (ShopItem shopItem in equipWearItemList) {
                if (shopItem.WearItemType == ENWItemWearType.FACE) {
                    //-- 얼굴치장은 2개 이상이 들어갈수 있기 때문에 비우지않고 유지
                }
                else {
                    shopItem.Temp_ListContaineEquipTBtn.SetToggleState(0);
                }
            }
        }

        //-- Clear
        equipWearItemList.Clear();
        equipWearItemList = null;
        // Clears the slot's wear items only after their buttons have been reset from the list they
        // came from.
        ShopItemMgmt.Instance.ClearSlotWearMemberItem(BaseGame.slotIndex);

        //-- 저장된 데이터 지움
        string name = Util.Get_SlotName(BaseGame.slotIndex);
        // Saved player data is found by the slot's name, so the name is read before anything else
        // about the slot could change.
        Util.Del_playerData(name);

        // The UI is closed before the level load leaves this scene.
        UIClose();

        //-- go to main load main page
        Util.Set_LoadLevel("menu_main");
    }

    /// <summary>
    /// Passes the chosen item sub-panel type to ShopItemMgmt, which applies it to the equipped wear
    /// items.
    /// </summary>
    protected override void RefreshWearItemGameType(UICommonShopLocker.EItemListChangeBtn itemSubPaneType) {
        ShopItemMgmt.Instance.EquipWearItemSetGameType( itemSubPaneType );
    }
}
