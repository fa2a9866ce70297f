using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty engine, a fresh data folder, the game's singletons unmade, its
/// state as a new run finds it and no delayed sound waiting.
/// </summary>
public abstract class EngineTest : IDisposable
{
    protected readonly string DataDir;

    protected EngineTest()
    {
        EngineHost.Reset();
        DataDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        EngineHost.DataPath = DataDir;
        foreach (Type t in typeof(BaseGame).Assembly.GetTypes())
        {
            foreach (string name in new[] { "_instance", "s_instance" })
            {
                FieldInfo f = t.GetField(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null && !t.ContainsGenericParameters && f.FieldType == t) f.SetValue(null, null);
            }
        }
        // The delayed sounds wait in a static queue that outlives a scene.
        ((System.Collections.IList)typeof(DelaySoundPlayer).GetField("_delaySounds", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
        // The game's state as a new run of the program finds it.
        foreach (Type t in new[] { typeof(BaseGame), typeof(BaseMenu) })
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public))
                f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
    }

    public virtual void Dispose()
    {
        EngineHost.Reset();
        try { Directory.Delete(DataDir, true); } catch (IOException) { }
    }

    protected static GameObject Make(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }
}
