// Stand-in for iTween, the tweening plug-in: the static calls the game makes (Hash, ValueTo,
// ScaleTo, FadeTo, Stop, PutOnPath, PointOnPath). A tween is an iTween component that the call
// adds to the target; its Update advances it with Time.deltaTime and it removes itself when done.
// Callbacks go by name to the target (SendMessage). Paths are Catmull-Rom splines through their
// nodes. Nothing is drawn: FadeTo keeps the target's alpha (read it with iTween.GetAlpha) and puts
// it on the colour of the target's renderer material when it has one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>linear is the only ease the game uses.</summary>
    public enum EaseType { linear }
    public enum LoopType { none, loop, pingPong }

    enum Kind { Value, Scale, Fade }

    // The keys the game passes; any other key is reported and ignored.
    static readonly string[] s_commonKeys = { "time", "easetype", "looptype", "onupdate", "oncomplete" };
    static readonly ConditionalWeakTable<GameObject, StrongBox<float>> s_alpha = new ConditionalWeakTable<GameObject, StrongBox<float>>();

    Kind m_kind;
    Vector3 m_from, m_to;   // floats use x
    bool m_fromGiven;
    float m_time = 1f;
    LoopType m_loop = LoopType.none;
    string m_onUpdate, m_onComplete;
    float m_elapsed;
    bool m_forward = true;
    bool m_stopped;

    /// <summary>Pairs of key, value into a table.</summary>
    public static Hashtable Hash(params object[] args)
    {
        if (args.Length % 2 != 0) throw new ArgumentException("iTween.Hash: keys and values must come in pairs.");
        var table = new Hashtable(args.Length / 2);
        for (int i = 0; i < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>Tweens a float from "from" to "to", sending "onupdate" with the current value each frame.</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        if (!args.ContainsKey("from") || !args.ContainsKey("to")) throw new ArgumentException("iTween.ValueTo needs \"from\" and \"to\".");
        iTween tween = Launch(target, args, Kind.Value, "from", "to");
        tween.m_from = new Vector3(ToFloat(args["from"]), 0f, 0f);
        tween.m_to = new Vector3(ToFloat(args["to"]), 0f, 0f);
        tween.m_fromGiven = true;
    }

    /// <summary>Tweens the target's localScale from where it is when the tween starts to "scale".</summary>
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        if (!args.ContainsKey("scale")) throw new ArgumentException("iTween.ScaleTo needs \"scale\".");
        Launch(target, args, Kind.Scale, "scale").m_to = (Vector3)args["scale"];
    }

    /// <summary>Tweens the target's alpha from what it is when the tween starts to "alpha".</summary>
    public static void FadeTo(GameObject target, Hashtable args)
    {
        if (!args.ContainsKey("alpha")) throw new ArgumentException("iTween.FadeTo needs \"alpha\".");
        Launch(target, args, Kind.Fade, "alpha").m_to = new Vector3(ToFloat(args["alpha"]), 0f, 0f);
    }

    /// <summary>Stops every tween on the target at once; no oncomplete is sent.</summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.m_stopped = true;
            Destroy(tween);
        }
    }

    /// <summary>Stand-in only: the alpha FadeTo gave the target (1 when never faded and no renderer says otherwise).</summary>
    public static float GetAlpha(GameObject target)
    {
        if (s_alpha.TryGetValue(target, out StrongBox<float> box)) return box.Value;
        Renderer r = target.GetComponent<Renderer>();
        return r != null ? r.material.color.a : 1f;
    }

    public static void PutOnPath(GameObject target, Vector3[] path, float percent) { target.transform.position = PointOnPath(path, percent); }
    public static void PutOnPath(Transform target, Vector3[] path, float percent) { target.position = PointOnPath(path, percent); }

    /// <summary>
    /// The point at percent (0 = first node, 1 = last) on the Catmull-Rom spline through the nodes,
    /// each node-to-node section taking an equal share of percent; the end nodes are repeated as
    /// the outer control points. Outside 0..1 the end sections' curves carry on past the ends.
    /// </summary>
    public static Vector3 PointOnPath(Vector3[] path, float percent)
    {
        if (path == null || path.Length == 0) throw new ArgumentException("iTween.PointOnPath: the path has no nodes.");
        int last = path.Length - 1;
        if (last == 0) return path[0];
        float s = percent * last;
        int i = Mathf.Clamp((int)Math.Floor(s), 0, last - 1);
        float u = s - i;
        Vector3 p0 = path[Math.Max(i - 1, 0)], p1 = path[i], p2 = path[i + 1], p3 = path[Math.Min(i + 2, last)];
        if (u == 0f) return p1;
        if (u == 1f) return p2;
        float u2 = u * u, u3 = u2 * u;
        return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * u2 + (3f * p1 - p0 - 3f * p2 + p3) * u3);
    }

    static iTween Launch(GameObject target, Hashtable args, Kind kind, params string[] ownKeys)
    {
        foreach (object key in args.Keys)
            if (Array.IndexOf(s_commonKeys, key as string) < 0 && Array.IndexOf(ownKeys, key as string) < 0)
                Debug.LogWarning("iTween stand-in: key '" + key + "' is not supported and is ignored.");
        var tween = target.AddComponent<iTween>();
        tween.m_kind = kind;
        if (args.ContainsKey("time")) tween.m_time = ToFloat(args["time"]);
        if (args.ContainsKey("looptype")) tween.m_loop = (LoopType)args["looptype"];
        if (args.ContainsKey("easetype") && !(args["easetype"] is EaseType)) throw new ArgumentException("iTween: \"easetype\" must be an iTween.EaseType.");
        tween.m_onUpdate = args["onupdate"] as string;
        tween.m_onComplete = args["oncomplete"] as string;
        return tween;
    }

    static float ToFloat(object value) { return Convert.ToSingle(value, CultureInfo.InvariantCulture); }

    void Start()
    {
        if (m_fromGiven) return;
        m_from = m_kind == Kind.Scale ? transform.localScale : new Vector3(GetAlpha(gameObject), 0f, 0f);
    }

    void Update()
    {
        if (m_stopped) return;
        m_elapsed += Time.deltaTime;
        float t = m_time > 0f ? Mathf.Clamp01(m_elapsed / m_time) : 1f;
        TweenApply(m_forward ? t : 1f - t);
        if (t < 1f || m_stopped) return;
        switch (m_loop)
        {
            case LoopType.none:
                m_stopped = true;
                TweenSend(m_onComplete, null);
                Destroy(this);
                break;
            case LoopType.loop:
                m_elapsed = Math.Max(0f, m_elapsed - m_time);
                break;
            case LoopType.pingPong:
                m_elapsed = Math.Max(0f, m_elapsed - m_time);
                m_forward = !m_forward;
                break;
        }
    }

    // Linear ease: the value moves evenly with time.
    void TweenApply(float p)
    {
        Vector3 v = m_from + (m_to - m_from) * p;
        switch (m_kind)
        {
            case Kind.Value: TweenSend(m_onUpdate, v.x); break;
            case Kind.Scale: transform.localScale = v; TweenSend(m_onUpdate, v); break;
            case Kind.Fade: SetAlpha(gameObject, v.x); TweenSend(m_onUpdate, v.x); break;
        }
    }

    void TweenSend(string method, object value)
    {
        if (!string.IsNullOrEmpty(method)) gameObject.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
    }

    static void SetAlpha(GameObject target, float alpha)
    {
        s_alpha.AddOrUpdate(target, new StrongBox<float>(alpha));
        foreach (Component c in target.GetComponents(typeof(Renderer)))
        {
            Material m = ((Renderer)c).material;
            Color colour = m.color;
            colour.a = alpha;
            m.color = colour;
        }
    }
}
