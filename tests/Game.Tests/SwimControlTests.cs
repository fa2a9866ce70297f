/*
 * Builds the swim event's touch controls from bare objects and drives them with pointer events.
 * One test checks how slider strokes become the speed the swimmer is sent, and that the controls
 * go dead when the turn prompt takes over. The other test checks how the turn prompt judges a
 * press by how far its bar has filled. Scene must run before either test's input, because it fills
 * the _left and _right fields that Stroke is given.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using IE = POINTER_INFO.INPUT_EVENT;

// Built with SwimUIControl.cs, which joins the build with SwimUITurn.cs (see Game.Tests.csproj).
public class SwimControlTests : EventSceneTest
{
    UISlider _left, _right;

    SwimUIControl Scene()
    {
        BaseGame.gameIndex = 4;
        Make("UIControlPanel").AddComponent<UIPanel>();
        _left = Control<UISlider>("LSlider", "sw_con_point_01", 3);
        _right = Control<UISlider>("RSlider", "sw_con_point_01", 3);
        // Each slider is 100 wide, so a stroke's length maps straight to the value sent: a 60 drag
        // sends 0.6.
        _left.width = _right.width = 100f;
        TurnPrompt();
        var control = Make("SwimControl").AddComponent<SwimUIControl>();
        // One frame runs before ShowControlUI, so the new components have had a frame before the
        // control UI is shown.
        EngineHost.RunFrame(0.1f);
        control.ShowControlUI((int)ETouchControlState.EnableTrue);
        EngineHost.RunFor(0.3f);
        return control;
    }

    /// <summary>What SwimUITurn looks up: its panel, button, result with the bubble effect, and two bars.</summary>
    static void TurnPrompt()
    {
        Make("UITurnPanel").AddComponent<UIPanel>();
        Make("TurnClickButton").AddComponent<UIButton>();
        var result = Make("TurnClickResult");
        result.AddComponent<UIStateToggleBtn>();
        var bubble = Make("ef_sw_ui_bubble_02", result);
        bubble.AddComponent<Animation>();
        Make("bubble_pt", bubble).AddComponent<ParticleSystem>();
        foreach (string name in new[] { "LProgress", "RProgress" })
        {
            var bar = Control<UIProgressBar>(name, "ef_sw_ui_bubble", 4);
            Make("ef_sw_ui_bubble_01", Make("Pos", bar.gameObject)).AddComponent<ParticleSystem>();
        }
        Make("SwimUITurn").AddComponent<SwimUITurn>();
    }

    /// <summary>
    /// Reads the value the swimmer's character control last received from the given side's slider.
    /// </summary>
    static float Sent(ETouchControlPos side)
    {
        return SwimCharMgmt.GetInstance().PlayerUserAsset.CharControl.GetUISpeedControlResult(side);
    }

    /// <summary>
    /// A stroke is a press followed by a drag, with no release. Releasing is left to the caller, so
    /// a test can check readiness while the finger is still down.
    /// </summary>
    static void Stroke(UISlider slider, int finger, float length)
    {
        slider.OnInput(Touch(IE.PRESS, finger));
        slider.OnInput(Touch(IE.DRAG, finger, length));
    }

    [Fact]
    public void StrokesReachTheSwimmerAndBothHalfWayMakeReady()
    {
        SwimUIControl control = Scene();
        Stroke(_left, 1, 60f);
        // A left stroke of 60 alone is not enough. Readiness needs both sliders to reach half way,
        // which is 50 of the width of 100.
        Assert.False(control.IsControlReadyPushState());
        Stroke(_right, 2, 50f);
        Assert.True(control.IsControlReadyPushState());
        Transform particle = GameObject.Find("LSlider").transform.Find("2");
        // The stroke's particle glides to the knob at 32 a second.
        EngineHost.RunFor(0.5f);
        // After 0.5 s at 32 per second, the particle has moved 16. Two more seconds would carry it
        // to 80, but it stops at the knob, at 60.
        Assert.Equal(16f, particle.localPosition.x, 3);
        EngineHost.RunFor(2f);
        Assert.Equal(60f, particle.localPosition.x, 3);

        // Releasing sends the stroke's fraction (60 / 100 = 0.6), snaps the slider back to 0 and
        // clears readiness.
        _left.OnInput(Touch(IE.RELEASE, 1));
        Assert.Equal(0.6f, Sent(ETouchControlPos.LControl), 4);
        Assert.Equal(0f, _left.Value);
        Assert.False(control.IsControlReadyPushState());

        // A short stroke counts as 0.1.
        Stroke(_left, 3, 2f);
        // RELEASE_OFF, a release away from the control, still sends a value.
        _left.OnInput(Touch(IE.RELEASE_OFF, 3));
        Assert.Equal(0.1f, Sent(ETouchControlPos.LControl), 4);

        // Showing the turn prompt hands control to SwimUITurn. The swim sliders are disabled, the
        // value sent drops to 0, and an 80 stroke no longer moves the slider.
        control.ShowControlUI((int)ETouchControlState.ShowTurnClick);
        Assert.False(control.IsControlEnabled);
        Assert.True(GameObject.Find("SwimUITurn").GetComponent<SwimUITurn>().IsControlEnabled);
        Assert.Equal(0f, Sent(ETouchControlPos.LControl));
        Stroke(_left, 4, 80f);
        Assert.Equal(0f, _left.Value);
    }

    [Fact]
    public void TurnPromptJudgesThePressByTheBarAwesomeGoodElseMiss()
    {
        Players(1);
        BaseGame.humanObj[0]._playerAttrs._playerStats[(int)BASE_STATE.ACC, (int)BASE_VALUE.NUM] = 0;
        // A sound manager and the three judgement font objects are built here, because the judged
        // press plays a clip and shows one of these fonts.
        AssetBundleManager._assetBundle = new AssetBundle();
        AudioSource sound = Make("Sound_mgmt").AddComponent<AudioSource>();
        sound.gameObject.AddComponent<cm_sound>();
        var fonts = Make("game_font");
        foreach (string font in new[] { "font_awesome", "font_good", "font_miss" }) Make(font, fonts);
        SwimUIControl control = Scene();
        SwimUITurn turn = GameObject.Find("SwimUITurn").GetComponent<SwimUITurn>();
        UIProgressBar bar = GameObject.Find("LProgress").GetComponent<UIProgressBar>();
        var swimmer = (SwimCharControl)SwimCharMgmt.GetInstance().PlayerUserAsset.CharControl;

        // Pressed with under 5% of the bar left, under 10%, or not at all.
        foreach (var (pressAt, judged, font) in new[] { (0.96f, EClickTiming.Awesome, "font_awesome"), (0.92f, EClickTiming.Good, "font_good"), (2f, EClickTiming.Miss, "font_miss") })
        {
            control.ShowControlUI((int)ETouchControlState.ShowTurnClick);
            // Up to 90 frames of 0.02 s (1.8 s) run until the bar reaches pressAt. With pressAt 2
            // the bar never gets there, so no press is made and the round is judged Miss.
            for (int i = 0; i < 90 && bar.Value < pressAt; i++) EngineHost.RunFrame(0.02f);
            if (pressAt < 1f) GameObject.Find("TurnClickButton").GetComponent<UIButton>().OnInput(Touch(IE.PRESS, 1));
            EngineHost.RunFrame(0.02f);
            Assert.Equal(judged, swimmer.UiTurnClickResult);
            // The result toggle's state number is the judgement's enum value.
            Assert.Equal((int)judged, GameObject.Find("TurnClickResult").GetComponent<UIStateToggleBtn>().StateNum);
            Assert.True(fonts.transform.Find(font).gameObject.active);
            // 1.5 s after the judgement, the prompt has disabled itself, so the next round can
            // show it again.
            EngineHost.RunFor(1.5f, 0.02f);
            Assert.False(turn.IsControlEnabled);
        }
        // The turn sound plays once per round, giving three plays for three rounds.
        Assert.Equal(3, sound.played.Count(clip => clip == "sfx_swim_turn"));
    }
}
