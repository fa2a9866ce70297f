/*
 * Tests the shop manager against the shipped item tables. It covers catalogue install, buying with
 * stars and through the store, characters added by purchase, wearing items across character slots,
 * reloading the saved member-item file, non-consumables and record text. Most tests first call
 * Install, which makes the store and sound objects and fills the catalogue. AddCharacter fills a
 * slot the way character creation does. FreshShop clears the manager singleton, so the next one
 * reads back what the previous one saved. Purchase notices are read from the P_ID_PP_100 popup's
 * text.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static ShopScene;

public class ShopTests : EngineTest
{
    /// <summary>
    /// The list's order is kept, so the assertions also check the order items are listed in.
    /// </summary>
    static int[] Keys(System.Collections.Generic.List<ShopItem> list) { return list.Select(i => i.ShopItemDB.Item_key_id).ToArray(); }
    /// <summary>
    /// Returns null for a key the catalogue lacks, such as 999.
    /// </summary>
    static ShopItem Item(int key) { return ShopItemMgmt.Instance.GetShopItem(key); }

    [Fact]
    public void CatalogueInstallsFromTheShippedTables()
    {
        Install();
        Assert.True(ShopItemMgmt.Instance.IsInstall);
        // Each tab, item-list button and item group maps to its own list. The item tab itself has
        // no list and gives null.
        Assert.Equal(new[] { 100 }, Keys(ShopItemMgmt.Instance.GetPanelShopItemList(UICommonShopLocker.EPanelTabBtn.Panel_0)));
        Assert.Equal(new[] { 300, 301 }, Keys(ShopItemMgmt.Instance.GetPanelShopItemList(UICommonShopLocker.EPanelTabBtn.Panel_3)));
        Assert.Equal(new[] { 402, 1202 }, Keys(ShopItemMgmt.Instance.GetPanelShopItemList(UICommonShopLocker.EItemListChangeBtn.ItemListBtn00)));
        Assert.Equal(new[] { 1201, 1202, 1203 }, Keys(ShopItemMgmt.Instance.GetPanelShopItemList(EItemPanelType.Begin_Game_group)));
        Assert.Equal(new[] { 1001, 1002, 1003 }, Keys(ShopItemMgmt.Instance.GetPanelShopItemList(UICommonShopLocker.EItemListChangeBtn.ItemListBtn06)));
        Assert.Equal(ENWItemWearType.MAKE_UP, Item(1242).WearItemType);
        Assert.Equal(EItemPanelType.Makeup, Item(1242).UIPanelType);
        Assert.Equal(ECurrencyType.USD, Item(100).CurrencyType);
        Assert.Null(ShopItemMgmt.Instance.GetPanelShopItemList(UICommonShopLocker.EPanelTabBtn.Panel_2));
        Assert.Null(Item(999));
        // Installing again returns true and leaves Begin_Game_group at three items, with nothing
        // added twice.
        Assert.True(ShopItemMgmt.Instance.Install()); // a second install keeps the catalogue as it is
        Assert.Equal(3, ShopItemMgmt.Instance.GetPanelShopItemList(EItemPanelType.Begin_Game_group).Count);
    }

    [Fact]
    public void StarPurchaseGrantsTheItemAndTooFewStarsBuyNothing()
    {
        Install();
        new GameObject("menu_cmd");
        GameSaveLoad.instance.Get_Data().star = 40;

        // Item 1202 costs 30 stars, so 40 stars become 10.
        Assert.True(ShopItemMgmt.Instance.PaymentVaProduct(1202));
        Assert.Equal(10, GameSaveLoad.instance.Get_Data().star);
        Assert.Equal(1, Item(1202).MemberItemAccumulated);
        Assert.Equal("Purchase complete.", NoticeText());
        Tap(Child(GameObject.Find("P_ID_PP_100"), "ok"));
        EngineHost.RunFor(0.5f);
        Assert.False(GameObject.Find("P_ID_PP_100").GetComponent<UIPanel>().IsShowing);

        // With 10 stars left the same purchase returns false and changes neither the star count
        // nor the item count.
        Assert.False(ShopItemMgmt.Instance.PaymentVaProduct(1202));
        Assert.Equal(10, GameSaveLoad.instance.Get_Data().star);
        Assert.Equal(1, Item(1202).MemberItemAccumulated);
        Assert.Equal("Not enough stars.", NoticeText());
    }

    [Fact]
    public void BoughtCharacterFillsTheFirstSlotWithItsGiftThenTheMenuReloads()
    {
        Install();
        new GameObject("menu_cmd");
        GameSaveLoad.instance.Get_Data().star = 100;

        // The first bought character takes slot 0 with main stat 1. It comes with three of gift
        // pack 401, which becomes the STR consume item, and its basic track top is saved as mesh
        // 9.
        Assert.True(ShopItemMgmt.Instance.PaymentVaProduct(300));
        Assert.Equal(0, ShopItemMgmt.Instance.NewCharacterSlotIndex);
        Assert.Equal("Mina", BaseGame.humanObj[0]._playerAttrs._playerName);
        Assert.Equal(1, BaseGame.humanObj[0]._playerAttrs._mainstet);
        Assert.Equal(3, Item(401).MemberItemAccumulated); // the first character's gift pack
        Assert.Same(Item(401), ShopItemMgmt.Instance.MemberConsumeItems[(int)BASE_STATE.STR]);
        Assert.Equal(9, Util.Get_MyChrData(0)._bustIndex[1]); // the basic track top's mesh, saved

        // OK on the notice returns to menu_main by way of the Loading_Scenes scene.
        Tap(Child(GameObject.Find("P_ID_PP_100"), "ok"));
        Assert.Equal("menu_main", BaseGame.loadState);
        Assert.Equal("Loading_Scenes", EngineHost.RequestedScene);

        // Back in the menu: a second character takes slot 1 (no gift); with the two free slots
        // full, a third is refused.
        new GameObject("menu_cmd");
        Assert.True(ShopItemMgmt.Instance.PaymentVaProduct(300));
        Assert.Equal(1, ShopItemMgmt.Instance.NewCharacterSlotIndex);
        Assert.False(ShopItemMgmt.Instance.PurchaseSuccessfulPopup(Item(300)));
        // The gift count stays at 3 through both later purchases.
        Assert.Equal(3, Item(401).MemberItemAccumulated);
    }

    [Fact]
    public void UnpaidStorePurchaseGrantsNothingAndAPaidOneGrantsTheStars()
    {
        Install();
        // The store purchase returns true even when unpaid. Only the notice and the unchanged zero
        // stars show that nothing was granted.
        Assert.True(ShopItemMgmt.Instance.PaymentVaProduct(100));
        Assert.Equal(0, GameSaveLoad.instance.Get_Data().star);
        Assert.Equal("The purchase was not completed.", NoticeText());

        // After InAppStore.Pay for star_100, the same purchase grants 100 stars.
        InAppStore.Pay("star_100");
        Assert.True(ShopItemMgmt.Instance.PaymentVaProduct(100));
        Assert.Equal(100, GameSaveLoad.instance.Get_Data().star);
        Assert.Equal("Purchase complete.", NoticeText());
    }

    [Fact]
    public void WearItemOwnedOnceMovesToTheCharacterThatTakesIt()
    {
        Install();
        AddCharacter(0, 1001);
        AddCharacter(1, 1002);
        // Only one copy of 1202 is owned, so only one slot can wear it at a time.
        Assert.True(ShopItemMgmt.Instance.PushMemberItem(1202));

        // Wearing it gives slot 0 strength 3 and top mesh 10 instead of the basic 9.
        Assert.True(ShopItemMgmt.Instance.SetSlotWearMemberItem(0, Item(1202)));
        Assert.Equal(3, ShopItemMgmt.Instance.GetEquipWearItem_Stat(0).Str);
        Assert.Equal(10, BaseGame.humanObj[0]._playerAttrs._bustIndex[1]);

        ShopItem removed;
        // Moving it to slot 1 returns the basic top 1201 that slot 0 falls back to. Stats and
        // saved meshes change on both slots, and 1202 is counted as worn once across all slots.
        Assert.True(ShopItemMgmt.Instance.SetSlotWearMemberItem(1, Item(1202), out removed));
        Assert.Same(Item(1201), removed);
        Assert.True(ShopItemMgmt.Instance.GetSlotWearMemberItem(0).IsWearMemberItem(Item(1201)));
        Assert.False(ShopItemMgmt.Instance.GetSlotWearMemberItem(0).IsWearMemberItem(Item(1202)));
        Assert.Equal(0, ShopItemMgmt.Instance.GetEquipWearItem_Stat(0).Str);
        Assert.Equal(3, ShopItemMgmt.Instance.GetEquipWearItem_Stat(1).Str);
        Assert.Equal(9, Util.Get_MyChrData(0)._bustIndex[1]);
        Assert.Equal(10, Util.Get_MyChrData(1)._bustIndex[1]);
        Assert.Equal(1, ShopItemMgmt.Instance.GetAllSlotWearItemCount(Item(1202)));
    }

    [Fact]
    public void HairTakenByAnotherCharacterGivesBackTheLoserOwnHair()
    {
        Install();
        AddCharacter(0, 1001);
        AddCharacter(1, 1002);
        // Hair 1003 gives hair index 2. When slot 1 takes it, slot 0 goes back to its own hair
        // 1001 with index 0, and the saved data of both slots changes to match.
        ShopItemMgmt.Instance.PushMemberItem(1003);
        ShopItemMgmt.Instance.SetSlotWearMemberItem(0, Item(1003));
        Assert.Equal(2, BaseGame.humanObj[0]._playerAttrs._hairIndex);

        ShopItemMgmt.Instance.SetSlotWearMemberItem(1, Item(1003));
        Assert.True(ShopItemMgmt.Instance.GetSlotWearMemberItem(0).IsWearMemberItem(Item(1001)));
        Assert.Equal(0, Util.Get_MyChrData(0)._hairIndex);
        Assert.Equal(2, Util.Get_MyChrData(1)._hairIndex);
    }

    [Fact]
    public void WearingIsRefusedForAnEmptySlotAnUnownedItemOrTheOtherGender()
    {
        Install();
        AddCharacter(0, 1001);
        // Each request is refused: slot 1 has no character, 1202 is not yet owned, and 401 is a
        // consume item.
        Assert.False(ShopItemMgmt.Instance.SetSlotWearMemberItem(1, Item(1201)));
        Assert.False(ShopItemMgmt.Instance.SetSlotWearMemberItem(0, Item(1202)));
        Assert.False(ShopItemMgmt.Instance.SetSlotWearMemberItem(0, Item(401)));

        // Once the character is male, Item_GenderMissPopup returns true for 1204 and shows the
        // gender notice. For 1202 it returns false.
        BaseGame.humanObj[0]._playerAttrs._gender = BaseChar.EN_GENDER.DEF_MALE;
        Assert.True(Util.Item_GenderMissPopup(0, Item(1204)));
        Assert.Equal("This item is for the other gender.", NoticeText());
        Assert.False(Util.Item_GenderMissPopup(0, Item(1202)));
    }

    [Fact]
    public void OwnedItemsAndOutfitsComeBackInAFreshManager()
    {
        Install();
        AddCharacter(0, 1001);
        AddCharacter(1, 1002);
        ShopItemMgmt.Instance.PushMemberItem(1202);
        ShopItemMgmt.Instance.PushMemberItem(402);
        ShopItemMgmt.Instance.SetSlotWearMemberItem(1, Item(1202));

        // The fresh manager reads back the counts, including two basic tops 1201, one per
        // character. It also restores the STR consume item, slot 1's outfit and hair link, and
        // slot 1's strength.
        FreshShop();
        Assert.Equal(1, Item(1202).MemberItemAccumulated);
        Assert.Equal(2, Item(1201).MemberItemAccumulated);
        Assert.Same(Item(402), ShopItemMgmt.Instance.MemberConsumeItems[(int)BASE_STATE.STR]);
        Assert.True(ShopItemMgmt.Instance.GetSlotWearMemberItem(1).IsWearMemberItem(Item(1202)));
        Assert.Same(Item(1002), ShopItemMgmt.Instance.GetSlotWearMemberItem(1).HAIR_ShopItemLink);
        Assert.Equal(3, ShopItemMgmt.Instance.GetEquipWearItem_Stat(1).Str);

        // A file of another version is not read: nothing is owned.
        string path = Util.writeablePath + "/SaveMemberItem.dat";
        byte[] bytes = File.ReadAllBytes(path);
        bytes[0] = 9;
        File.WriteAllBytes(path, bytes);
        FreshShop();
        Assert.Equal(0, Item(1202).MemberItemAccumulated);
        Assert.False(ShopItemMgmt.Instance.GetSlotWearMemberItem(1).IsWearMemberItem(Item(1202)));
    }

    [Fact]
    public void NonConsumablesAreBoughtOnceAndOpenWhatTheyName()
    {
        Install();
        // Item 612 is not owned until applied. Applying it opens character slot 2, and a second
        // apply returns false.
        Assert.False(ShopItemMgmt.Instance.IsPurchaseNonConsumableItem(612));
        Assert.True(Util.Item_PaymentApply(612));
        Assert.True(Util.Check_ChrSlotBuy(2));
        Assert.True(ShopItemMgmt.Instance.IsPurchaseNonConsumableItem(612));
        Assert.False(Util.Item_PaymentApply(612));

        // Item 601 opens the regional games but not the olympic ones.
        Assert.True(Util.Item_PaymentApply(601));
        Assert.True(Util.Check_GameOpen(GAMESLOT_TYPE.REGIONAL));
        Assert.False(Util.Check_GameOpen(GAMESLOT_TYPE.OLYMPIC));

        int key;
        // A non-consumable's product id gives back its item key. A consumable's id gives false.
        Assert.True(ShopItemMgmt.Instance.IsProductIdNonConsumableItem("makeup", out key));
        Assert.Equal(1242, key);
        Assert.False(ShopItemMgmt.Instance.IsProductIdNonConsumableItem("star_100", out key));
    }

    [Fact]
    public void RecordsShowInEachEventsUnit()
    {
        // Records are in hundredths. Event 0 turns 987 into 9.87. Event 4 with the third argument
        // true turns 6234 into 1:02.34. Event 7 shows the plain number. -1 shows as "-", or as
        // 0.00 when the third argument is true.
        Assert.Equal("9.87", Util.Convert_RecordText(0, 987, false));
        Assert.Equal("1:02.34", Util.Convert_RecordText(4, 6234, true));
        Assert.Equal("17.05", Util.Convert_RecordText(2, 1705, false));
        Assert.Equal("48", Util.Convert_RecordText(7, 48, false));
        Assert.Equal("-", Util.Convert_RecordText(3, -1, false));
        Assert.Equal("0.00", Util.Convert_RecordText(3, -1, true));
    }
}
