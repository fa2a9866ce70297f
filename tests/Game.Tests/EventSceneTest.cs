using UnityEngine;

/// <summary>
/// Scene pieces the event scenes look up: the players' bodies, the UI camera, particle holders.
/// </summary>
public abstract class EventSceneTest : StartTest
{
    /// <summary>BaseGame.humanObj with one body per line, each with an Animation holding the clips (1 s long unless given).</summary>
    protected static void Players(int count, params string[] clips)
    {
        BaseGame.humanObj = new playerObject[count];
        for (int i = 0; i < count; i++)
            BaseGame.humanObj[i] = new playerObject();
        Bodies(clips);
    }

    /// <summary>The lines' bodies, as the event's character art makes them: each with an Animation holding the clips.</summary>
    protected static void Bodies(params string[] clips)
    {
        for (int i = 0; i < BaseGame.humanObj.Length; i++)
        {
            BaseGame.humanObj[i]._body = Make("player" + i);
            var ani = BaseGame.humanObj[i]._body.AddComponent<Animation>();
            foreach (string clip in clips) ani.AddClip(new AnimationClip { name = clip }, clip);
        }
    }

    /// <summary>The UI root whose ray camera is the GUI camera.</summary>
    protected static Camera GuiCamera()
    {
        var cam = Make("GUICamera").AddComponent<Camera>();
        Make("UIManager").AddComponent<UIManager>().rayCamera = cam;
        return cam;
    }

    /// <summary>A control object with children "1".."count", each holding a particle object of that name.</summary>
    protected static T Control<T>(string name, string particle, int count) where T : Component
    {
        var go = Make(name);
        for (int i = 1; i <= count; i++)
            Make(particle, Make(i.ToString(), go)).AddComponent<ParticleSystem>();
        return go.AddComponent<T>();
    }

    /// <summary>The double-trap scene on BaseGame.humanObj: its prompts, its HUD with the aim mark (a button) and DtrapMain.</summary>
    public static DtrapMain DoubleTrap()
    {
        var fonts = Make("game_font");
        foreach (string font in new[] { "font_ready", "font_go", "font_set1", "font_set2", "font_set3" }) Make(font, fonts);
        var hud = Make("UI_Dtrap_Main_Prefab");
        hud.AddComponent<UIPanel>();
        Make("target", hud).AddComponent<UIButton>();
        return Make("DtrapStarter").AddComponent<DtrapMain>();
    }

    /// <summary>The archery HUD: the arrows left in the set, the wind and the score.</summary>
    public static GameObject ArcHud()
    {
        var hud = Make("UI_Arc_Main_Prefab");
        hud.AddComponent<UIPanel>();
        foreach (string label in new[] { "arrow_cnt", "wind", "score" }) Make(label, hud).AddComponent<SpriteText>();
        return hud;
    }

    public static void TapAim()
    {
        GameObject.Find("UI_Dtrap_Main_Prefab").transform.Find("target").GetComponent<UIButton>().OnInput(new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP });
    }

    protected static POINTER_INFO Touch(POINTER_INFO.INPUT_EVENT evt, int id, float x = 0f)
    {
        return new POINTER_INFO { evt = evt, id = id, origPos = new Vector3(x, 40f, 0f), devicePos = new Vector3(x, 40f, 0f), inputDelta = new Vector3(x, 0f, 0f) };
    }
}
