/*
 * Holds the game's shop catalogue and the player's owned item counts, and applies purchases and
 * equipped wear to character slots. Install reads the per-market item tables into panel lists and
 * a key map, sorts the lists, restores saved counts and slot outfits from an encrypted file, and
 * binds the market's purchase component; it has to run before the lookups and purchase calls are
 * used. Purchases go through PaymentVaProduct, which either spends stars or hands off to a market
 * purchase call, and then through PurchaseSuccessfulPopup and its close callback. Changes to owned
 * counts or slot outfits end in SaveMemberItem, and outfit changes also rewrite the character's
 * mesh indices and stat totals.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

public class ShopItemMgmt
{
    /// <summary>
    /// Items grouped by UI panel. A wear, consume, stat or game-open row sits in its own panel list
    /// and, when flagged as recommended, also in the Hot list. One ShopItem object can therefore be
    /// reached from two lists, and a change made through either list shows in both.
    /// </summary>
    protected Dictionary<EItemPanelType, List<ShopItem>> _panelShopItemMap = null;
    /// <summary>
    /// Every loaded ShopItem, stored once under its Item_key_id. Dictionary.Add throws on a
    /// repeated key, so the same key appearing twice across the item tables stops Install.
    /// LoadMemberItem and SaveMemberItem walk this map in its enumeration order to read and write
    /// owned counts.
    /// </summary>
    protected Dictionary<int, ShopItem> _keyItemMap = null;
    /// <summary>
    /// Outfit state with one entry per character slot. The constructor fills every entry, so no
    /// index in range is null.
    /// </summary>
    protected SlotWearMemberItem[] _slotWearMemberItem = null;
    /// <summary>
    /// Per-slot stat totals summed by GetEquipWearItem_TotalStat from the slot's equipped wear
    /// items. Each refresh resets and refills the same objects instead of replacing them.
    /// </summary>
    protected CommonVariables.ShopItemRow_Wear[] _equipWearItem_StatInfos = null;
    /// <summary>
    /// For each BASE_STATE value, the owned consume item that UpdateMemberConsumeItem picked for
    /// that stat, or null when none is owned. The array is indexed by casting the enum to int.
    /// </summary>
    protected ShopItem[] _memberConsumeItems = null;
    /// <summary>
    /// Wear items whose row is flagged as basic. Every new character adds one owned copy of each,
    /// and GetBasicWearItem searches this list for a replacement when an item is taken off another
    /// slot.
    /// </summary>
    protected List<ShopItem> _basicWearItemList = null;
	/// <summary>
	/// Key IDs checked by IsNonConsumableItem. IsPurchaseNonConsumableItem has a case for each
	/// entry, so an ID added here without a matching case there always reports not purchased.
	/// </summary>
	protected int[] _nonConsumableItemIDs =
		{
			600,		// ALL モード解禁.
			601,		// 国内フOープン.
			602,		// 五輪フOープン.
			612,		// スOロット解禁.
			1242		// メ`カo.
		};
    /// <summary>
    /// Set only at the end of a fully successful Install. While it is true, a further Install call
    /// returns early.
    /// </summary>
    protected bool _isInstall = false;
    /// <summary>
    /// Raised by every SaveMemberItem. Outside code can lower it again through the
    /// IsRefreshUILocker setter.
    /// </summary>
    protected bool _isRefreshUILocker = true;
    /// <summary>
    /// -1 means no new character slot. ClosePurchaseSuccessfulPopup reloads the main menu for a
    /// character purchase only when this holds some other value.
    /// </summary>
    protected int _newCharacterSlotIndex = -1;
    /// <summary>
    /// The item whose purchase notice is being handled, kept from PurchaseSuccessfulPopup until
    /// ClosePurchaseSuccessfulPopup runs; null at other times.
    /// </summary>
    protected ShopItem _paymentApplyItem = null;
    /// <summary>
    /// Install looks up only the component that matches the current market type, and the others
    /// stay null. USDPaymentVaProduct uses the one that belongs to its market branch.
    /// </summary>
    protected OlympicsIAPIOS _iapIOS = null;
    protected OlympicsIAPAndroid _iapANDROID = null;
    protected OlympicsIAPChina _iapCHINA = null;

    /// <summary>
    /// Creates an empty list for every panel type from VCash up to but not including Max, so any
    /// in-range panel key exists before Install adds items. Both per-slot arrays get a new object
    /// for each of the MAX_CHARACTER_NUM slots. The constructor is protected, so instances normally
    /// come from Instance.
    /// </summary>
    protected ShopItemMgmt()
    {
        _panelShopItemMap = new Dictionary<EItemPanelType, List<ShopItem>>();
        for (EItemPanelType idx = EItemPanelType.VCash; idx < EItemPanelType.Max; ++idx)
        {
            _panelShopItemMap[idx] = new List<ShopItem>();
        }

        _keyItemMap = new Dictionary<int, ShopItem>();

        _slotWearMemberItem = new SlotWearMemberItem[CommonVariables.MAX_CHARACTER_NUM];
        _equipWearItem_StatInfos = new CommonVariables.ShopItemRow_Wear[CommonVariables.MAX_CHARACTER_NUM];
        for (int i = 0; i < CommonVariables.MAX_CHARACTER_NUM; ++i)
        {
            _slotWearMemberItem[i] = new SlotWearMemberItem();
            _equipWearItem_StatInfos[i] = new CommonVariables.ShopItemRow_Wear();
        }

        _memberConsumeItems = new ShopItem[(int)BASE_STATE.STATE_MAX];
        _basicWearItemList = new List<ShopItem>();
    }
    static ShopItemMgmt s_instance = null;
    /// <summary>
    /// Created on first access and reused afterwards. Creating it loads no data, so callers still
    /// need Install before any lookup can return an item.
    /// </summary>
    public static ShopItemMgmt Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new ShopItemMgmt();
            }
            return s_instance;
        }
    }

    /// <summary>
    /// App ID passed to the TSTORE controller init when purchase_type is "FREE"; the premium ID
    /// below is used for every other purchase type.
    /// </summary>
    public static string TSTORE_FREE_APPID
    {
        get { return "YOUR_TSTORE_FREE_APPID"; }
    }
    public static string TSTORE_PREMIUM_APPID
    {
        get { return "YOUR_TSTORE_PREMIUM_APPID"; }
    }

    public ShopItem[] MemberConsumeItems
    {
        get { return _memberConsumeItems; }
    }

    public bool IsInstall
    {
        get { return _isInstall; }
    }

    public bool IsRefreshUILocker
    {
        get { return _isRefreshUILocker; }
        set { _isRefreshUILocker = value; }
    }

    public int NewCharacterSlotIndex
    {
        get { return _newCharacterSlotIndex; }
        set { _newCharacterSlotIndex = value; }
    }
    #region [Public] Function
    /// <summary>
    /// Loads the catalogue for the current purchase type and market. It returns false as soon as
    /// any table fails to open; _isInstall then stays false, while rows from the tables read before
    /// the failure are already in the maps. A repeated call after a success logs and returns true
    /// without reloading.
    /// </summary>
    public bool Install()
    {
        if (_isInstall)
        {
            Debug.LogError("ShopItemMgmt - Install() - ERROR - <Install overlap>");
            return true;
        }

        // The resource path is a prefix, then a market tag, then a table name. For example,
        // purchase_type "FREE" with market "GOOGLE" gives "nmb_file/Shop/shop_goo_", and the first
        // table read is then "nmb_file/Shop/shop_goo_vcash".
        string txtFileName = string.Empty;
        if (GameSaveLoad.instance.Get_Data().purchase_type.Equals("FREE"))
        {
            txtFileName = "nmb_file/Shop/shop_";
        }
        else
        {
            txtFileName = "nmb_file/Shop_Pre/pre_shop_";
        }

        switch (Util_Setting.Get_Maket_type())
        {
            case "APPLE":
                txtFileName += "ios_";
                break;
			case "GOOGLE":
				txtFileName += "goo_";
				break;
			case "TSTORE":
				txtFileName += "tst_";
				break;
			case "CHINAMOBILE":
				txtFileName += "chn_";
				break;
			// A market type not listed reads the same tables as "APPLE".
			default:
				txtFileName += "ios_";
				break;
        }

        // Walks the file-type enum from EFT_SHOP_VCASH to EFT_SHOP_WEAR inclusive, so it depends
        // on those values being consecutive. Any other value inside that range reaches the default
        // case and is skipped.
        for (CommonVariables.ENUM_FILETYPE idx = CommonVariables.ENUM_FILETYPE.EFT_SHOP_VCASH; idx <= CommonVariables.ENUM_FILETYPE.EFT_SHOP_WEAR; ++idx)
        {
            TextAsset txt = null;
            string txtFile = string.Empty;

            switch (idx)
            {
            case CommonVariables.ENUM_FILETYPE.EFT_SHOP_VCASH:
                {
                    txtFile = txtFileName + "vcash";
                    txt = (TextAsset)Resources.Load(txtFile, typeof(TextAsset));
                    using (NMB_Reader.CXLSX_ShopItemRow_VCash nmbVCashItem = new NMB_Reader.CXLSX_ShopItemRow_VCash())
                    {
                        if (!nmbVCashItem.Open_NMBFile(txt.bytes))
                        {
                            return false;
                        }
                        // The VCash, stamina and character tables each go to a fixed top tab. The
                        // tables read after them are split into sub-panels instead.
                        AddPanelTabItem(nmbVCashItem, UICommonShopLocker.EPanelTabBtn.Panel_0, ENWItemType.VCashItem, EItemPanelType.VCash);
                    }
                }
                break;
            case CommonVariables.ENUM_FILETYPE.EFT_SHOP_STAMINA:
                {					 
                    txtFile = txtFileName + "stamina";
                    txt = (TextAsset)Resources.Load(txtFile, typeof(TextAsset));
                    using (NMB_Reader.CXLSX_ShopItemRow_Stamina nmbStaminaItem = new NMB_Reader.CXLSX_ShopItemRow_Stamina())
                    {
                        if (!nmbStaminaItem.Open_NMBFile(txt.bytes))
                        {
                            return false;
                        }
                        AddPanelTabItem(nmbStaminaItem, UICommonShopLocker.EPanelTabBtn.Panel_1, ENWItemType.StaminaItem, EItemPanelType.Stamina);
                    }
                }
                break;
            case CommonVariables.ENUM_FILETYPE.EFT_SHOP_CHARACTER:
                {
                    txtFile = txtFileName + "character";
                    txt = (TextAsset)Resources.Load(txtFile, typeof(TextAsset));
                    using (NMB_Reader.CXLSX_ShopItemRow_Character nmbCharacterItem = new NMB_Reader.CXLSX_ShopItemRow_Character())
                    {
                        if (!nmbCharacterItem.Open_NMBFile(txt.bytes))
                        {
                            return false;
                        }
                        AddPanelTabItem(nmbCharacterItem, UICommonShopLocker.EPanelTabBtn.Panel_3, ENWItemType.CharacterItem, EItemPanelType.Character);
                    }
                }
                break;
            case CommonVariables.ENUM_FILETYPE.EFT_SHOP_CONSUME:
                {
                    txtFile = txtFileName + "consume";
                    txt = (TextAsset)Resources.Load(txtFile, typeof(TextAsset));
                    using (NMB_Reader.CXLSX_ShopItemRow_Consume nmbConsumeItem = new NMB_Reader.CXLSX_ShopItemRow_Consume())
                    {
                        if (!nmbConsumeItem.Open_NMBFile(txt.bytes))
                        {
                            return false;
                        }
                        // Consume, stat and game-open rows all land in the Special panel. Only
                        // their ENWItemType tells them apart, and UpdateMemberConsumeItem uses
                        // that type to pick out the consume rows.
                        AddItemSubPaneItemSpecial(nmbConsumeItem, ENWItemType.ConsumeItem);
                    }
                }
                break;
            case CommonVariables.ENUM_FILETYPE.EFT_SHOP_STAT:
                {
                    txtFile = txtFileName + "stat";
                    txt = (TextAsset)Resources.Load(txtFile, typeof(TextAsset));
                    using (NMB_Reader.CXLSX_ShopItemRow_Stat nmbStatItem = new NMB_Reader.CXLSX_ShopItemRow_Stat())
                    {
                        if (!nmbStatItem.Open_NMBFile(txt.bytes))
                        {
                            return false;
                        }
                        AddItemSubPaneItemSpecial(nmbStatItem, ENWItemType.StatItem);
                    }
                }
                break;
            case CommonVariables.ENUM_FILETYPE.EFT_SHOP_GAMEOPEN:
                {
                    txtFile = txtFileName + "gameopen";
                    txt = (TextAsset)Resources.Load(txtFile, typeof(TextAsset));
                    using (NMB_Reader.CXLSX_ShopItemRow_GameOpen nmbGameOpenItem = new NMB_Reader.CXLSX_ShopItemRow_GameOpen())
                    {
                        if (!nmbGameOpenItem.Open_NMBFile(txt.bytes))
                        {
                            return false;
                        }
                        AddItemSubPaneItemSpecial(nmbGameOpenItem, ENWItemType.GameOpenItem);
                    }
                }
                break;
            case CommonVariables.ENUM_FILETYPE.EFT_SHOP_WEAR:
                {
                    txtFile = txtFileName + "wear";
                    txt = (TextAsset)Resources.Load(txtFile, typeof(TextAsset));
                    using (NMB_Reader.CXLSX_ShopItemRow_Wear nmbWearItem = new NMB_Reader.CXLSX_ShopItemRow_Wear())
                    {
                        if (!nmbWearItem.Open_NMBFile(txt.bytes))
                        {
                            return false;
                        }
                        // Wear rows are the only ones routed to a panel by game group and wear
                        // type, and the only ones that can join the basic wear list.
                        AddItemSubPaneItem(nmbWearItem, ENWItemType.WearItem);
                    }
                }
                break;
            default:
                break;
            }
        }

        // Sorting runs only after every table is loaded, so that Hot and Special, which collect
        // rows from several tables, are ordered as a whole. ShopItemSorted decides the order.
        ShopItemSorted itemComparer = new ShopItemSorted();
        for (EItemPanelType typeIdx = EItemPanelType.VCash; typeIdx < EItemPanelType.Max; ++typeIdx)
        {
            _panelShopItemMap[typeIdx].Sort(itemComparer);
        }
        itemComparer = null;

        // Has to run after all items are in _keyItemMap, because the saved file is checked against
        // the map's size and keys. Its result is ignored: with no file or a rejected file, counts
        // keep the values the new ShopItem objects started with.
        LoadMemberItem();

        // Runs after the load so that the best consume item for each stat reflects the restored
        // counts.
        UpdateMemberConsumeItem();

        // Binds the purchase back end for the market. "APPLE", "GOOGLE" and "CHINAMOBILE" fetch a
        // component by GameObject name, so the named object must already be in the scene. "TSTORE"
        // initialises its controller instead.
        switch (Util_Setting.Get_Maket_type())
        {
            case "APPLE":
                _iapIOS = GameObject.Find("OlympicsIAPIOS").GetComponent<OlympicsIAPIOS>(); 
                break;
            case "GOOGLE":
                _iapANDROID = GameObject.Find("OlympicsIAPAndroid").GetComponent<OlympicsIAPAndroid>();
                break;
            case "TSTORE":
                {
                    string appId = string.Empty;
                    if (GameSaveLoad.instance.Get_Data().purchase_type.Equals("FREE"))
                    {
                        appId = TSTORE_FREE_APPID;
                    }
                    else
                    {
                        appId = TSTORE_PREMIUM_APPID;
                    }

                    // The server address depends on whether the configured API server is QA; port
                    // 4411 is used in both cases.
                    string serverIP = string.Empty;
                    if (Util_Setting.Get_PPServer() == ApiServer.QA)
                    {
                        serverIP = "203.0.113.10";
                    }
                    else
                    {
                        serverIP = "203.0.113.11";
                    }
                    TStoreController.Init("OlympicsIAPTStore", appId, serverIP, 4411);
                }
                break;
			case "CHINAMOBILE":
				_iapCHINA = GameObject.Find("OlympicsIAPChina").GetComponent<OlympicsIAPChina>();
				break;
        }

        // Reached only after every table opened and the market binding ran.
        _isInstall = true;
        return true;
    }

    /// <summary>
    /// 非消?アイテム判定 - いわゆ?非公式版アイテ?
    /// </summary>
    /// <param name="itemKeyID">Item Key ID</param>
    /// <returns>非消?だと?にtrue</returns>
    public bool IsNonConsumableItem(int itemKeyID)
    {
		// Linear scan of the fixed ID list; with five entries it takes at most five comparisons.
		for (int count = _nonConsumableItemIDs.Length, idx = 0; idx < count; idx++)
		{
			if (_nonConsumableItemIDs[idx] == itemKeyID)
				return true;
		}
        return false;
    }

    /// <summary>
    /// 非消?アイテム判定 - いわゆ?非公式版アイテ?
    /// </summary>
    /// <param name="productId">インアチ用Product ID</param>
    /// <param name="itemKeyID">Item Key ID(Out)</param>
    /// <returns>非消?だと?にtrue</returns>
    public bool IsProductIdNonConsumableItem(string productId, out int itemKeyID)
    {
        // itemKeyID stays 0 when nothing matches. Each listed ID is looked up in the catalogue. An
        // ID missing from the catalogue makes GetShopItem log an error and is skipped, and the
        // first item whose Inapp_id equals productId wins.
        itemKeyID = 0;
		for (int count = _nonConsumableItemIDs.Length, idx = 0; idx < count; idx++)
		{
			ShopItem item = GetShopItem(_nonConsumableItemIDs[idx]);
			if (item != null)
			{
				if (item.ShopItemDB.Inapp_id.Equals(productId))
				{
					itemKeyID = item.ShopItemDB.Item_key_id;
					return true;
				}
			}
		}
        return false;
    }
	
    /// <summary>
    /// 購入した非消?アイテム判別
    /// </summary>
    /// <param name="itemKeyID">Item Key ID</param>
    /// <returns>購入済みだと?にtrue</returns>
    public bool IsPurchaseNonConsumableItem(int itemKeyID)
    {
        // IDs outside the non-consumable list return false without any check. Each listed ID maps
        // to its own ownership test: three of them to game-open checks, 612 to a character-slot
        // purchase check called with 2, and 1242 to whether at least one copy is owned.
        if (IsNonConsumableItem(itemKeyID))
        {
            switch (itemKeyID)
            {
			case 600:			// ALL モード解禁.
				return Util.Check_GameOpen(GAMESLOT_TYPE.REGIONAL);
			case 601:			// 国内フOープン.
				return Util.Check_GameOpen(GAMESLOT_TYPE.NATIONAL);
			case 602:			// 五輪フOープン.
                return Util.Check_GameOpen(GAMESLOT_TYPE.OLYMPIC);
			case 612:			// スOロット解禁.
				return Util.Check_ChrSlotBuy(2);
			case 1242:			// メ`カ?
            {
                ShopItem item = GetShopItem(itemKeyID);
                if (item != null)
                {
                    if (item.MemberItemAccumulated > 0)
                    {
						return true;
                    }
                }
            }
			break;
            }
        }
        return false;
    }
	
    /// <summary>
    /// Only the three top tabs that Install fills map to a list. Panel_2 and any other tab log and
    /// return null, so callers must handle null.
    /// </summary>
    public List<ShopItem> GetPanelShopItemList(UICommonShopLocker.EPanelTabBtn panelTabType)
    {
        EItemPanelType itemPanelType = EItemPanelType.None;
        switch (panelTabType)
        {
            case UICommonShopLocker.EPanelTabBtn.Panel_0:
                itemPanelType = EItemPanelType.VCash;
                break;
            case UICommonShopLocker.EPanelTabBtn.Panel_1:
                itemPanelType = EItemPanelType.Stamina;
                break;
            case UICommonShopLocker.EPanelTabBtn.Panel_3:
                itemPanelType = EItemPanelType.Character;
                break;
            default:
                Debug.LogError("ShopItemMgmt - GetPanelShopItemList() - ERROR - EPanelTabBtn : " + panelTabType);
                return null;
        }
        return _panelShopItemMap[itemPanelType];
    }

    /// <summary>
    /// Translates a sub-panel button into its panel type. ItemListBtn00 through ItemListBtn08 map
    /// one to one; any other value logs and yields None.
    /// </summary>
    public EItemPanelType GetPanelShopItemPanelType(UICommonShopLocker.EItemListChangeBtn itemSubPaneType)
    {
        EItemPanelType itemPanelType = EItemPanelType.None;
        switch (itemSubPaneType)
        {
        case UICommonShopLocker.EItemListChangeBtn.ItemListBtn00:
            itemPanelType = EItemPanelType.Hot;
            break;
        case UICommonShopLocker.EItemListChangeBtn.ItemListBtn01:
            itemPanelType = EItemPanelType.Begin_Game_group;
            break;
        case UICommonShopLocker.EItemListChangeBtn.ItemListBtn02:
            itemPanelType = EItemPanelType.Swimming;
            break;
        case UICommonShopLocker.EItemListChangeBtn.ItemListBtn03:
            itemPanelType = EItemPanelType.Shooting;
            break;
        case UICommonShopLocker.EItemListChangeBtn.ItemListBtn04:
            itemPanelType = EItemPanelType.Canoe;
            break;
        case UICommonShopLocker.EItemListChangeBtn.ItemListBtn05:
            itemPanelType = EItemPanelType.Archery;
            break;
        case UICommonShopLocker.EItemListChangeBtn.ItemListBtn06:
            itemPanelType = EItemPanelType.Max_Game_group;
            break;
        case UICommonShopLocker.EItemListChangeBtn.ItemListBtn07:
            itemPanelType = EItemPanelType.Makeup;
            break;
        case UICommonShopLocker.EItemListChangeBtn.ItemListBtn08:
            itemPanelType = EItemPanelType.Special;
            break;
        default:
            Debug.LogError("ShopItemMgmt - GetPanelShopItemList() - ERROR - EItemListChangeBtn : " + itemSubPaneType);
            break;
        }
        return itemPanelType;
    }
    public List<ShopItem> GetPanelShopItemList(UICommonShopLocker.EItemListChangeBtn itemSubPaneType)
    {
        // None from the translation means the button was not recognised, so null is returned
        // instead of indexing the map.
        EItemPanelType itemPanelType = GetPanelShopItemPanelType(itemSubPaneType);
        if (itemPanelType == EItemPanelType.None) { return null; }
        return _panelShopItemMap[itemPanelType];
    }

    public List<ShopItem> GetPanelShopItemList(EItemPanelType itemPanelType)
    {
        // Rejects None, Max and anything outside them before indexing, because the map only holds
        // keys from VCash up to Max minus one. Example: passing Max logs and returns null instead
        // of throwing KeyNotFoundException.
        if (itemPanelType <= EItemPanelType.None || itemPanelType >= EItemPanelType.Max)
        {
            Debug.LogError("ShopItemMgmt - GetPanelShopItemList() - ERROR - ItemPanelType : " + itemPanelType);
            return null;
        }
        return _panelShopItemMap[itemPanelType];
    }

    public ShopItem GetShopItem(int keyID)
    {
        // A missing key logs an error and returns null instead of throwing. Key lookups in this
        // class go through here, so an unknown ID shows up in the log.
        if (!_keyItemMap.ContainsKey(keyID))
        {
            Debug.LogError("ShopItemMgmt - GetItemKeyID() - [ ERROR ] - keyID : " + keyID);
            return null;
        }
        return _keyItemMap[keyID];
    }

    /// <summary>
    /// アイテ?購入完了通知
    /// </summary>
    /// <param name="shopItem">購入したアイテ?データ</param>
    /// <returns>成功すればtrue</returns>
    public bool PurchaseSuccessfulPopup(ShopItem shopItem)
    {
        // Shows the purchase notice by default.
        return PurchaseSuccessfulPopup(shopItem, true);
    }

    /// <summary>
    /// アイテ?購入完了通知
    /// </summary>
    /// <param name="shopItem">購入したアイテ?データ</param>
    /// <param name="isNoticePopup">購入完了の通知ポ`プアップを?示するか</param>
    /// <returns>成功すればtrue</returns>
    public bool PurchaseSuccessfulPopup(ShopItem shopItem, bool isNoticePopup)
    {
        // Checks run in this order: a null item, then a character item with no free slot, then
        // Util.Item_PaymentApply. The first two fail with only a log entry; the third also opens
        // notice "4040". The item is kept for the close callback only after all three pass.
        if (shopItem == null)
        {
            Debug.LogError("ShopItemMgmt - PurchaseSuccessfulPopup() - shopItem  NULL");
            return false;
        }

        if(shopItem.NWItemType == ENWItemType.CharacterItem && Util.Get_EmptySlotIndex() < 0)
        {
            Debug.LogError("ShopItemMgmt - PurchaseSuccessfulPopup() - CharacterItem - Empty Slot ERROR");
            return false;
        }

        // 非公式版アイテ?の?にAP持ち?局ログインが必要アイテ?だと.
        if(Util.Item_PaymentApply(shopItem.ShopItemDB.Item_key_id) == false)
        {
            PopupMgmt.Instance.OpenNoticePopup("4040");
            return false;
        }

        // Stored before the popup opens, so that ClosePurchaseSuccessfulPopup sees the item
        // whether the popup's finish delegate calls it or it is called directly below.
        _paymentApplyItem = shopItem;
        if(isNoticePopup)
        {
            PopupMgmt.Instance.SetFinishDelegate(ClosePurchaseSuccessfulPopup);
            PopupMgmt.Instance.OpenNoticePopup("4039");
        }
        else
        {
            ClosePurchaseSuccessfulPopup();
        }

        return true;
    }

    /// <summary>
    /// 購入完了ポ`プアップ?自ら音を立てて?じたときのコ?バック.
    /// </summary>
    public void ClosePurchaseSuccessfulPopup()
    {
        // Clears the delegate first so that a later popup finishing does not call this method
        // again.
        PopupMgmt.Instance.SetFinishDelegate(null);

        if (_paymentApplyItem != null)
        {
            // A character purchase that produced a new slot index reloads "menu_main". Any other
            // purchase only refreshes the shop's stat panel, and only when that UI exists.
            if (_paymentApplyItem.NWItemType == ENWItemType.CharacterItem && NewCharacterSlotIndex != -1)
            {
                _paymentApplyItem = null;
                // 新しくキャラクターが生成されるのでメニュ`をやり直し.
                Util.Set_LoadLevel("menu_main");
            }
            else
            {
                if (UIMenuShop.Instance != null)
                {
                    UIMenuShop.Instance.UIStatInfo.ClearAbilityStats();
                    UIMenuShop.Instance.UIStatInfo.RefreshItemStatInfo(true);
                }
            }
        }
        // Cleared on every path, including when nothing was pending.
        _paymentApplyItem = null;
    }

    /// <summary>
    /// VAA?ください?理.
    /// </summary>
    /// <param name="ItemKeyID">アイテ?のKey ID.</param>
    /// <returns>成功すればtrue.</returns>
    public bool PaymentVaProduct(int ItemKeyID)
    {
        // An unknown key ID returns false after GetShopItem has logged it.
        ShopItem shopItem = GetShopItem(ItemKeyID);
        if (shopItem == null)
        {
            return false;
        }

        return PaymentVaProduct(shopItem);
    }

    /// <summary>
    /// VAA?ください?理.
    /// </summary>
    /// <param name="shopItem">アイテ?Data.</param>
    /// <returns>成功すればtrue.</returns>
    public bool PaymentVaProduct(ShopItem shopItem)
    {
        // Currency WWW is paid from the saved star balance; every other currency type goes to the
        // market purchase path.
        if (shopItem.CurrencyType == ECurrencyType.WWW)
        {
            return WWWPaymentVaProduct(shopItem);
        }
        return USDPaymentVaProduct(shopItem);
    }

    /// <summary>
    /// 星お?い物?理.
    /// </summary>
    /// <param name="shopItem">アイテ?Data.</param>
    /// <returns>成功すればtrue.</returns>
    protected bool WWWPaymentVaProduct(ShopItem shopItem)
    {
        if(shopItem == null)
        {
            Debug.LogError("ShopItemMgmt - WWWPaymentVaProduct() - [ ERROR ] - shopItem == null");
            return false;
        }

        // Example: a balance of 50 stars and a PriceOrg of 80 fail here with notice "4001" and
        // nothing is spent. The price is cast to int both for this comparison and for the spend.
        if (GameSaveLoad.instance.Get_Data().star < (int)shopItem.PriceOrg)
        {
            PopupMgmt.Instance.OpenNoticePopup("4001");
            return false;
        }
        
        // Use_Star can still refuse after the balance check passed; the same notice is shown in
        // that case.
        if (Util.Use_Star((int)shopItem.PriceOrg, true) == false)
        {
            Debug.LogError("ShopItemMgmt - WWWPaymentVaProduct() - [ Util.Use_Star - ERROR ]");
            PopupMgmt.Instance.OpenNoticePopup("4001");
            return false;
        }

        // Refreshes the star display on the menu object before the purchase is applied.
        ObjectTools.Use_GameObj_Method("menu_cmd", "Update_Star");
        return PurchaseSuccessfulPopup(shopItem);
    }

    /// <summary>
    /// ドル?VAA?ください?理.
    /// </summary>
    /// <param name="shopItem">アイテ?Data</param>
    /// <returns>成功すればtrue.</returns>
    protected bool USDPaymentVaProduct(ShopItem shopItem)
    {
        if (shopItem == null)
        {
            Debug.LogError("ShopItemMgmt - USDPaymentVaProduct() - [ ERROR ] - shopItem == null");
            return false;
        }

        // Only "GOOGLE", "TSTORE" and "CHINAMOBILE" start a purchase in this switch. Nothing here
        // waits for the purchase, so a true result does not mean it completed.
        switch (Util_Setting.Get_Maket_type())
        {
            case "GOOGLE":
                _iapANDROID.purchaseIAP(shopItem.ShopItemDB.Inapp_id, shopItem.ShopItemDB.Item_key_id);
                break;
            case "TSTORE":
                {
                    // TSTORE purchases need the network auto-login check to pass. Otherwise notice
                    // "4040" opens and no purchase starts, yet the method still returns true.
                    if (Data_NetWork.instance.netmgmt.Check_AutoLogin() == true)
                    {
                        // One new transaction ID is shared by the purchaseIAP call and the
                        // purchaseData query string. That string is key=value pairs joined by '&'
                        // in the order memberId, appId, tid, productType, productId. productType
                        // is "vcash" for VCash items and "app" for every other type.
                        string tstoreTID = PPPlugController.getGeneratedTransactionID();
                        string ppidString = string.Format("{0}", shopItem.ShopItemDB.PP_id);      // 課金ID(CMID無し).
                        string productType = "app";
                        if (shopItem.NWItemType == ENWItemType.VCashItem)
                        {
                            productType = "vcash";
                        }

                        string purchaseData = string.Format("memberId={0}&appId={1}&tid={2}&productType={3}&productId={4}",
                                                                Data_NetWork.instance.pp_id,
                                                                216,
                                                                tstoreTID,
                                                                productType,
                                                                ppidString);
                        TStoreController.purchaseIAP(
                            shopItem.ShopItemDB.Inapp_id,                       // アイテ?Inapp ID
                            shopItem.ShopItemDB.Item_key_id,                    // アイテ?Key ID
                            ppidString,                                         // 課金ID(CMID無し)
                            tstoreTID,                                          // TStore発行?トランザクシ?ン?んだ.
                            purchaseData                                        // 購入Data
                            );
                    }
                    else
                    {
                        PopupMgmt.Instance.OpenNoticePopup("4040");
                    }
                }
                break;
            case "CHINAMOBILE":
                // Here the auto-login result is not checked, and the purchase starts regardless.
                Data_NetWork.instance.netmgmt.Check_AutoLogin();
				_iapCHINA.purchaseIAP(shopItem.ShopItemDB.Inapp_id, shopItem.ShopItemDB.Item_key_id);
                break;
        }

        return true;
    }

    /// <summary>
    /// キャラクタ?メッシュインデックス情?.
    /// </summary>
    /// <param name="slotIndex">スOロット番?.</param>
    /// <param name="hairItemKeyID">髪型アイテ?のKey ID.</param>
    /// <param name="faceItemKeyID">顔アイテ?のKey ID.</param>
    /// <param name="makeUpItemKeyID">メ`カ?のKey ID.</param>
    /// <param name="baseChar">プレイヤ`メッシュインデックス情?.</param>
    /// <returns>成功すればtrue.</returns>
    public bool PushMemberItem_AddCharacter(int slotIndex, int hairItemKeyID, int faceItemKeyID, int makeUpItemKeyID, BaseChar baseChar)
    {
        // A gift consume item is chosen only while slotCreateCount is zero or less, based on the
        // character's main stat: 1 gives key 401, 2 gives 403 and so on up to 6 giving 411. Any
        // other value leaves 0, meaning no gift.
        int giftItemKeyID = 0;
        if (GameSaveLoad.instance.Get_Data().slotCreateCount <= 0)
        {
            switch (baseChar._mainstet)
            {
                case 1: giftItemKeyID = 401; break;	// アンテロ`プ.
                case 2: giftItemKeyID = 403; break;	// パワ`タイプ.
                case 3: giftItemKeyID = 405; break;	// スピ`ドタイプ.
                case 4: giftItemKeyID = 407; break;	// テクニカル.
                case 5: giftItemKeyID = 409; break;	// フィジカル.
                case 6: giftItemKeyID = 411; break;	// リズム.
            }
        }
        bool ret = PushMemberItem_AddCharacter(slotIndex, hairItemKeyID, faceItemKeyID, makeUpItemKeyID, giftItemKeyID, baseChar);
        // 新規キャラクタ?加でGoogleの場合はリストア情?取得等使用しないアイテ?情?もリストア対象?なっている?としたの?????常にリストア??.
		if (ret && giftItemKeyID > 0 && Util_Setting.Get_Maket_type().Equals("GOOGLE"))
		{
            _iapANDROID.restoreTransactionsIAP();
		}
		return ret;
    }
    protected bool PushMemberItem_AddCharacter(int slotIndex, int hairItemKeyID, int faceItemKeyID, int makeUpItemKeyID, int giftItemKeyID, BaseChar baseChar)
    {
        // All inputs are validated before any count changes, so a false return leaves counts and
        // the slot untouched. Hair and face must exist with the matching wear type. Make-up is
        // checked only when its key is above 0. An invalid gift is logged and dropped without
        // failing the call.
        if (slotIndex < 0 || slotIndex >= CommonVariables.MAX_CHARACTER_NUM)
        {
            Debug.LogError("ShopItemMgmt - PushMemberItem_AddBasicCharacter() - ERROR - [ slotIndex : " + slotIndex);
            return false;
        } 

        ShopItem hair_ShopItem = GetShopItem(hairItemKeyID);
        if (hair_ShopItem == null || hair_ShopItem.WearItemType != ENWItemWearType.HAIR)
        {
            Debug.LogError("ShopItemMgmt - PushMemberItem_AddBasicCharacter() - ERROR - [ hair Item KeyID : " + hairItemKeyID);
            return false;
        }

        ShopItem face_ShopItem = GetShopItem(faceItemKeyID);
        if (face_ShopItem == null || face_ShopItem.WearItemType != ENWItemWearType.FACE)
        {
            Debug.LogError("ShopItemMgmt - PushMemberItem_AddBasicCharacter() - ERROR - [ face Item KeyID : " + faceItemKeyID);
            return false;
        }

        ShopItem makeUp_ShopItem = null;
        if (makeUpItemKeyID > 0)
        {
            makeUp_ShopItem = GetShopItem(makeUpItemKeyID);
            if (makeUp_ShopItem == null || makeUp_ShopItem.WearItemType != ENWItemWearType.MAKE_UP)
            {
                Debug.LogError("ShopItemMgmt - PushMemberItem_AddBasicCharacter() - ERROR - [ makeUpItem Item KeyID : " + makeUpItemKeyID);
                return false;
            }
        }

        ShopItem gift_ShopItem = null;
        if (giftItemKeyID > 0)
        {
            gift_ShopItem = GetShopItem(giftItemKeyID);
            if (gift_ShopItem == null || gift_ShopItem.NWItemType != ENWItemType.ConsumeItem)
            {
                Debug.LogError("ShopItemMgmt - PushMemberItem_AddBasicCharacter() - ERROR - [ giftItem Item KeyID : " + giftItemKeyID);
                gift_ShopItem = null;
                giftItemKeyID = 0;
            }
        }

        // Every basic wear item gains one owned copy per new character, capped at
        // MAX_CHARACTER_NUM, so that the new slot can wear its own set. The chosen hair, face and
        // make-up use the same cap: a count two below the cap goes up by one, and a count already
        // at the cap stays there.
        foreach(ShopItem item in _basicWearItemList)
        {
            if (item.MemberItemAccumulated < CommonVariables.MAX_CHARACTER_NUM)
            {
                item.MemberItemAccumulated++;
            }
        }
        hair_ShopItem.MemberItemAccumulated = Mathf.Min(CommonVariables.MAX_CHARACTER_NUM, (hair_ShopItem.MemberItemAccumulated + 1));
        face_ShopItem.MemberItemAccumulated = Mathf.Min(CommonVariables.MAX_CHARACTER_NUM, (face_ShopItem.MemberItemAccumulated + 1));
        if(makeUp_ShopItem != null)
        {
            makeUp_ShopItem.MemberItemAccumulated = Mathf.Min(CommonVariables.MAX_CHARACTER_NUM, (makeUp_ShopItem.MemberItemAccumulated + 1));
        }

        // スOロットに基本髪型-顔-メ`カ?情?яX.
        // 初回作成キャラクタ?(3人目)は基本装?要素定Oない.
        _slotWearMemberItem[slotIndex].SetBasicWearItemList(_basicWearItemList, hair_ShopItem, face_ShopItem, makeUp_ShopItem);

        if(gift_ShopItem != null)
        {   //ギフトアイテム．
            // The gift adds the item's shop quantity from GetShopAccumulated rather than one, the
            // same way PushMemberItem adds consume items. The consume pick for each stat is then
            // rebuilt so that it includes the gift.
            gift_ShopItem.MemberItemAccumulated += gift_ShopItem.GetShopAccumulated();
            UpdateMemberConsumeItem();
        }

        // Stats are recomputed without a UI refresh, the new outfit's mesh indices are written
        // into baseChar, and the whole state is saved last.
        RefreshEquipWearItem_Stat(slotIndex, false);
        RefreshCharMeshIndex(_slotWearMemberItem[slotIndex], baseChar);

        SaveMemberItem();
        
        return true;
    }

    public bool PushMemberItem(int keyID)
    {
        ShopItem shopItem = GetShopItem(keyID);
        if (shopItem == null)
        {
            Debug.LogError("ShopItemMgmt - Push - MemberItem - ERROR - [ keyID : " + keyID);
            return false;
        }

        // Wear items gain one owned copy and consume items gain the amount from
        // GetShopAccumulated. Any other type is rejected and nothing is saved. Example: a consume
        // item owning 2 whose GetShopAccumulated returns 5 ends at 7.
        if (shopItem.NWItemType == ENWItemType.WearItem)
        {
            shopItem.MemberItemAccumulated++;
        }
        else if(shopItem.NWItemType == ENWItemType.ConsumeItem)
        {
            shopItem.MemberItemAccumulated += shopItem.GetShopAccumulated();
        }
        else
        {
            Debug.LogError("ShopItemMgmt - Push - MemberItem - ItemType ERROR - [ keyID : " + keyID + " / ItemType : " + shopItem.NWItemType);
            return false;
        }	

        UpdateMemberConsumeItem();
        SaveMemberItem();
        return true;
    }

    public bool PopMemberItem(int keyID)
    {
        ShopItem shopItem = GetShopItem(keyID);
        if (shopItem == null)
        {
            Debug.LogError("ShopItemMgmt - Pop - MemberItem - ERROR - [ keyID : " + keyID);
            return false;
        }

        // Wear and consume items both lose exactly one, floored at 0. Popping an item that owns 0
        // therefore still succeeds, saves, and leaves the count at 0.
        if (shopItem.NWItemType == ENWItemType.WearItem || shopItem.NWItemType == ENWItemType.ConsumeItem)
        {
            shopItem.MemberItemAccumulated = Mathf.Max(0, shopItem.MemberItemAccumulated - 1);
        }
        else
        {
            Debug.LogError("ShopItemMgmt - Pop - MemberItem - ItemType ERROR - [ keyID : " + keyID + " / ItemType : " + shopItem.NWItemType);
            return false;
        }

        UpdateMemberConsumeItem();
        SaveMemberItem();
        return true;
    }

    public void UpdateMemberConsumeItem()
    {
        // Rebuilt from scratch on every call. All stat entries are cleared first, then only owned
        // consume items in the Special panel compete for their stat.
        for (int i = 0; i < _memberConsumeItems.Length; ++i)
        {
            _memberConsumeItems[i] = null;
        }

        List<ShopItem> shopItemList = _panelShopItemMap[EItemPanelType.Special];
        foreach (ShopItem shopItem in shopItemList)
        {
            if (shopItem.NWItemType == ENWItemType.ConsumeItem && shopItem.MemberItemAccumulated > 0)
            {
                // The cast relies on ConsumeItem rows having been built from the consume table.
                // The type check above keeps out the stat and game-open rows that share the
                // Special panel.
                CommonVariables.ShopItemRow_Consume shopItemRow_Consume = (CommonVariables.ShopItemRow_Consume)shopItem.ShopItemDB;

                BASE_STATE baseStat = BASE_STATE.STATE_MAX;
                switch (shopItemRow_Consume.Add_target_type)
                {
                case "LV": baseStat = BASE_STATE.LV; break;
                case "STR": baseStat = BASE_STATE.STR; break;
                case "BAL": baseStat = BASE_STATE.BAL; break;
                case "AGI": baseStat = BASE_STATE.AGI; break;
                case "ACC": baseStat = BASE_STATE.ACC; break;
                case "FLX": baseStat = BASE_STATE.FLX; break;
                case "MND": baseStat = BASE_STATE.MND; break;
                default:
                    Debug.LogError("ShopItemMgmt - UpdateMemberConsumeItem() - [ Add target type - ERROR - ] - keyID : " + shopItem.ShopItemDB.Item_key_id + " / targetType : " + shopItemRow_Consume.Add_target_type);
                    // An unrecognised target type logs and moves on to the next item; continue
                    // inside the switch continues the foreach.
                    continue;
                }

                // Each stat keeps the item with the largest Add_exp_cnt, and on a tie the one with
                // the smaller owned count. Example: two LV items with Add_exp_cnt 10 and 20 keep
                // the 20 one. Two items with 20 each, owning 3 and 1, keep the one owning 1. When
                // both values are equal, the earlier item in list order stays.
                if (_memberConsumeItems[(int)baseStat] == null)
                {
                    _memberConsumeItems[(int)baseStat] = shopItem;
                }
                else
                {
                    CommonVariables.ShopItemRow_Consume keptShopItemRow_Consume = (CommonVariables.ShopItemRow_Consume)_memberConsumeItems[(int)baseStat].ShopItemDB;
                    if (shopItemRow_Consume.Add_exp_cnt > keptShopItemRow_Consume.Add_exp_cnt)
                    {
                        _memberConsumeItems[(int)baseStat] = shopItem;
                    }
                    else if (shopItemRow_Consume.Add_exp_cnt == keptShopItemRow_Consume.Add_exp_cnt)
                    {
                        if (shopItem.MemberItemAccumulated < _memberConsumeItems[(int)baseStat].MemberItemAccumulated)
                        {
                            _memberConsumeItems[(int)baseStat] = shopItem;
                        }
                    }
                }
            }
        }
    }

    public bool LoadMemberItem()
    {
        // Reads the file written by SaveMemberItem in the same field order: two version ints, the
        // item count, key and count pairs, then each slot's outfit. A missing file returns false
        // and nothing is changed.
        string path = Util.writeablePath;
        path += "/SaveMemberItem.dat";

        if (!File.Exists(path)) 
        {
            return false;
        }

        // The file is decrypted into memory before reading. The reader owns that stream and closes
        // it when disposed.
        MemoryStream memoryStream = Olympic_ShopItem_DES.Instance.FileOpenDecrypt(path);
        using(BinaryReader binaryReader = new BinaryReader(memoryStream))
        {
            int version1 = binaryReader.ReadInt32();
            int version2 = binaryReader.ReadInt32();
            // A version pair that differs from the current global values rejects the whole file.
            if (version1 != CommonVariables.global.g_nVersion1 ||
                version2 != CommonVariables.global.g_nVersion2)
            {
                Debug.LogError("LoadMemberItem - Not match version. Check version!!");
                return false;
            }

            // The saved item count must equal the loaded catalogue size, and the saved keys must
            // appear in the order the map enumerates them now. Counts are assigned during the
            // walk, so a key mismatch part way through leaves the entries before it already
            // updated.
            int dictionarySize = binaryReader.ReadInt32();
            if (dictionarySize != _keyItemMap.Count)
            {
                Debug.LogError("LoadMemberItem - ITEM MESS MATCH - [ Count ERROR ]");
                return false;
            }

            foreach(KeyValuePair<int, ShopItem> item in _keyItemMap)
            {
                int keyID = binaryReader.ReadInt32();
                if (item.Key != keyID)
                {
                    Debug.LogError("LoadMemberItem - ITEM MESS MATCH - [ item Key ERROR ] - item Key ID : " + keyID);
                    return false;
                }
                item.Value.MemberItemAccumulated = binaryReader.ReadInt32();
            }

            // Slot outfits are read only after every item key has matched.
            for(int i = 0; i < CommonVariables.MAX_CHARACTER_NUM; ++i)
            {
                _slotWearMemberItem[i].LoadSlotWearMemberItem(binaryReader);
            }

            binaryReader.Close();
        }

        // Stat totals are rebuilt for every slot from the restored outfits without touching the
        // UI. This runs only after a complete successful read.
        for (int i = 0; i < CommonVariables.MAX_CHARACTER_NUM; ++i)
            RefreshEquipWearItem_Stat(i, false);

        return true;
    }

    public void SaveMemberItem()
    {
        string path = Util.writeablePath;
        path += "/SaveMemberItem.dat";
        // The whole payload is built in memory and then passed to the encryptor to write at path.
        // The layout is the one LoadMemberItem reads back, so both methods must change together.
        using (MemoryStream memoryStream = new MemoryStream())
        {
            using (BinaryWriter writer = new BinaryWriter(memoryStream))
            {
                writer.Write(CommonVariables.global.g_nVersion1);
                writer.Write(CommonVariables.global.g_nVersion2);
                writer.Write(_keyItemMap.Count);
                foreach (KeyValuePair<int, ShopItem> item in _keyItemMap)
                {
                    writer.Write(item.Key);
                    writer.Write(item.Value.MemberItemAccumulated);
                }

                for (int i = 0; i < CommonVariables.MAX_CHARACTER_NUM; ++i)
                {
                    _slotWearMemberItem[i].SaveSlotWearMemberItem(writer);
                }

                // Closing the writer also closes the memory stream, but MemoryStream.ToArray still
                // returns the written bytes after it is closed.
                writer.Close();
                Olympic_ShopItem_DES.Instance.FileWriterEncrypt(path, memoryStream.ToArray());
            }
        }
        // Every save raises the flag behind IsRefreshUILocker.
        _isRefreshUILocker = true;
    }

    public CommonVariables.ShopItemRow_Wear GetEquipWearItem_Stat(int slotIndex)
    {
        // An out-of-range slot logs and returns null. The object returned is the live per-slot
        // total, which later refreshes overwrite in place.
        if (slotIndex < 0 || slotIndex >= CommonVariables.MAX_CHARACTER_NUM)
        {
            Debug.LogError("ShopItemMgmt - GetSlotWearItem_Stat() - ERROR - [ slotIndex : " + slotIndex);
            return null;
        }
        return _equipWearItem_StatInfos[slotIndex];
    }

    public void RefreshEquipWearItem_Stat(int slotIndex, bool isUIRefresh)
    {
        // slotIndex is not range-checked here; the callers in this class pass values already
        // limited to the slot range. The menu objects are told to redraw only when the slot has
        // equipped items, isUIRefresh is true and the loaded scene is "menu_main".
        bool refresh = GetEquipWearItem_TotalStat(_slotWearMemberItem[slotIndex], _equipWearItem_StatInfos[slotIndex]);
        if (refresh && isUIRefresh && Application.loadedLevelName.Equals("menu_main"))
        {
            ObjectTools.Use_GameObj_Method("menu_cmd", "Set_TopMenu");
            ObjectTools.Use_GameObj_Method("Menu_Control", "Set_SlotData", slotIndex);
        }
    }

    public bool GetEquipWearItem_TotalStat(SlotWearMemberItem wearMemberItem, CommonVariables.ShopItemRow_Wear shopItemRow_Wear)
    {
        // Resets the target with init, then adds up the seven stat fields of each equipped item.
        // Example: two equipped items with Str 3 and Str 5 give Str 8. With no equipped items the
        // target keeps its init values and the method returns false.
        shopItemRow_Wear.init();
        bool ret = false;
        List<ShopItem> shopItemList = new List<ShopItem>();
        if (wearMemberItem.GetEquipWearItemList(ref shopItemList) > 0)
        {
            foreach (ShopItem shopItem in shopItemList)
            {
                // Each equipped item's ShopItemDB is cast straight to a wear row, so only wear
                // items can be in this list.
                CommonVariables.ShopItemRow_Wear item = (CommonVariables.ShopItemRow_Wear)shopItem.ShopItemDB;
                shopItemRow_Wear.Str += item.Str;
                shopItemRow_Wear.Bal += item.Bal;
                shopItemRow_Wear.Agi += item.Agi;
                shopItemRow_Wear.Acc += item.Acc;
                shopItemRow_Wear.Flx += item.Flx;
                shopItemRow_Wear.Mnd += item.Mnd;
                shopItemRow_Wear.Stamina_max += item.Stamina_max;
            }
            ret = true;
        }
        shopItemList.Clear();
        shopItemList = null;
        return ret;
    }

    public SlotWearMemberItem GetSlotWearMemberItem(int slotIndex)
    {
        if (slotIndex < 0 || slotIndex >= CommonVariables.MAX_CHARACTER_NUM)
        {
            Debug.LogError("ShopItemMgmt - GetSlotWearMemberItem() - ERROR - [ slotIndex : " + slotIndex);
            return null;
        }
        return _slotWearMemberItem[slotIndex];
    }

    public int GetAllSlotWearItemCount(ShopItem shopItem)
    {
        // Counts occupied slots that currently wear shopItem. Empty slots are skipped even if
        // their outfit data still lists the item.
        int count = 0;
        for (int i = 0; i < CommonVariables.MAX_CHARACTER_NUM; ++i)
        {
            if (Util.Check_SlotEmpty(i) == false)
            {
                if (_slotWearMemberItem[i].IsWearMemberItem(shopItem))
                {
                    ++count;
                }
            }
        }
        return count;
    }

    public void ClearSlotWearMemberItem(int slotIndex)
    {
        if (slotIndex < 0 || slotIndex >= CommonVariables.MAX_CHARACTER_NUM)
        {
            Debug.LogError("ShopItemMgmt - ClearSlotWearMemberItem() - ERROR - [ slotIndex : " + slotIndex);
            return;
        }
        // Clears that slot's outfit and saves at once; owned counts are left unchanged.
        _slotWearMemberItem[slotIndex].Clear();
        SaveMemberItem();
    }

    public bool SetSlotWearMemberItem(int slotIndex, ShopItem shopItem)
    {
        // The item that was replaced is discarded.
        ShopItem oldShopItem = null;
        return SetSlotWearMemberItem(slotIndex, shopItem, out oldShopItem);
    }

    public bool SetSlotWearMemberItem(int slotIndex, ShopItem shopItem, out ShopItem outOldShopItem)
    {
        // outOldShopItem is null on every early failure. The checks require a slot in range that
        // is occupied, a non-null wear item, and at least one owned copy.
        outOldShopItem = null;
        if (slotIndex < 0 || slotIndex >= CommonVariables.MAX_CHARACTER_NUM)
        {
            Debug.LogError("ShopItemMgmt - SetSlotWearMemberItem() - ERROR - [ slotIndex : " + slotIndex);
            return false;
        }

        // Check - Empty.
        if (Util.Check_SlotEmpty(slotIndex))
        {
            Debug.LogError("ShopItemMgmt - SetSlotWearMemberItem() - SlotEmpty ERROR - [ slotIndex : " + slotIndex);
            return false;
        }

        if (shopItem == null)
        {
            Debug.LogError("ShopItemMgmt - SetSlotWearMemberItem - ERROR - [ shopItem NULL ]");
            return false;
        }

        int keyID = shopItem.ShopItemDB.Item_key_id;
        if (shopItem.WearItemType == ENWItemWearType.None)
        {
            Debug.LogError("ShopItemMgmt - SetSlotWearMemberItem - [ WearItemType ERROR ] - item keyID : " + keyID);
            return false;
        }

        if (shopItem.MemberItemAccumulated <= 0)
        {
            Debug.LogError("ShopItemMgmt - SetSlotWearMemberItem - [ Member Item Accumulated - ERROR ]");
            return false;
        }

        //---------------------------------------------------------------------------
        if(shopItem.MemberItemAccumulated < GetSlotCount())
        {
            // Owned copies are shared between characters. When fewer copies are owned than there
            // are occupied slots, the other occupied slots wearing this item are counted. If they
            // already use every copy, one of them gives its copy up. Example: 1 copy owned, 3
            // characters, slot 2 wears it and slot 0 asks for it; wearCnt is 1, not below 1, so
            // slot 2 is changed to a basic item first.
            int wearCnt = 0;
            int wearSlotIndex = 0;
            for (int i = 0; i < CommonVariables.MAX_CHARACTER_NUM; ++i)
            {
                if (i != slotIndex)
                {
                    if (Util.Check_SlotEmpty(i) == false)
                    {
                        if (_slotWearMemberItem[i].IsWearMemberItem(shopItem))
                        {
                            // When several slots wear the item, wearSlotIndex ends as the highest
                            // such index, and only that slot is changed.
                            ++wearCnt; wearSlotIndex = i;
                        }
                    }
                }
            }

            if (wearCnt >= shopItem.MemberItemAccumulated)
            {
                // For HAIR and FACE the replacement comes from the links of wearSlotIndex, the
                // slot losing the item. Other wear types use the shared basic list.
                ShopItem basicShopItem = GetBasicWearItem(shopItem.UIPanelType, shopItem.WearItemType, wearSlotIndex);
                if (_slotWearMemberItem[wearSlotIndex].SetWearMemberItem(basicShopItem))
                {
                    // The slot that lost the item has its stats, mesh indices and player data
                    // refreshed and saved, and then its model updated for the replacement's wear
                    // type.
                    BaseChar slotOldBaseChar = BaseGame.humanObj[wearSlotIndex]._playerAttrs;
                    RefreshCharMeshIndexSave(wearSlotIndex, slotOldBaseChar);
                    EquipWearItemChange(wearSlotIndex, slotOldBaseChar, basicShopItem);
                }
            }
        }
        //---------------------------------------------------------------------------

        if (_slotWearMemberItem[slotIndex].SetWearMemberItem(shopItem, out outOldShopItem))
        {
            // The mesh refresh and player-data save run before the model change, so
            // EquipWearItemChange receives baseChar with its indices already rewritten. The member
            // item file is saved last.
            BaseChar slotNewBaseChar = BaseGame.humanObj[slotIndex]._playerAttrs;

            RefreshCharMeshIndexSave(slotIndex, slotNewBaseChar);
            EquipWearItemChange(slotIndex, slotNewBaseChar, shopItem);

            SaveMemberItem();

            return true;
        }

        return false;
    }

    public void RefreshCharMeshIndex(SlotWearMemberItem slotWearMemberItem, BaseChar baseChar)
    {
        // Copies the slot outfit into baseChar's mesh indices. Hair colour is looked up from the
        // gender and the new hair index. The face index also becomes the single entry of the mask
        // list and is cast to the ethnicity value.
        baseChar._hairIndex = (short)slotWearMemberItem.GetWearItemMeshindex(EItemPanelType.Begin_Game_group, ENWItemWearType.HAIR);
        baseChar._hair_color = Avatar.instance().GetHairColor(baseChar._gender, (int)baseChar._hairIndex);

        baseChar._faceIndex = (short)slotWearMemberItem.GetWearItemMeshindex(EItemPanelType.Begin_Game_group, ENWItemWearType.FACE);
        baseChar._maskIndex.Clear();
        baseChar._maskIndex.Add(baseChar._faceIndex);
        baseChar._ethnicity = (BaseChar.EN_ETHNICITY)baseChar._faceIndex;

        baseChar._makeupIndex = (short)slotWearMemberItem.GetWearItemMeshindex(EItemPanelType.Begin_Game_group, ENWItemWearType.MAKE_UP);

        baseChar._shoesIndex = (short)slotWearMemberItem.GetWearItemMeshindex(EItemPanelType.Begin_Game_group, ENWItemWearType.SHOES);

        // The bust, pants and accessory lists are cleared and refilled in a fixed order each time.
        // Bust gets five entries: swimming, track group, shooting, canoe, archery. Pants get four,
        // with no canoe entry. A position in each list therefore always refers to the same game
        // group.
        baseChar._bustIndex.Clear();
        baseChar._bustIndex.Add((short)slotWearMemberItem.GetWearItemMeshindex(EItemPanelType.Swimming, ENWItemWearType.TOP));
        baseChar._bustIndex.Add((short)slotWearMemberItem.GetWearItemMeshindex(EItemPanelType.Begin_Game_group, ENWItemWearType.TOP));
        baseChar._bustIndex.Add((short)slotWearMemberItem.GetWearItemMeshindex(EItemPanelType.Shooting, ENWItemWearType.TOP));
        baseChar._bustIndex.Add((short)slotWearMemberItem.GetWearItemMeshindex(EItemPanelType.Canoe, ENWItemWearType.TOP));
        baseChar._bustIndex.Add((short)slotWearMemberItem.GetWearItemMeshindex(EItemPanelType.Archery, ENWItemWearType.TOP));

        baseChar._pantsIndex.Clear();
        baseChar._pantsIndex.Add((short)slotWearMemberItem.GetWearItemMeshindex(EItemPanelType.Swimming, ENWItemWearType.BOTTOM));
        baseChar._pantsIndex.Add((short)slotWearMemberItem.GetWearItemMeshindex(EItemPanelType.Begin_Game_group, ENWItemWearType.BOTTOM));
        baseChar._pantsIndex.Add((short)slotWearMemberItem.GetWearItemMeshindex(EItemPanelType.Shooting, ENWItemWearType.BOTTOM));
        baseChar._pantsIndex.Add((short)slotWearMemberItem.GetWearItemMeshindex(EItemPanelType.Archery, ENWItemWearType.BOTTOM));

        // Accessories are added per game group and type, each with the raw mesh index returned for
        // that group.
        baseChar._accessoryList.Clear();
        baseChar.AddAccessory(Accessory.Type.HAT, slotWearMemberItem.GetWearItemMeshindex(EItemPanelType.Swimming, ENWItemWearType.CAP));          // 水着 / 帽子.
        baseChar.AddAccessory(Accessory.Type.HAT, slotWearMemberItem.GetWearItemMeshindex(EItemPanelType.Shooting, ENWItemWearType.CAP));           // 射撃 / 帽子.
        baseChar.AddAccessory(Accessory.Type.HAT, slotWearMemberItem.GetWearItemMeshindex(EItemPanelType.Canoe, ENWItemWearType.CAP));              // カヌー / 帽子.
        baseChar.AddAccessory(Accessory.Type.HAT, slotWearMemberItem.GetWearItemMeshindex(EItemPanelType.Archery, ENWItemWearType.CAP));            // アーチェリ- / 帽子.
        baseChar.AddAccessory(Accessory.Type.GOGGLE, slotWearMemberItem.GetWearItemMeshindex(EItemPanelType.Swimming, ENWItemWearType.GOGGLE));     // 水着 / ゴ-グル.
        baseChar.AddAccessory(Accessory.Type.GOGGLE, slotWearMemberItem.GetWearItemMeshindex(EItemPanelType.Begin_Game_group, ENWItemWearType.GOGGLE)); // 陸上 / ゴ-グル.
        baseChar.AddAccessory(Accessory.Type.POL, slotWearMemberItem.GetWearItemMeshindex(EItemPanelType.Begin_Game_group, ENWItemWearType.POLE));       // 陸上 / ポ-ル.
        baseChar.AddAccessory(Accessory.Type.GUN, slotWearMemberItem.GetWearItemMeshindex(EItemPanelType.Shooting, ENWItemWearType.GUN));               // 射撃 / 銃.
        baseChar.AddAccessory(Accessory.Type.CANOE, slotWearMemberItem.GetWearItemMeshindex(EItemPanelType.Canoe, ENWItemWearType.CANOE));              // カヌー / カヌ-.
        baseChar.AddAccessory(Accessory.Type.ROW, slotWearMemberItem.GetWearItemMeshindex(EItemPanelType.Canoe, ENWItemWearType.OAR));                  // カヌー / 櫂.
        baseChar.AddAccessory(Accessory.Type.BOW, slotWearMemberItem.GetWearItemMeshindex(EItemPanelType.Archery, ENWItemWearType.ARROW));              // アーチェリ- / アロ-.
    }

    public void RefreshCharMeshIndexSave(int slotIndex, BaseChar baseChar)
    {
        // An out-of-range or empty slot logs and returns with nothing changed. Otherwise the order
        // is: stats with a UI refresh, mesh indices written into baseChar, then baseChar saved
        // under the slot's name.
        if (slotIndex < 0 || slotIndex >= CommonVariables.MAX_CHARACTER_NUM)
        {
            Debug.LogError("ShopItemMgmt - RefreshCharMeshIndexSave() - ERROR - [ slotIndex : " + slotIndex);
            return;
        }
        
        // Check - Empty.
        if (Util.Check_SlotEmpty(slotIndex))
        {
            Debug.LogError("ShopItemMgmt - RefreshCharMeshIndexSave() - SlotEmpty ERROR - [ slotIndex : " + slotIndex);
            return;
        }

        RefreshEquipWearItem_Stat(slotIndex, true);
        RefreshCharMeshIndex(_slotWearMemberItem[slotIndex], baseChar);
        Util.Save_playerData(Util.Get_SlotName(slotIndex), baseChar);
    }

    public void EquipWearItemSetGameType(UICommonShopLocker.EItemListChangeBtn itemSubPaneType)
    {
        //  星伎コ?ドを?しかえる
        BaseChar baseChar = BaseGame.humanObj[BaseGame.slotIndex]._playerAttrs;
        // Dresses the current slot's character for the chosen sub-panel. None, and panels without
        // their own outfit set such as Hot, Max_Game_group, Makeup and Special, fall back to the
        // main menu outfit.
        if (itemSubPaneType == UICommonShopLocker.EItemListChangeBtn.None)
        {
            CharacterWear.instance().WearsMainmenu(BaseGame.slotIndex, baseChar);
        }
        else
        {
            EItemPanelType itemPanelType = GetPanelShopItemPanelType(itemSubPaneType);
            switch (itemPanelType)
            {
                case EItemPanelType.Begin_Game_group:
                    CharacterWear.instance().WearsAthletics(BaseGame.slotIndex, baseChar);
                    break;
                case EItemPanelType.Swimming:
                    CharacterWear.instance().WearsSwimming(BaseGame.slotIndex, baseChar);
                    break;
                case EItemPanelType.Shooting:
                    CharacterWear.instance().WearsShooting(BaseGame.slotIndex, baseChar);
                    break;
                case EItemPanelType.Canoe:
                    CharacterWear.instance().WearsCanoeSlalom(BaseGame.slotIndex, baseChar);
                    break;
                case EItemPanelType.Archery:
                    CharacterWear.instance().WearsArchery(BaseGame.slotIndex, baseChar);
                    break;
                default:
                    CharacterWear.instance().WearsMainmenu(BaseGame.slotIndex, baseChar);
                    break;
            }
        }
    }

    public bool EquipWearItemChange(int slotIndex, BaseChar baseChar, ShopItem shopItem)
    {
        // Non-wear items, and wear types without a case such as None, return false and leave the
        // model unchanged. Each wear type calls its matching CharacterWear change; the five
        // equipment types share change_equip and pass their own accessory type.
        if(shopItem.NWItemType != ENWItemType.WearItem)
        {
            return false;
        }

        switch(shopItem.WearItemType)
        {
        case ENWItemWearType.HAIR:
            CharacterWear.instance().change_hair(slotIndex, baseChar);
            break;
        case ENWItemWearType.MAKE_UP:
            CharacterWear.instance().change_makeup(slotIndex, baseChar);
            break;
        case ENWItemWearType.FACE:
            CharacterWear.instance().change_head(slotIndex, baseChar);
            break;
        case ENWItemWearType.CAP:
            CharacterWear.instance().change_hat(slotIndex, baseChar);
            break;
        case ENWItemWearType.GOGGLE:
            CharacterWear.instance().change_goggle(slotIndex, baseChar);
            break;
        case ENWItemWearType.TOP:
            CharacterWear.instance().change_bust(slotIndex, baseChar);
            break;
        case ENWItemWearType.BOTTOM:
            CharacterWear.instance().change_pants(slotIndex, baseChar);
            break;
        case ENWItemWearType.SHOES:
            CharacterWear.instance().change_shoes(slotIndex, baseChar);
            break;
        case ENWItemWearType.POLE:
            CharacterWear.instance().change_equip(slotIndex, Accessory.Type.POL, baseChar);
            break;
        case ENWItemWearType.GUN:
            CharacterWear.instance().change_equip(slotIndex, Accessory.Type.GUN, baseChar);
            break;
        case ENWItemWearType.ARROW:
            CharacterWear.instance().change_equip(slotIndex, Accessory.Type.BOW, baseChar);
            break;
        case ENWItemWearType.CANOE:
            CharacterWear.instance().change_equip(slotIndex, Accessory.Type.CANOE, baseChar);
            break;
        case ENWItemWearType.OAR:
            CharacterWear.instance().change_equip(slotIndex, Accessory.Type.ROW, baseChar);
            break;
        default:
            return false;
        }    
        return true;
    }

    public int GetSlotCount()
    {
        // Number of occupied character slots, from 0 to MAX_CHARACTER_NUM. SetSlotWearMemberItem
        // compares the owned copies of an item against this count.
        int retval = 0;
        for (int i = 0; i < CommonVariables.MAX_CHARACTER_NUM; ++i)
        {
            if (Util.Check_SlotEmpty(i) == false)
            {
                ++retval;
            }
        }
        return retval;
    }

    // デストラクタ.
    ~ShopItemMgmt()
    {
        // Empties and drops every collection the constructor created.
        for (EItemPanelType idx = EItemPanelType.VCash; idx < EItemPanelType.Max; ++idx)
        {
            _panelShopItemMap[idx].Clear();
            _panelShopItemMap[idx] = null;
        }
        _panelShopItemMap.Clear();
        _panelShopItemMap = null;

        _keyItemMap.Clear();
        _keyItemMap = null;

        for (int i = 0; i < CommonVariables.MAX_CHARACTER_NUM; ++i)
        {
            _slotWearMemberItem[i].Clear();
            _slotWearMemberItem[i] = null;
            _equipWearItem_StatInfos[i] = null;
        }
        _slotWearMemberItem = null;
        _equipWearItem_StatInfos = null;

        _memberConsumeItems = null;
        _basicWearItemList = null;
    }
    #endregion

    #region [Protected] Function
    protected void AddPanelTabItem(NMB_Reader.CXLSX_Common_ShopItemRow nmbShopItem, UICommonShopLocker.EPanelTabBtn addKey, ENWItemType nwItemType, EItemPanelType uiPanelType)
    {
        // Panel_2 has no list in GetPanelShopItemList, so it is refused here instead of adding to
        // null. Each row becomes one ShopItem, registered both in the tab's list and in the key
        // map.
        if(addKey != UICommonShopLocker.EPanelTabBtn.Panel_2)
        {
            foreach (CommonVariables.Common_ShopItemRow item in nmbShopItem.m_Container)
            {
                ShopItem shopItem = new ShopItem();
                shopItem.NWItemType = nwItemType;
                shopItem.UIPanelType = uiPanelType;
                shopItem.SetShopItemDB(item);
                GetPanelShopItemList(addKey).Add(shopItem);
                _keyItemMap.Add(item.Item_key_id, shopItem);
            }
        }
        else
        {
            Debug.LogError("ShopItemMgmt - AddPanelTabItem() - ERROR - <ITEM PANEL TAB>");
        }
    }

    protected void AddItemSubPaneItem(NMB_Reader.CXLSX_ShopItemRow_Wear nmbShopWearItem, ENWItemType nwItemType)
    {
        foreach (CommonVariables.ShopItemRow_Wear item in nmbShopWearItem.m_Container)
        {
            EItemPanelType uiPanelType = EItemPanelType.None;
            ENWItemWearType wearItemType = ENWItemWearType.None;

            // The panel comes from the game group first; for example, group "SWIM" goes to
            // Swimming whatever the wear type. Rows with any other group are placed by wear type:
            // "HAIR" goes to Max_Game_group, and "MAKE_UP" or "FACE" go to Makeup. Any other
            // combination logs and returns, so the rows after it in the table are not added.
            switch (item.Wear_Game_group)
            {
                case "TRACK_FIELD": uiPanelType = EItemPanelType.Begin_Game_group; break;
                case "SWIM": uiPanelType = EItemPanelType.Swimming; break;
                case "SHOOTING": uiPanelType = EItemPanelType.Shooting; break;
                case "CANOE": uiPanelType = EItemPanelType.Canoe; break;
                case "ARCHERY": uiPanelType = EItemPanelType.Archery; break;
                default:
                    {
                        switch (item.Wear_type)
                        {
                            case "HAIR": uiPanelType = EItemPanelType.Max_Game_group; break;
                            case "MAKE_UP":
                            case "FACE": uiPanelType = EItemPanelType.Makeup; break;
                            default:
                                Debug.LogError("ShopItemMgmt - AddItemSubPaneItem() - GameGroup ERROR - [ Item_key_id : " + item.Item_key_id + " / GameGroup :" + item.Wear_Game_group);
                                return;
                        }
                    }
                    break;
            }

            // Wear type is mapped separately from the panel. An unknown wear type also logs and
            // returns, and the remaining rows are not read.
            switch (item.Wear_type)
            {
                case "HAIR": wearItemType = ENWItemWearType.HAIR; break;
                case "MAKE_UP": wearItemType = ENWItemWearType.MAKE_UP; break;
                case "FACE": wearItemType = ENWItemWearType.FACE; break;
                case "CAP": wearItemType = ENWItemWearType.CAP; break;
                case "GOGGLE": wearItemType = ENWItemWearType.GOGGLE; break;
                case "TOP": wearItemType = ENWItemWearType.TOP; break;
                case "BOTTOM": wearItemType = ENWItemWearType.BOTTOM; break;
                case "SHOES": wearItemType = ENWItemWearType.SHOES; break;
                case "POLE": wearItemType = ENWItemWearType.POLE; break;
                case "GUN": wearItemType = ENWItemWearType.GUN; break;
                case "ARROW": wearItemType = ENWItemWearType.ARROW; break;
                case "CANOE": wearItemType = ENWItemWearType.CANOE; break;
                case "OAR": wearItemType = ENWItemWearType.OAR; break;
                default:
                    Debug.LogError("ShopItemMgmt - AddItemSubPaneItem() - WearType ERROR - [ Item_key_id : " + item.Item_key_id + " / WearType :" + item.Wear_type);
                    return;
            }

            ShopItem shopItem = new ShopItem();
            shopItem.NWItemType = nwItemType;
            shopItem.UIPanelType = uiPanelType;
            shopItem.WearItemType = wearItemType;
            shopItem.SetShopItemDB(item);
            GetPanelShopItemList(uiPanelType).Add(shopItem);

            // Recommended rows are also listed under Hot. Basic rows join the list that new
            // characters receive copies of and that removals fall back to.
            if (item.IsRecommend())
            {
                _panelShopItemMap[EItemPanelType.Hot].Add(shopItem);
            }
            _keyItemMap.Add(item.Item_key_id, shopItem);

            if (item.IsBasicItem())
            {
                _basicWearItemList.Add(shopItem);
            }
        }
    }

    protected void AddItemSubPaneItemSpecial(NMB_Reader.CXLSX_Common_ShopItemRow nmbShopItem, ENWItemType nwItemType)
    {
        // Every row goes into Special whatever table it came from; nwItemType is the only record
        // of its source.
        foreach (CommonVariables.Common_ShopItemRow item in nmbShopItem.m_Container)
        {
            ShopItem shopItem = new ShopItem();
            shopItem.NWItemType = nwItemType;
            shopItem.UIPanelType = EItemPanelType.Special;
            shopItem.SetShopItemDB(item);
            GetPanelShopItemList(EItemPanelType.Special).Add(shopItem);
            if (item.IsRecommend())
            {
                _panelShopItemMap[EItemPanelType.Hot].Add(shopItem);
            }
            _keyItemMap.Add(item.Item_key_id, shopItem);
        }
    }

    protected ShopItem GetBasicWearItem(EItemPanelType uiPanelType, ENWItemWearType wearItemType, int callSlotIndex)
    {
        if (wearItemType == ENWItemWearType.HAIR) { return _slotWearMemberItem[callSlotIndex].HAIR_ShopItemLink; }
        if (wearItemType == ENWItemWearType.FACE) { return _slotWearMemberItem[callSlotIndex].FACE_ShopItemLink; }

        // Returns the first basic item, in the order rows were loaded, that matches both the panel
        // and the wear type. Returns null when no basic item fits.
        foreach (ShopItem shopItem in _basicWearItemList)
        {
            if (shopItem.UIPanelType == uiPanelType &&
                shopItem.WearItemType == wearItemType)
            {
                return shopItem;
            }
        }
        return null;
    }
    #endregion
}
