// Stand-in for the UI toolkit's scrolling list (UIScrollList) and its plain item holder
// (UIListItemContainer). Nothing is drawn or clipped: the list keeps its items as children, stacks
// them top-down inside viewableArea, measures their content and scrolls by a position 0..1 that its
// slider, ScrollListTo or a DRAG sets.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Items are stacked from the top of viewableArea (centred on the list) downwards, each as tall as
/// its parts: a control spans its height around its position, a SpriteText spans its laid-out lines
/// down from its position. ContentExtents is the items' total height.
/// </summary>
public class UIScrollList : MonoBehaviour, IUIObject
{
    readonly List<IUIListObject> m_items = new List<IUIListObject>();
    EZInputDelegate m_inputDelegate;
    float m_scrollPos;
    float m_contentExtents;

    public Vector2 viewableArea;
    public UISlider slider;

    public bool controlIsEnabled { get; set; } = true;
    public int Count { get { return m_items.Count; } }
    public float ContentExtents { get { return m_contentExtents; } }
    /// <summary>0 at the top of the content, 1 at its end.</summary>

    public IUIListObject GetItem(int index) { return index >= 0 && index < m_items.Count ? m_items[index] : null; }

    /// <summary>Adds an object as the last item; one that is no list object yet is held in a UIListItemContainer.</summary>
    public void AddItem(GameObject itemGO)
    {
        if (itemGO == null) return;
        var item = itemGO.GetComponent(typeof(IUIListObject)) as IUIListObject;
        if (item == null) item = itemGO.AddComponent<UIListItemContainer>();
        itemGO.transform.SetParent(transform, false);
        m_items.Add(item);
        RepositionItems();
    }

    public void ClearList(bool destroy)
    {
        foreach (IUIListObject item in m_items)
        {
            if (Object.IsNull(item as Object)) continue;
            if (destroy) Destroy(item.gameObject);
            else item.transform.SetParent(null, true);
        }
        m_items.Clear();
        ScrollListTo(0f);
    }

    public void ScrollListTo(float pos)
    {
        m_scrollPos = Mathf.Clamp01(pos);
        if (slider != null) slider.Value = m_scrollPos;
        RepositionItems();
    }

    public void RepositionItems()
    {
        m_items.RemoveAll(i => Object.IsNull(i as Object));
        var spans = new List<KeyValuePair<float, float>>();
        m_contentExtents = 0f;
        foreach (IUIListObject item in m_items)
        {
            KeyValuePair<float, float> span = Span(item.gameObject);
            spans.Add(span);
            m_contentExtents += span.Key - span.Value;
        }
        float cursor = viewableArea.y / 2f + m_scrollPos * Mathf.Max(0f, m_contentExtents - viewableArea.y);
        for (int i = 0; i < m_items.Count; i++)
        {
            Transform t = m_items[i].transform;
            t.localPosition = new Vector3(t.localPosition.x, cursor - spans[i].Key, t.localPosition.z);
            cursor -= spans[i].Key - spans[i].Value;
        }
    }

    /// <summary>Follows the slider when it was moved.</summary>
    public void LateUpdate()
    {
        if (slider != null && Mathf.Abs(slider.Value - m_scrollPos) > 1e-6f) ScrollListTo(slider.Value);
    }

    /// <summary>Nothing is rendered, so there is nothing to clip for the camera.</summary>
    public void UpdateCamera() { }

    public void SetInputDelegate(EZInputDelegate del) { m_inputDelegate = del; }
    public void AddInputDelegate(EZInputDelegate del) { m_inputDelegate += del; }
    public void RemoveInputDelegate(EZInputDelegate del) { m_inputDelegate -= del; }

    public void OnInput(POINTER_INFO ptr) { OnInput(ref ptr); }
    /// <summary>A DRAG scrolls the content with the pointer; then the input delegates run.</summary>
    public void OnInput(ref POINTER_INFO ptr)
    {
        if (!controlIsEnabled || !gameObject.active) return;
        if (ptr.targetObj == null) ptr.targetObj = this;
        float overflow = m_contentExtents - viewableArea.y;
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG && overflow > 0f) ScrollListTo(m_scrollPos + ptr.inputDelta.y / overflow);
        if (m_inputDelegate != null) m_inputDelegate(ref ptr);
    }

    /// <summary>Top and bottom of an item's parts, relative to the item's position, in the list's units.</summary>
    KeyValuePair<float, float> Span(GameObject item)
    {
        float scale = transform.lossyScale.y != 0f ? transform.lossyScale.y : 1f;
        float top = 0f, bottom = 0f, origin = item.transform.position.y;
        bool any = false;
        void Include(float hi, float lo)
        {
            if (!any) { top = hi; bottom = lo; any = true; return; }
            top = Mathf.Max(top, hi); bottom = Mathf.Min(bottom, lo);
        }
        foreach (AutoSpriteControlBase c in item.GetComponentsInChildren<AutoSpriteControlBase>())
        {
            float y = c.transform.position.y - origin, h = c.height * c.transform.lossyScale.y / 2f;
            Include(y + h, y - h);
        }
        foreach (SpriteText s in item.GetComponentsInChildren<SpriteText>())
        {
            float y = s.transform.position.y - origin;
            Include(y, y - s.LayoutHeight * s.transform.lossyScale.y);
        }
        return new KeyValuePair<float, float>(top / scale, bottom / scale);
    }
}

/// <summary>A list item made of other objects: it keeps the game's value (Data) and its own input delegates.</summary>
public class UIListItemContainer : MonoBehaviour, IUIListObject, IEZDragDrop
{
    EZInputDelegate m_inputDelegate;

    public bool controlIsEnabled { get; set; } = true;
    public object Data { get; set; }

    public void SetInputDelegate(EZInputDelegate del) { m_inputDelegate = del; }
    public void AddInputDelegate(EZInputDelegate del) { m_inputDelegate += del; }
    public void RemoveInputDelegate(EZInputDelegate del) { m_inputDelegate -= del; }

    public void OnInput(POINTER_INFO ptr) { OnInput(ref ptr); }
    public void OnInput(ref POINTER_INFO ptr)
    {
        if (!controlIsEnabled || !gameObject.active) return;
        if (ptr.targetObj == null) ptr.targetObj = this;
        if (m_inputDelegate != null) m_inputDelegate(ref ptr);
    }
}
