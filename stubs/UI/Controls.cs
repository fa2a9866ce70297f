// Stand-in for the UI toolkit's sprite controls: AutoSpriteControlBase and the controls built on it
// (UIButton, UIStateToggleBtn, UIRadioBtn, UIPanelTab, UIProgressBar, UISlider, UIScrollKnob,
// UITextField).
// Nothing is drawn: each control keeps what the game sets (text, state, value, hidden, enabled,
// colour, size) and answers a pointer handed to OnInput the way the game's handlers expect.
using UnityEngine;

/// <summary>
/// What the controls share. OnInput is the input entry: a hidden or disabled control (or one on an
/// inactive object) ignores the pointer; otherwise the control makes its own response (a toggle
/// steps its state, a slider follows a drag, ...), then its input delegates run, then, when the
/// event is whenToInvoke, methodToInvoke is called by name on scriptWithMethodToInvoke.
/// </summary>
public abstract class AutoSpriteControlBase : MonoBehaviour, IUIListObject, IEZDragDrop
{
    EZInputDelegate m_inputDelegate;
    bool m_hidden;
    int m_shownState;
    string m_text = "";

    public MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke = "";
    public POINTER_INFO.INPUT_EVENT whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
    public float width;
    public float height;
    public Vector2 bleedCompensation;
    public Color color = Color.white;

    public bool controlIsEnabled { get; set; } = true;
    public virtual string Text { get { return m_text; } set { m_text = value ?? ""; } }
    public object Data { get; set; }
    /// <summary>The state index last drawn (SetState).</summary>
    public int ShownState { get { return m_shownState; } }

    public virtual void Start() { }

    public virtual void Hide(bool tf) { m_hidden = tf; }
    public bool IsHidden() { return m_hidden; }
    public void SetSize(float width, float height) { this.width = width; this.height = height; }
    public void SetBleedCompensation(float x, float y) { bleedCompensation = new Vector2(x, y); }
    public void SetColor(Color c) { color = c; }
    public virtual void SetState(int index) { m_shownState = index; }

    public void SetInputDelegate(EZInputDelegate del) { m_inputDelegate = del; }
    public void AddInputDelegate(EZInputDelegate del) { m_inputDelegate += del; }
    public void RemoveInputDelegate(EZInputDelegate del) { m_inputDelegate -= del; }

    public void OnInput(POINTER_INFO ptr) { OnInput(ref ptr); }
    public virtual void OnInput(ref POINTER_INFO ptr)
    {
        if (!controlIsEnabled || m_hidden || UnityEngine.Object.IsNull(this) || !gameObject.active || UIManager.Blocking) return;
        if (ptr.targetObj == null) ptr.targetObj = this;
        HandleInput(ref ptr);
        if (m_inputDelegate != null) m_inputDelegate(ref ptr);
        if (ptr.evt == whenToInvoke) InvokeMethod(scriptWithMethodToInvoke, methodToInvoke);
    }

    /// <summary>The control's own response to a pointer, before its delegates and its method.</summary>
    protected virtual void HandleInput(ref POINTER_INFO ptr) { }

    /// <summary>Calls a method by name (private ones too, no argument); a missing one is logged as the engine logs it.</summary>
    internal static void InvokeMethod(MonoBehaviour script, string method)
    {
        if (UnityEngine.Object.IsNull(script) || string.IsNullOrEmpty(method)) return;
        if (!EngineHost.Message(script, method))
            Debug.LogError("Trying to Invoke method: " + script.GetType().Name + "." + method + " couldn't be called.");
    }
}

public class UIButton : AutoSpriteControlBase
{
    public enum CONTROL_STATE { NORMAL, OVER, ACTIVE, DISABLED }

    CONTROL_STATE m_controlState = CONTROL_STATE.NORMAL;
    EZTransition[] m_transitions;

    public CONTROL_STATE controlState { get { return m_controlState; } }

    /// <summary>One transition per state, indexed by (int)CONTROL_STATE; entering a state starts its transition.</summary>
    public EZTransition[] Transitions
    {
        get
        {
            if (m_transitions == null)
            {
                string[] names = System.Enum.GetNames(typeof(CONTROL_STATE));
                m_transitions = new EZTransition[names.Length];
                for (int i = 0; i < names.Length; i++) m_transitions[i] = new EZTransition(names[i], gameObject);
            }
            return m_transitions;
        }
    }

    public void SetControlState(CONTROL_STATE s) { SetControlState(s, false); }
    public void SetControlState(CONTROL_STATE s, bool suppressTransitions)
    {
        m_controlState = s;
        SetState((int)s);
        if (suppressTransitions) return;
        EZTransition next = Transitions[(int)s];
        foreach (EZTransition t in Transitions) if (t != next) t.End();
        next.Start();
    }
}

