using System.Reflection;
using UnityEngine;

/// <summary>The shop's and the locker's scene objects and steps, as the engine's part makes them.</summary>
static class ShopScene
{
    public static GameObject Ui<T>(string name, GameObject parent = null) where T : Component
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.AddComponent<T>();
        return go;
    }

    public static void Tap(GameObject go)
    {
        go.GetComponent<AutoSpriteControlBase>().OnInput(new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP });
    }

    public static GameObject Child(GameObject parent, string name) { return ObjectTools.findChild(parent, name); }

    /// <summary>The title's store object and the sound object, then the catalogue from the shipped tables.</summary>
    public static void Install()
    {
        Ui<OlympicsIAPAndroid>("OlympicsIAPAndroid");
        var sound = new GameObject("Sound_mgmt");
        sound.AddComponent<AudioSource>();
        BaseGame.sound = sound.AddComponent<cm_sound>();
        AssetBundleManager._assetBundle = new AssetBundle();
        Assert(ShopItemMgmt.Instance.Install());
    }

    /// <summary>Starts a new manager, as a new run of the game does, and installs it.</summary>
    public static void FreshShop()
    {
        typeof(ShopItemMgmt).GetField("s_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        Assert(ShopItemMgmt.Instance.Install());
    }

    /// <summary>A character made as character creation makes one: its slot named, its look and basic outfit given.</summary>
    public static void AddCharacter(int slot, int hairKeyID)
    {
        var baseChar = new BaseChar();
        GameSaveLoad.instance.Get_Data().slotname[slot] = "c" + slot;
        Assert(ShopItemMgmt.Instance.PushMemberItem_AddCharacter(slot, hairKeyID, 1101, 0, baseChar));
        Util.Save_playerData("c" + slot, baseChar);
        Util.Load_playerData();
    }

    public static string NoticeText()
    {
        return Child(GameObject.Find("P_ID_PP_100"), "text").GetComponent<SpriteText>().Text;
    }

    static void Assert(bool ok) { if (!ok) throw new System.Exception("scene step failed"); }

    /// <summary>The item tab's sub panel with its nine list buttons and lists, and the stat box.</summary>
    static void ItemPanel(GameObject root, GameObject itemPanel)
    {
        GameObject sub = Ui<UIPanel>("ItemSubPanel", itemPanel);
        for (int i = 0; i < 9; i++)
        {
            Ui<UIButton>("ItemListBtn0" + i, sub);
            Ui<UIScrollList>("ItemList0" + i, sub);
        }
        GameObject stats = Ui<UIPanel>("ItemStatInfo", root);
        foreach (string n in new[] { "Str", "Bal", "Agi", "Acc", "Flx", "Mnd", "Stamina" }) Ui<SpriteText>(n, stats);
    }

    /// <summary>The objects under "MenuShop" that UIMenuShop and its base look up.</summary>
    public static GameObject Shop()
    {
        GameObject root = Ui<UIPanel>("MenuShop");
        foreach (string n in new[] { "VCash_0", "Stamina_1", "Item_2", "Character_3" })
        {
            Ui<UIButton>("PanelTab" + n, root);
            GameObject panel = Ui<UIPanel>("Panel" + n, root);
            if (n != "Item_2") Ui<UIScrollList>("ItemList00", panel);
        }
        ItemPanel(root, Child(root, "PanelItem_2"));
        root.AddComponent<UIMenuShop>();
        return root;
    }

    /// <summary>The objects under "MenuLocker" that UIMenuLocker and its base look up.</summary>
    public static GameObject Locker()
    {
        Ui<UIPanel>("MenuLocker_panel");
        Ui<UIPanel>("LockerBg_panel");
        GameObject root = Ui<UIPanel>("MenuLocker");
        foreach (string n in new[] { "PanelTabInfo_0", "PanelTabRecord_1", "PanelTabItem_2", "PanelTabCoupon_3" }) Ui<UIButton>(n, root);
        GameObject info = Ui<UIPanel>("PanelInfo_0", root);
        Ui<UIButton>("MainStatBar", info);
        Ui<UIButton>("DeleteBtn", Ui<UIPanel>("MainBtns", info));
        foreach (string n in new[] { "Level", "Strength", "Balance", "Agility", "Accuracy", "Flexibility", "Mind" })
        {
            GameObject stat = Ui<UIPanel>(n, info);
            foreach (string t in new[] { "NowText", "MaxText", "GaugeText", "CntText" }) Ui<SpriteText>(t, stat);
            Ui<UIProgressBar>("Progress", stat);
            Ui<UIStateToggleBtn>("Efficiency", stat);
            Ui<UIStateToggleBtn>("Decorate", stat);
            Ui<UIButton>("StateBtn", stat);
        }
        GameObject record = Ui<UIPanel>("PanelRecord_1", root);
        foreach (string n in new[] { "MainText1", "MainText2", "MainText3" }) Ui<SpriteText>(n, record);
        foreach (string n in new[] { "RecordRun100", "RecordRun110", "RecordRuntri", "RecordPolejump", "RecordFreestyle", "RecordButterfly", "RecordKayak", "RecordDouble", "RecordArchery" })
        {
            GameObject row = Ui<UIPanel>(n, record);
            Ui<SpriteText>("ItemRecordText", row);
            Ui<UIStateToggleBtn>("ItemRecord", row);
        }
        ItemPanel(root, Ui<UIPanel>("PanelItem_2", root));
        GameObject coupon = Ui<UIPanel>("PanelCoupon_3", root);
        Ui<SpriteText>("Text_1", coupon);
        Ui<SpriteText>("Text_2", coupon);
        root.AddComponent<UIMenuLocker>();
        return root;
    }
}
