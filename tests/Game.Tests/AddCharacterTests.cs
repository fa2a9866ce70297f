/*
 * Checks the character-creation scene that a launch reaches when there is no character yet. A good
 * name saves a slot and moves on to menu_main. A rude or blank name shows a notice and saves
 * nothing. ReachAddCharacter starts the server, builds the title, and runs until AddCharacter has
 * loaded. Assertions reload the save so they check what was stored, not only the data held in
 * memory.
 */
using UnityEngine;
using Xunit;

public class AddCharacterTests : StartTest
{
    /// <summary>A launch with no character yet, from the title to the AddCharacter scene.</summary>
    void ReachAddCharacter()
    {
        StartServer();
        // Cleared before the title is built, so the launch is not treated as the first game.
        GameSaveLoad.instance.Get_Data().firstGame = false;
        // Subscribed before BuildTitle, so each scene the title loads, AddCharacter included, is
        // built.
        EngineHost.SceneLoaded += Scenes.Build;
        BuildTitle();
        Assert.True(RunUntil(() => Application.loadedLevelName == "AddCharacter"));
        // One 30 fps frame lets the new scene update once before its objects are looked up.
        EngineHost.RunFrame(1f / 30f);
    }

    static void TypeAndTapOk(string name)
    {
        GameObject.Find("name_field").GetComponent<UITextField>().Text = name;
        ShopScene.Tap(GameObject.Find("btn_ok"));
    }

    [Fact]
    public void NewPlayerPicksNamesAndGoesToTheMainMenu()
    {
        ReachAddCharacter();
        // Next steps to the following athlete, expected to read "Jun".
        ShopScene.Tap(GameObject.Find("btn_next"));
        Assert.Equal("Athlete: Jun", GameObject.Find("chr_text").GetComponent<SpriteText>().Text);
        // The padded name is saved as "Hana", so surrounding spaces are trimmed.
        TypeAndTapOk(" Hana ");

        Assert.True(RunUntil(() => EngineHost.RequestedScene == "menu_main"));
        GameSaveLoad.instance.Load();
        Assert.Equal(1, GameSaveLoad.instance.Get_Data().slotCreateCount);
        // A new slot starts with 20 stamina.
        Assert.Equal(20, GameSaveLoad.instance.Get_Data().stamina[0]);
        BaseChar saved = Util.Get_MyChrData(0);
        Assert.Equal("Hana", saved._playerName);
        Assert.Equal("male", saved.gender);
        // The first character's gift: a pack of three drinks.
        Assert.Equal(3, ShopItemMgmt.Instance.GetShopItem(401).MemberItemAccumulated);
    }

    [Fact]
    public void EmptyOrBadNameIsRefusedAndNothingSaved()
    {
        ReachAddCharacter();
        // A rude name gets its own notice.
        TypeAndTapOk("You IDIOT");
        Assert.Equal("This name cannot be used.", ShopScene.NoticeText());
        // A name of spaces only counts as empty once trimmed.
        TypeAndTapOk("  ");
        Assert.Equal("Enter a name.", ShopScene.NoticeText());

        // A second later the scene has still not moved on.
        EngineHost.RunFor(1f);
        Assert.Equal("AddCharacter", EngineHost.RequestedScene);
        GameSaveLoad.instance.Load();
        Assert.Equal(0, GameSaveLoad.instance.Get_Data().slotCreateCount);
        Assert.Null(Util.Get_MyChrData(0));
    }
}
