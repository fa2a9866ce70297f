/*
 * Drives the pole-jump touch control and its progress gauge through real button input and frame
 * steps, then checks what reaches the player's character control. Scene builds the panel, the two
 * buttons and the control, and runs one frame so the control can find them by name. Input goes
 * straight to the buttons' OnInput; results are read from the character control through Sent. The
 * gauge test builds its own named objects and checks the marker's position, the target toggle
 * states and which success ranges are active as each phase begins.
 */
using UnityEngine;
using Xunit;
using IE = POINTER_INFO.INPUT_EVENT;

public class PoleJumpControlTests : EventSceneTest
{
    /// <summary>
    /// Kept so the tests can feed input to each button directly instead of through the camera.
    /// </summary>
    UIButton _left, _right;

    PjumpUIControl Scene()
    {
        // The game index is set before the control exists, so it is already in place when the
        // control sets itself up.
        BaseGame.gameIndex = 3;
        Make("UIControlPanel").AddComponent<UIPanel>();
        _left = Control<UIButton>("LButton", "particle_button", 3);
        _right = Control<UIButton>("RButton", "particle_button", 3);
        var control = Make("PjumpControl").AddComponent<PjumpUIControl>();
        // The objects must all exist before this frame, since the control looks them up then.
        EngineHost.RunFrame(0.1f);
        return control;
    }

    static float Sent(ETouchControlPos side)
    {
        // Reads the value the control last sent to the player's character for one side.
        return CharManager.GetInstance().PlayerUserAsset.CharControl.GetUISpeedControlResult(side);
    }

    [Fact]
    public void ButtonsHeldAndReleasedReachTheJumper()
    {
        Camera gui = GuiCamera();
        gui.transform.position = new Vector3(0f, 0f, -10f);
        PjumpUIControl control = Scene();
        control.ShowControlUI((int)ETouchControlState.EnableTrue);
        // 0.3 s lets the control panel finish showing before it is asserted.
        EngineHost.RunFor(0.3f);
        Assert.True(GameObject.Find("UIControlPanel").GetComponent<UIPanel>().IsShowing);

        _left.OnInput(Touch(IE.PRESS, 1, 120f));
        // One held button is not enough; the push state needs both sides down.
        Assert.False(control.IsControlPushState());
        _right.OnInput(Touch(IE.PRESS, 2));
        Assert.True(control.IsControlPushState());
        ParticleSystem spark = GameObject.Find("LButton").transform.Find("2/particle_button").GetComponent<ParticleSystem>();
        Assert.True(spark.isPlaying);
        // The spark is placed at the screen point of the press (x 120) with y 40 and depth 12
        // through the GUI camera.
        Assert.Equal(gui.ScreenToWorldPoint(new Vector3(120f, 40f, 12f)), spark.transform.position);

        _left.OnInput(Touch(IE.RELEASE, 1));
        // Releasing either side ends the push state, and only the released side (left) sends 1.0.
        Assert.False(control.IsControlPushState());
        Assert.Equal(1.0f, Sent(ETouchControlPos.LControl));
        Assert.Equal(0.0f, Sent(ETouchControlPos.RControl));
    }

    [Fact]
    public void PressesCountOnlyWhileEnabledAndFromTheirOwnFinger()
    {
        GuiCamera();
        PjumpUIControl control = Scene();
        _left.OnInput(Touch(IE.TAP, 1));
        // Before ShowControlUI enables the buttons, a tap sends nothing.
        Assert.Equal(0.0f, Sent(ETouchControlPos.LControl));

        control.ShowControlUI((int)ETouchControlState.EnableTrue);
        _left.OnInput(Touch(IE.PRESS, 1));
        // A release from finger 2 does not end finger 1's press on the same button, so nothing is
        // sent.
        _left.OnInput(Touch(IE.RELEASE_OFF, 2));
        Assert.Equal(0.0f, Sent(ETouchControlPos.LControl));
        _right.OnInput(Touch(IE.TAP, 3));
        // A tap alone, press and release together, is enough to send 1.0 for that side.
        Assert.Equal(1.0f, Sent(ETouchControlPos.RControl));

        // A switch of state drops the held press and what was sent.
        control.ShowControlUI((int)ETouchControlState.EnableTrue);
        Assert.Equal(0.0f, Sent(ETouchControlPos.RControl));
        _left.OnInput(Touch(IE.RELEASE, 1));
        // The left press was dropped by the state switch, so its later release sends nothing.
        Assert.Equal(0.0f, Sent(ETouchControlPos.LControl));
    }

    [Fact]
    public void GaugeMarkerFollowsTheValue()
    {
        Make("ControlUIProgressPanel").AddComponent<UIPanel>();
        var bar = Make("ControlProgress").AddComponent<UIProgressBar>();
        // With a 200-unit bar, a value of 0.25 puts the marker at 0.25 × 200 = 50.
        bar.width = 200f;
        var pos = Make("ProgressPos", bar.gameObject).AddComponent<UIStateToggleBtn>();
        var hold = Make("HoldControlTarget").AddComponent<UIStateToggleBtn>();
        var holdRange = Make("HoldSucceedRange").AddComponent<UIStateToggleBtn>();
        var release = Make("ReleaseControlTarget").AddComponent<UIStateToggleBtn>();
        var releaseRange = Make("ReleaseSucceedRange").AddComponent<UIStateToggleBtn>();
        var gauge = Make("Progress").AddComponent<PjumpUIControlProgress>();
        EngineHost.RunFrame(0.1f);
        // The succeed ranges start hidden once the gauge has set itself up.
        Assert.False(holdRange.gameObject.active);

        gauge.ShowVisible(true);
        // Showing the gauge is not enough; the marker appears only when a phase begins.
        Assert.False(pos.gameObject.active);
        gauge.BeginJumpPushProgress();
        Assert.True(pos.gameObject.active && holdRange.gameObject.active && !releaseRange.gameObject.active);
        Assert.Equal((int)EUIProgressTargetToggle.On, hold.StateNum);
        gauge.UpdateProgressBar(0.25f);
        Assert.Equal(50f, pos.transform.localPosition.x);
        EngineHost.RunFor(0.2f);
        // Over 0.2 s the hold range is scaled up past 1.1 on x.
        Assert.True(holdRange.transform.localScale.x > 1.1f);

        gauge.BeginJumpReleaseProgress();
        // Starting the release phase moves the marker to the bar's end (200), switches the targets
        // and shows only the release range.
        Assert.Equal(200f, pos.transform.localPosition.x);
        Assert.Equal((int)EUIProgressTargetToggle.Off, hold.StateNum);
        Assert.Equal((int)EUIProgressTargetToggle.On, release.StateNum);
        Assert.True(releaseRange.gameObject.active && !holdRange.gameObject.active);
        gauge.UpdateProgressBar(1.5f);
        // A value past 1 still leaves the marker at 200, the bar's end.
        Assert.Equal(200f, pos.transform.localPosition.x);
    }
}
