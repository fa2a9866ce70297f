// Stand-in for the UI toolkit's panels and transitions: EZTransition (a transition that runs over
// frames to its end and then calls its end delegates), UIPanel (bring in / dismiss by SHOW_MODE)
// and UIPanelManager (one current panel among its child panels). Nothing moves on screen: a
// transition only takes its time; a panel brought in is activated and shown, a dismissed one is
// moved out of view (IsShowing false) and stays active, so it can still be found by name.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A transition of one object (MainSubject). Start runs it for duration seconds of frame time
/// (real frame time, so it runs while Time.timeScale is 0); at its end IsRunning() turns false,
/// then its end delegates are called. End() runs it to its end at once.
/// </summary>
public class EZTransition
{
    public delegate void OnTransitionEndDelegate(EZTransition transition);

    public const float DefaultDuration = 0.3f;

    readonly GameObject m_subject;
    OnTransitionEndDelegate m_onEnd;
    bool m_running;
    internal float m_startTime;
    /// <summary>The owner's own part: run when the transition starts, and at its end before the delegates.</summary>
    internal System.Action m_started, m_ended;

    public string name;
    public float duration = DefaultDuration;

    public EZTransition(string name, GameObject mainSubject) { this.name = name; m_subject = mainSubject; }

    public GameObject MainSubject { get { return m_subject; } }
    public bool IsRunning() { return m_running; }

    public void AddTransitionEndDelegate(OnTransitionEndDelegate del) { m_onEnd += del; }

    public void Start()
    {
        m_running = true;
        m_startTime = Time.realtimeSinceStartup;
        m_started?.Invoke();
        if (duration <= 0f) Finish();
        else TransitionRunner.Add(this);
    }

    public void End() { if (m_running) Finish(); }

    internal void Finish()
    {
        m_running = false;
        TransitionRunner.Remove(this);
        m_ended?.Invoke();
        m_onEnd?.Invoke(this);
    }
    internal void Drop() { m_running = false; }
}

/// <summary>Ends the running transitions when their time is up; lives on a hidden object kept across scenes.</summary>
sealed class TransitionRunner : MonoBehaviour
{
    static TransitionRunner s_instance;
    readonly List<EZTransition> m_running = new List<EZTransition>();

    internal static void Add(EZTransition t)
    {
        if (s_instance == null)
        {
            var go = new GameObject("UI transitions (stand-in)");
            DontDestroyOnLoad(go);
            s_instance = go.AddComponent<TransitionRunner>();
        }
        if (!s_instance.m_running.Contains(t)) s_instance.m_running.Add(t);
    }
    internal static void Remove(EZTransition t) { if (s_instance != null) s_instance.m_running.Remove(t); }

    void Update()
    {
        foreach (EZTransition t in m_running.ToArray())
        {
            if (Object.IsNull(t.MainSubject)) { m_running.Remove(t); t.Drop(); continue; }
            if (Time.realtimeSinceStartup - t.m_startTime + 1e-5f >= t.duration) t.Finish();
        }
    }
}

/// <summary>
/// A panel: BringIn activates it with its children when it is inactive (an active panel's children
/// keep the states the game gave them), shows it and runs its BringInForward transition; Dismiss
/// runs DismissBack and takes it out of view at the end. Starting one ends the other first.
/// </summary>
public class UIPanel : MonoBehaviour
{
    EZTransition[] m_transitions;

    public int index;
    /// <summary>True from the start of a bring-in to the end of a dismissal.</summary>
    public bool IsShowing { get; private set; }

    /// <summary>One transition per mode, indexed by (int)UIPanelManager.SHOW_MODE.</summary>
    public EZTransition[] Transitions
    {
        get
        {
            if (m_transitions == null)
            {
                var bringIn = new EZTransition("BringInForward", gameObject);
                var dismiss = new EZTransition("DismissBack", gameObject);
                bringIn.m_started = () => { if (!gameObject.active) gameObject.SetActiveRecursively(true); IsShowing = true; };
                dismiss.m_ended = () => IsShowing = false;
                m_transitions = new[] { bringIn, dismiss };
            }
            return m_transitions;
        }
    }

    public void StartTransition(UIPanelManager.SHOW_MODE mode)
    {
        EZTransition next = Transitions[(int)mode];
        foreach (EZTransition t in Transitions) if (t != next) t.End();
        next.Start();
    }
    public void BringIn() { StartTransition(UIPanelManager.SHOW_MODE.BringInForward); }
    public void Dismiss() { StartTransition(UIPanelManager.SHOW_MODE.DismissBack); }
}

/// <summary>Shows one of its child panels at a time: BringIn dismisses the current panel and brings in the new one.</summary>
public class UIPanelManager : MonoBehaviour
{
    public enum SHOW_MODE { BringInForward = 0, DismissBack = 1 }

    UIPanel m_current;

    public UIPanel CurrentPanel { get { return m_current; } }

    public void BringIn(int panelIndex)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            UIPanel p = transform.GetChild(i).gameObject.GetComponent<UIPanel>();
            if (p != null && p.index == panelIndex) { BringIn(p); return; }
        }
        Debug.LogWarning("UIPanelManager " + name + ": no panel with index " + panelIndex + ".");
    }
    public void BringIn(UIPanel panel)
    {
        if (panel == null) return;
        if (m_current != null && m_current != panel) m_current.Dismiss();
        m_current = panel;
        panel.BringIn();
    }
    public void Dismiss()
    {
        if (m_current == null) return;
        m_current.Dismiss();
        m_current = null;
    }
}
