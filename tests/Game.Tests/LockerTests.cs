/*
 * Drives the locker and shop screens through main-process commands, with the shop catalogue
 * installed. The locker opens on slot 0's character and wears a tapped item in that slot, and the
 * strength text then shows the bonus. Deleting the character empties the slot, removes its file
 * and worn items, and returns to the menu through the loading scene. Without Install the locker
 * open fails and is logged. The shop answers a cash item with a notice and buys a member item with
 * stars.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static ShopScene;

public class LockerTests : EngineTest
{
    [Fact]
    public void LockerOpensEquipsATappedItemAndDeletesTheCharacter()
    {
        Install();
        AddCharacter(0, 1001);
        AddCharacter(1, 1002);
        ShopItemMgmt.Instance.PushMemberItem(1202);
        GameObject root = Locker();

        MainCommon.Instance.PushMainProcessCommand(EMainProcessType.LockerUIOpen, 0);
        EngineHost.RunFor(3f); // Open fills a list a frame
        Assert.True(root.GetComponent<UIPanel>().IsShowing);
        Assert.True(Child(root, "PanelInfo_0").GetComponent<UIPanel>().IsShowing);
        Assert.Equal("200", Child(Child(root, "Strength"), "NowText").GetComponent<SpriteText>().Text);
        Assert.Equal("-", Child(Child(root, "RecordKayak"), "ItemRecordText").GetComponent<SpriteText>().Text);
        Assert.Equal("Your coupons", Child(root, "Text_1").GetComponent<SpriteText>().Text);

        Tap(Child(root, "PanelTabItem_2"));
        Tap(Child(root, "ItemListBtn01"));
        GameObject row = Child(Child(root, "ItemList01"), "Item_1202");
        Assert.Equal("Pro Track Top", Child(row, "Name").GetComponent<SpriteText>().Text);
        Tap(row);
        // The tap wears 1202 in slot 0: its Equip toggle goes on, 1201's stays off, and strength
        // reads as the base 200 plus the item's 3.
        Assert.True(ShopItemMgmt.Instance.GetSlotWearMemberItem(0).IsWearMemberItem(ShopItemMgmt.Instance.GetShopItem(1202)));
        Assert.Equal(1, Child(row, "Equip").GetComponent<UIStateToggleBtn>().StateNum);
        Assert.Equal(0, Child(Child(Child(root, "ItemList01"), "Item_1201"), "Equip").GetComponent<UIStateToggleBtn>().StateNum);
        Assert.Equal("200+3", Child(root, "Str").GetComponent<SpriteText>().Text);

        // Delete goes through the popup P_ID_PP_102, and only its ok carries it out.
        Tap(Child(root, "DeleteBtn"));
        GameObject popup = GameObject.Find("P_ID_PP_102");
        Assert.Equal("Delete this character?", Child(popup, "text").GetComponent<SpriteText>().Text);
        Tap(Child(popup, "ok"));
        Assert.True(Util.Check_SlotEmpty(0));
        Assert.False(File.Exists(Util.writeablePath + "/c0"));
        Assert.Equal(0, ShopItemMgmt.Instance.GetAllSlotWearItemCount(ShopItemMgmt.Instance.GetShopItem(1202)));
        // The return to the menu is staged: Loading_Scenes is requested with menu_main as the
        // scene after it.
        Assert.Equal("menu_main", BaseGame.loadState);
        Assert.Equal("Loading_Scenes", EngineHost.RequestedScene);
    }

    [Fact]
    public void LockerOpenFailsWithoutTheCatalogue()
    {
        // No Install here, so the locker has no catalogue to open with.
        Locker();
        MainCommon.Instance.PushMainProcessCommand(EMainProcessType.LockerUIOpen, 0);
        EngineHost.RunFor(0.5f);
        Assert.False(GameObject.Find("MenuLocker").GetComponent<UIPanel>().IsShowing);
        Assert.Contains(EngineHost.Log, l => l.Contains("LockerUIOpen : Failed"));
    }

    [Fact]
    public void ShopScreenListsWhatIsOnSaleAndATapBuys()
    {
        Install();
        AddCharacter(0, 1001);
        new GameObject("menu_cmd");
        // The purchase below spends all 30 stars, leaving 0.
        GameSaveLoad.instance.Get_Data().star = 30;
        GameObject root = Shop();

        MainCommon.Instance.PushMainProcessCommand(EMainProcessType.ShopUIOpen, 0);
        EngineHost.RunFor(1f);
        Assert.True(root.GetComponent<UIPanel>().IsShowing);
        Tap(Child(Child(root, "PanelVCash_0"), "Item_100"));
        // A cash item ends at this notice, and no purchase is made.
        Assert.Equal("The purchase was not completed.", NoticeText());

        Tap(Child(root, "PanelTabItem_2"));
        Tap(Child(Child(root, "ItemSubPanel"), "Item_1202")); // the Hot list
        Assert.Equal(1, ShopItemMgmt.Instance.GetShopItem(1202).MemberItemAccumulated);
        Assert.Equal(0, GameSaveLoad.instance.Get_Data().star);
    }
}
