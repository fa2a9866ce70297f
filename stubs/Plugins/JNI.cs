// Stand-in for the Android device plug-in that the game reaches through the JNI bridge (JNI,
// JavaVM). The Java side the game looks up lives here as plain objects behind IntPtr handles:
// the player class with its currentActivity, and com/android/plugin/AndroidPlugin, which is
// made with the activity, is told to Connect, and then answers GetURL with the asset-bundle URL.
// The URL is a setting, the environment variable BUNDLE_URL; before Connect, or while the
// setting is unset or empty, GetURL answers "None" (no URL yet), as the device does.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

public static class JavaVM
{
    /// <summary>Always JNI_OK (0): there is no Java VM to attach to.</summary>
    public static int AttachCurrentThread() { return 0; }
}

public static class JNI
{
    const string PlayerClass = "com/unity3d/player/UnityPlayer";
    const string PluginClass = "com/android/plugin/AndroidPlugin";

    // What the Java side offers: { class, name, signature }; an id is the index plus one.
    static readonly string[][] s_fields = { new[] { PlayerClass, "currentActivity", "Landroid/app/Activity;" } };
    static readonly string[][] s_methods =
    {
        new[] { PluginClass, "<init>", "(Landroid/app/Activity;)V" },
        new[] { PluginClass, "Connect", "()V" },
        new[] { PluginClass, "GetURL", "()Ljava/lang/String;" },
    };

    sealed class JavaClass { public string name; }
    sealed class JavaObject { public string className; public bool connected; }
    sealed class JavaString { public string value; }

    static readonly Dictionary<IntPtr, object> s_handles = new Dictionary<IntPtr, object>();
    static readonly Dictionary<string, IntPtr> s_classes = new Dictionary<string, IntPtr>();
    static readonly HashSet<IntPtr> s_chars = new HashSet<IntPtr>();
    static long s_nextHandle = 0x1000;
    static IntPtr s_activity;

    static IntPtr NewHandle(object o)
    {
        var h = new IntPtr(s_nextHandle++);
        s_handles[h] = o;
        return h;
    }
    static T Get<T>(IntPtr handle, string call) where T : class
    {
        if (s_handles.TryGetValue(handle, out object o) && o is T t) return t;
        throw new ArgumentException("JNI." + call + ": invalid " + typeof(T).Name + " handle 0x" + handle.ToString("x"));
    }
    static string[] Member(string[][] table, int id, string call)
    {
        if (id < 1 || id > table.Length) throw new ArgumentException("JNI." + call + ": invalid id " + id);
        return table[id - 1];
    }
    static int Lookup(string[][] table, IntPtr clazz, string name, string sig, string call)
    {
        string cls = Get<JavaClass>(clazz, call).name;
        for (int i = 0; i < table.Length; i++)
            if (table[i][0] == cls && table[i][1] == name && table[i][2] == sig) return i + 1;
        Debug.LogError("JNI." + call + ": no " + name + " " + sig + " in " + cls);
        return 0;
    }

    /// <summary>The class's handle (one per class), or zero when the device has no such class.</summary>
    public static IntPtr FindClass(string name)
    {
        if (s_classes.TryGetValue(name, out IntPtr h)) return h;
        if (name != PlayerClass && name != PluginClass) { Debug.LogError("JNI.FindClass: no class " + name); return IntPtr.Zero; }
        return s_classes[name] = NewHandle(new JavaClass { name = name });
    }

    public static int GetStaticFieldID(IntPtr clazz, string name, string sig) { return Lookup(s_fields, clazz, name, sig, "GetStaticFieldID"); }
    public static int GetMethodID(IntPtr clazz, string name, string sig) { return Lookup(s_methods, clazz, name, sig, "GetMethodID"); }

    /// <summary>currentActivity: the one activity object.</summary>
    public static IntPtr GetStaticObjectField(IntPtr clazz, int fieldID)
    {
        Get<JavaClass>(clazz, "GetStaticObjectField");
        Member(s_fields, fieldID, "GetStaticObjectField");
        if (s_activity == IntPtr.Zero) s_activity = NewHandle(new JavaObject { className = "android/app/Activity" });
        return s_activity;
    }

    /// <summary>A new plug-in object, made with the activity.</summary>
    public static IntPtr NewObject(IntPtr clazz, int methodID, IntPtr arg)
    {
        string cls = Get<JavaClass>(clazz, "NewObject").name;
        string[] m = Member(s_methods, methodID, "NewObject");
        if (m[0] != cls || m[1] != "<init>") throw new ArgumentException("JNI.NewObject: method " + m[1] + " is not a constructor of " + cls);
        Get<JavaObject>(arg, "NewObject");
        return NewHandle(new JavaObject { className = cls });
    }

    /// <summary>A second handle to the same object.</summary>
    public static IntPtr NewGlobalRef(IntPtr obj) { return NewHandle(Get<JavaObject>(obj, "NewGlobalRef")); }

    /// <summary>Connect: the plug-in starts answering GetURL from the setting.</summary>
    public static void CallVoidMethod(IntPtr obj, int methodID)
    {
        JavaObject o = Get<JavaObject>(obj, "CallVoidMethod");
        string[] m = Member(s_methods, methodID, "CallVoidMethod");
        if (m[0] != o.className || m[1] != "Connect") throw new ArgumentException("JNI.CallVoidMethod: " + m[1] + " is not a void method of " + o.className);
        o.connected = true;
        Debug.Log("[device] AndroidPlugin.Connect");
    }

    /// <summary>GetURL: a Java string with BUNDLE_URL once connected, else "None".</summary>
    public static IntPtr CallObjectMethod(IntPtr obj, int methodID)
    {
        JavaObject o = Get<JavaObject>(obj, "CallObjectMethod");
        string[] m = Member(s_methods, methodID, "CallObjectMethod");
        if (m[0] != o.className || m[1] != "GetURL") throw new ArgumentException("JNI.CallObjectMethod: " + m[1] + " is not an object method of " + o.className);
        string url = o.connected ? Environment.GetEnvironmentVariable("BUNDLE_URL") : null;
        return NewHandle(new JavaString { value = string.IsNullOrEmpty(url) ? "None" : url });
    }

    /// <summary>The string's characters in unmanaged memory; free them with ReleaseStringUTFChars.</summary>
    public static IntPtr GetStringUTFChars(IntPtr str, int isCopy)
    {
        IntPtr chars = Marshal.StringToHGlobalAnsi(Get<JavaString>(str, "GetStringUTFChars").value);
        s_chars.Add(chars);
        return chars;
    }

    public static void ReleaseStringUTFChars(IntPtr str, IntPtr chars)
    {
        Get<JavaString>(str, "ReleaseStringUTFChars");
        if (!s_chars.Remove(chars)) throw new ArgumentException("JNI.ReleaseStringUTFChars: the chars were not taken from GetStringUTFChars or are already released.");
        Marshal.FreeHGlobal(chars);
    }

    /// <summary>Frees a local reference the game holds, such as a string GetURL returned.</summary>
    public static void DeleteLocalRef(IntPtr obj)
    {
        if (!s_handles.Remove(obj)) throw new ArgumentException("JNI.DeleteLocalRef: invalid handle 0x" + obj.ToString("x"));
    }
}