/// <summary>
/// A button with named states that steps to its next state on a tap (wrapping). The host fills
/// <see cref="states"/> with the state names the game asks for; with none filled, any index is
/// kept and a tap wraps over two states.
/// </summary>
public class UIStateToggleBtn : AutoSpriteControlBase
{
    int m_toggleState;

    public string[] states = new string[0];
    public string[] States { get { return states; } }
    public int StateNum { get { return m_toggleState; } }
    public string StateName { get { return m_toggleState < states.Length ? states[m_toggleState] : null; } }

    public void SetToggleState(int s)
    {
        if (s < 0 || states.Length > 0 && s >= states.Length)
        {
            Debug.LogWarning("UIStateToggleBtn " + name + ": no state " + s + " (it has " + states.Length + ").");
            return;
        }
        m_toggleState = s;
        SetState(s);
    }
    public void SetToggleState(string stateName)
    {
        int s = System.Array.IndexOf(states, stateName);
        if (s < 0) { Debug.LogWarning("UIStateToggleBtn " + name + ": no state named '" + stateName + "'."); return; }
        SetToggleState(s);
    }

    protected override void HandleInput(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) SetToggleState((m_toggleState + 1) % Mathf.Max(states.Length, 2));
    }
}

/// <summary>A button that a tap turns on (state 0) and that turns off (state 1) the buttons of its radioGroup under the same parent.</summary>
public class UIRadioBtn : AutoSpriteControlBase
{
    bool m_value;

    public int radioGroup;

    public bool Value
    {
        get { return m_value; }
        set
        {
            m_value = value;
            SetState(value ? 0 : 1);
            if (!value || transform.parent == null) return;
            foreach (Transform sibling in transform.parent)
                foreach (UIRadioBtn other in sibling.gameObject.GetComponents<UIRadioBtn>())
                    if (other != this && other.radioGroup == radioGroup && other.m_value) other.Value = false;
        }
    }

    protected override void HandleInput(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) Value = true;
    }
}

/// <summary>A tab: a tap selects it and, when panelManager and panel are set, brings the panel in through the manager.</summary>
public class UIPanelTab : UIRadioBtn
{
    public UIPanelManager panelManager;
    public UIPanel panel;

    protected override void HandleInput(ref POINTER_INFO ptr)
    {
        base.HandleInput(ref ptr);
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && panelManager != null && panel != null) panelManager.BringIn(panel);
    }
}

/// <summary>A field the player types into: what was typed is its Text, set by the host as a keyboard would.</summary>
public class UITextField : AutoSpriteControlBase { }

/// <summary>A bar filled to Value (0..1) over its width.</summary>
public class UIProgressBar : AutoSpriteControlBase
{
    float m_value;
    public float Value { get { return m_value; } set { m_value = Mathf.Clamp01(value); } }
}

/// <summary>
/// A slider: Value (0..1) along its width, shown by a knob, the child "&lt;name&gt; - Knob" that Start
/// creates. A DRAG moves Value by inputDelta.x over the width (over one unit when no width is set);
/// the knob's local x is Value times that length.
/// </summary>
public class UISlider : AutoSpriteControlBase
{
    float m_value;
    UIScrollKnob m_knob;

    float Length { get { return width > 0f ? width : 1f; } }

    public float Value
    {
        get { return m_value; }
        set
        {
            m_value = Mathf.Clamp01(value);
            if (m_knob == null) return;
            Vector3 p = m_knob.transform.localPosition;
            m_knob.transform.localPosition = new Vector3(m_value * Length, p.y, p.z);
        }
    }

    public override void Start()
    {
        if (m_knob != null) return;
        string knobName = name + " - Knob";
        Transform t = transform.Find(knobName);
        GameObject go = t != null ? t.gameObject : null;
        if (go == null)
        {
            go = new GameObject(knobName);
            go.transform.SetParent(transform, false);
        }
        m_knob = go.GetComponent<UIScrollKnob>() ?? go.AddComponent<UIScrollKnob>();
        m_knob.slider = this;
        m_knob.Hide(IsHidden());
        Value = m_value;
    }

    public UIScrollKnob GetKnob()
    {
        if (m_knob == null) Start();
        return m_knob;
    }

    public override void Hide(bool tf)
    {
        base.Hide(tf);
        if (m_knob != null) m_knob.Hide(tf);
    }

    protected override void HandleInput(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG) Value = m_value + ptr.inputDelta.x / Length;
    }
}

/// <summary>A slider's knob: the pointer it receives is the slider's.</summary>
public class UIScrollKnob : AutoSpriteControlBase
{
    public UISlider slider;

    public override void OnInput(ref POINTER_INFO ptr)
    {
        if (slider != null) slider.OnInput(ref ptr);
        else base.OnInput(ref ptr);
    }
}
