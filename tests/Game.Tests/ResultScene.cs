using System.Linq;
using UnityEngine;

/// <summary>
/// A match started from the main menu (by the event's button, in the given mode), at its end as
/// the result flow finds it: the lines with their records, the sound, the UI and action cameras,
/// the result panel with its rows and buttons, and the panels it sends to. The player plays on
/// line Me in slot 0 ("Mina", 5 stamina).
/// </summary>
public abstract class ResultTest : StartTest
{
    protected const int Me = 1;
    protected static readonly string[] Names = { "Ana", "Mina", "Yuki", "Alexandrina" };
    const string Panel = "UI_PlayerList_Result_Prefab";

    protected static void Race(string eventButton, int mode, params int[] records)
    {
        StartMatch(eventButton, mode);
        Application.LoadLevel(BaseGame.loadState);
        BaseGame.myLineNumber = Me;
        BaseGame.playerMaxCout = records.Length;
        GameSaveLoad.instance.Get_Data().slotname[0] = "Mina";
        GameSaveLoad.instance.Get_Data().stamina[0] = 5;
        BaseGame.humanObj = new playerObject[records.Length];
        BaseGame.baseValues = new BaseValues[records.Length];
        for (int i = 0; i < records.Length; i++)
        {
            BaseGame.humanObj[i] = new playerObject { _body = Make("swimmer" + i) };
            BaseChar chr = BaseGame.humanObj[i]._playerAttrs;
            chr._playerName = Names[i];
            chr._nationality = (byte)i;
            chr.readChrdata = chr.char_write();
            BaseGame.baseValues[i] = new BaseValues { record = records[i] };
        }
        ResultScene(records.Length);
    }

    /// <summary>The event scene's sound, cameras, result panel (with a row for each line), top bar and ability view.</summary>
    protected static void ResultScene(int rows)
    {
        AssetBundleManager._assetBundle = new AssetBundle();
        BuildSound();
        Make("UIManager").AddComponent<UIManager>().rayCamera = Make("GUICamera").AddComponent<Camera>();
        var shot = Make("shot").AddComponent<PathAdapter>();
        shot._moveNodes = shot._lookNodes = shot.gameObject.AddComponent<iTweenPath>();
        shot._moveNodes.nodes.AddRange(new[] { Vector3.zero, Vector3.one });
        shot._lookTarget = Make("look");
        Make("ActionCamera").AddComponent<ActionCamera>()._path = Enumerable.Repeat(shot, 18).ToArray();
        Make("UI_Player_end_Prefab");
        Make("UI_Toppoint_Prefab").AddComponent<UIPanel>().gameObject.AddComponent<cm_toppoint>();
        Make("11_stamina_poup").AddComponent<UIPanel>();
        Make("UI_Rankers_Prefab");
        GameObject ability = Make("UI_Player_ability_Prefab");
        ability.AddComponent<UIPanel>();
        foreach (string text in new[] { "name_text", "lv_text", "str_text", "bal_text", "agi_text", "acc_text", "flx_text", "mnd_text" })
            Make(text, ability).AddComponent<SpriteText>();
        foreach (string button in new[] { "11_btn_menu", "11_btn_replay" })
            Make(button, ability).AddComponent<UIButton>();
        Make("UI_Result_Fade_Prefab").AddComponent<UIPanel>();

        GameObject panel = Make(Panel);
        panel.AddComponent<UIPanel>();
        Make("00_title01", panel);
        Make("00_title02", panel);
        Make("00_star_text", panel).AddComponent<SpriteText>();
        foreach (string button in new[] { "11_btn_menu", "11_btn_replay", "11_btn_next" })
            Make(button, panel).AddComponent<UIButton>();
        for (int i = 1; i <= rows; i++)
        {
            GameObject bar = Make("0" + i + "_bar", panel);
            bar.AddComponent<UIStateToggleBtn>();
            Make("03_flags", bar).AddComponent<UIStateToggleBtn>();
            foreach (string text in new[] { "02_nation", "04_PlayerName", "06_record" })
                Make(text, bar).AddComponent<SpriteText>();
            Make("05_medal", bar).AddComponent<UIButton>();
            foreach (string reward in new[] { "07_OrReward", "07_TrReward" })
                Make(reward, bar).AddComponent<UIStateToggleBtn>().states = new[] { "wr", "or", "pb1", "medal" };
        }
        panel.AddComponent<cm_playerlist_result>();
        ability.AddComponent<cm_player_ability>();
        EngineHost.RunFrame(0.01f);
    }

    /// <summary>The race's end as its stage runs it: the personal record, then the results.</summary>
    protected static void RaceEnds()
    {
        SceneStageManager.GetInstance().PushOneStageCommand(ESceneCommand.ShowUIPersonRecord, 0, 0f, 0f);
        SceneStageManager.GetInstance().PushOneStageCommand(ESceneCommand.ShowUIResult, 0, 0f, 1f);
    }

    protected static bool ResultsShown()
    {
        return RunUntil(() => Showing(Panel));
    }

    protected static void TapResult(string button)
    {
        Tap(Panel, button);
    }

    protected static GameObject Row(int place, string child = null)
    {
        return GameObject.Find(Panel).transform.Find("0" + place + "_bar" + (child == null ? "" : "/" + child)).gameObject;
    }

    protected static bool Shown(string button)
    {
        return !GameObject.Find(Panel).transform.Find(button).GetComponent<UIButton>().IsHidden();
    }
}
