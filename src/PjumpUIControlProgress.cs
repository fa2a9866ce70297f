/*
 * Drives a progress bar with a position marker and two target and succeed-range indicators for a
 * hold phase followed by a release phase. Start looks up the widgets, starts endless pulse tweens
 * on both succeed-range indicators and then hides them. ShowVisible slides the panel in or out,
 * and on show it resets to the hold phase with the marker hidden. BeginJumpPushProgress shows the
 * marker in the hold phase at an empty bar, and BeginJumpReleaseProgress switches to the release
 * phase at a full bar. UpdateProgressBar sets the fill and moves the marker with it, so the bar
 * should be driven through it.
 */
using UnityEngine;

public class PjumpUIControlProgress : MonoBehaviour {
    //---------------------------------------------------------------------------
    // Values
    //---------------------------------------------------------------------------
    protected bool _isVisible;
    protected UIPanel _progressPanel;
    protected UIProgressBar _progressBar;
    protected UIStateToggleBtn _progressPos;
    protected UIStateToggleBtn _holdTargetTBtn;
    protected UIStateToggleBtn _holdSucceedRangeTBtn;
    protected UIStateToggleBtn _releaseTargetTBtn;
    protected UIStateToggleBtn _releaseSucceedRangeTBtn;

    void Start() {
        _progressPanel = CommonMisc.GetComponent<UIPanel>("ControlUIProgressPanel");
        _progressBar = CommonMisc.GetComponent<UIProgressBar>("ControlProgress");
        // Looked up under the bar's own object, so the marker's localPosition is measured from the
        // bar.
        _progressPos = CommonMisc.GetComponent<UIStateToggleBtn>(_progressBar.gameObject, "ProgressPos");
        _holdTargetTBtn = CommonMisc.GetComponent<UIStateToggleBtn>("HoldControlTarget");
        _holdSucceedRangeTBtn = CommonMisc.GetComponent<UIStateToggleBtn>("HoldSucceedRange");
        _releaseTargetTBtn = CommonMisc.GetComponent<UIStateToggleBtn>("ReleaseControlTarget");
        _releaseSucceedRangeTBtn = CommonMisc.GetComponent<UIStateToggleBtn>("ReleaseSucceedRange");

        // Ping-pong loops make each indicator grow to 1.4 times its size over 0.4 s and shrink
        // back, repeating for as long as the tween lives.
        iTween.ScaleTo(_holdSucceedRangeTBtn.gameObject, iTween.Hash(
            "scale", new Vector3(1.4f, 1.4f, 1.0f),
            "time", 0.4f,
            "looptype", iTween.LoopType.pingPong,
            "easetype", iTween.EaseType.linear
        ));
        // Fades alpha toward 0.2 and back over the same 0.4 s ping-pong period, so the fade pulses
        // in step with the scale tween.
        iTween.FadeTo(_holdSucceedRangeTBtn.gameObject, iTween.Hash(
            "alpha", 0.2f,
            "looptype", iTween.LoopType.pingPong,
            "time", 0.4f
        ));

        iTween.ScaleTo(_releaseSucceedRangeTBtn.gameObject, iTween.Hash(
            "scale", new Vector3(1.4f, 1.4f, 1.0f),
            "time", 0.4f,
            "looptype", iTween.LoopType.pingPong,
            "easetype", iTween.EaseType.linear
        ));
        iTween.FadeTo(_releaseSucceedRangeTBtn.gameObject, iTween.Hash(
            "alpha", 0.2f,
            "looptype", iTween.LoopType.pingPong,
            "time", 0.4f
        ));
        
        // Both ranges start hidden; each phase method decides which one is shown.
        _holdSucceedRangeTBtn.gameObject.SetActiveRecursively(false);
        _releaseSucceedRangeTBtn.gameObject.SetActiveRecursively(false);
    }

    //---------------------------------------------------------------------------
    /// <summary>
    /// 表示非表示を切り替える.
    /// </summary>
    /// <param name='isVisible'>表示フラグ.</param>
    //---------------------------------------------------------------------------
    public void ShowVisible(bool isVisible) {
        // A repeated call with the same flag is a no-op, so it neither resets the phase nor
        // retriggers the transition.
        if (_isVisible == isVisible) return;

        _isVisible = isVisible;
        if (isVisible) {
            // The marker stays hidden on show; only BeginJumpPushProgress reveals it.
            _progressPos.gameObject.SetActiveRecursively(false);
            _holdTargetTBtn.SetToggleState((int)EUIProgressTargetToggle.On);
            _holdSucceedRangeTBtn.gameObject.SetActiveRecursively(true);
            _releaseTargetTBtn.SetToggleState((int)EUIProgressTargetToggle.Off);
            _releaseSucceedRangeTBtn.gameObject.SetActiveRecursively(false);

            UpdateProgressBar(0.0f);

            CommonMisc.TransitionStart(_progressPanel, UIPanelManager.SHOW_MODE.BringInForward);
        } else {
            CommonMisc.TransitionStart(_progressPanel, UIPanelManager.SHOW_MODE.DismissBack);
        }
    }

    //---------------------------------------------------------------------------
    /// <summary>
    /// 被せるプログレスを作り直して待機状態にする.
    /// </summary>
    //---------------------------------------------------------------------------
    public void BeginJumpPushProgress() {
        _progressPos.gameObject.SetActiveRecursively(true);
        _holdTargetTBtn.SetToggleState((int)EUIProgressTargetToggle.On);
        _holdSucceedRangeTBtn.gameObject.SetActiveRecursively(true);
        _releaseTargetTBtn.SetToggleState((int)EUIProgressTargetToggle.Off);
        _releaseSucceedRangeTBtn.gameObject.SetActiveRecursively(false);

        // The hold phase starts from an empty bar.
        UpdateProgressBar(0.0f);
    }

    //---------------------------------------------------------------------------
    /// <summary>
    /// プログレス待機状態からリリース待機状態へシフトさせる.
    /// </summary>
    //---------------------------------------------------------------------------
    public void BeginJumpReleaseProgress() {
        _holdTargetTBtn.SetToggleState((int)EUIProgressTargetToggle.Off);
        _holdSucceedRangeTBtn.gameObject.SetActiveRecursively(false);
        _releaseTargetTBtn.SetToggleState((int)EUIProgressTargetToggle.On);
        _releaseSucceedRangeTBtn.gameObject.SetActiveRecursively(true);

        // The release phase starts from a full bar.
        UpdateProgressBar(1.0f);
    }

    //---------------------------------------------------------------------------
    /// <summary>
    /// プログレスのバーの長さを更新する.
    /// </summary>
    /// <param name='value'>数値.</param>
    //---------------------------------------------------------------------------
    public void UpdateProgressBar(float value) {
        _progressBar.Value = value;

        Vector3 markerPos = _progressPos.transform.localPosition;
        // Reads Value back from the bar rather than using the argument, and changes only x; for
        // example, width 200 and value 0.25 put the marker at x 50.
        markerPos.x = _progressBar.width * _progressBar.Value;
        _progressPos.transform.localPosition = markerPos;
    }
}
