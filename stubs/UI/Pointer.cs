// Stand-in for the UI toolkit's input side: the pointer record a control receives (POINTER_INFO),
// the input delegate, the interfaces the toolkit's objects share (IUIObject, IUIListObject,
// IEZDragDrop) and UIManager. There is no ray casting: the host (a test or the example) hands a
// pointer to a control's OnInput, which is the toolkit's own input entry.
using UnityEngine;

public delegate void EZInputDelegate(ref POINTER_INFO ptr);

/// <summary>One pointer event as a control receives it.</summary>
public struct POINTER_INFO
{
    public enum INPUT_EVENT { PRESS, RELEASE, TAP, RELEASE_OFF, DRAG }

    public INPUT_EVENT evt;
    /// <summary>The finger (or mouse) that made the event.</summary>
    public int id;
    /// <summary>Screen position where the pointer went down.</summary>
    public Vector3 origPos;
    /// <summary>Screen position of the pointer at this event.</summary>
    public Vector3 devicePos;
    /// <summary>How far the pointer moved since the last event, in the control's units (what a DRAG moves by).</summary>
    public Vector3 inputDelta;
    /// <summary>The object hit; OnInput fills it with the control when the host leaves it null.</summary>
    public IUIObject targetObj;
}

/// <summary>An object of the toolkit that takes pointer input.</summary>
public interface IUIObject
{
    GameObject gameObject { get; }
    Transform transform { get; }
    string name { get; set; }
    bool controlIsEnabled { get; set; }
    void OnInput(ref POINTER_INFO ptr);
    void SetInputDelegate(EZInputDelegate del);
    void AddInputDelegate(EZInputDelegate del);
    void RemoveInputDelegate(EZInputDelegate del);
}

/// <summary>An object that a UIScrollList holds as one of its items.</summary>
public interface IUIListObject : IUIObject { }

/// <summary>An object that carries a value of the game's own (for a list item, what it shows).</summary>
public interface IEZDragDrop : IUIObject
{
    object Data { get; set; }
}

/// <summary>The scene's UI root: the camera that the toolkit's pointer rays start from.</summary>
public class UIManager : MonoBehaviour
{
    public Camera rayCamera;
    /// <summary>While true, no control takes input.</summary>
    public bool blockInput;

    internal static bool Blocking
    {
        get { var m = (UIManager)Object.FindObjectOfType(typeof(UIManager)); return m != null && m.blockInput; }
    }
}
