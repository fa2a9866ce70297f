// Stand-in for the Facebook plug-in for Android: FacebookAndroid, the calls into the service, and
// FacebookManager, which turns the service's events into the socialstate string the game polls
// ("SUCCESS" or "FAIL"; the game itself sets "NULL" before each request). There is no network:
// logging in succeeds at once once init has been called, and a dialog shown with a valid session
// is recorded in FacebookAndroid.dialogs and succeeds.
using System.Collections.Generic;
using UnityEngine;

public static class FacebookAndroid
{
    /// <summary>A dialog the game had the service show, with its parameters.</summary>
    public sealed class Dialog
    {
        public string type;
        public Dictionary<string, string> parameters;
    }

    static string s_appId;
    static bool s_session;

    /// <summary>Stand-in only: every dialog shown (posted), in order.</summary>
    public static readonly List<Dialog> dialogs = new List<Dialog>();
    /// <summary>Stand-in only: the permissions of the last login.</summary>
    public static string[] permissions { get; private set; }

    public static void init(string appId) { s_appId = appId; }
    public static bool isSessionValid() { return s_session; }

    public static void loginWithRequestedPermissions(string[] permissions)
    {
        FacebookAndroid.permissions = (string[])permissions.Clone();
        s_session = !string.IsNullOrEmpty(s_appId);
        Debug.Log("[facebook] login " + (s_session ? "succeeded" : "failed"));
        FacebookManager.socialstate = s_session ? "SUCCESS" : "FAIL";
    }

    public static void showDialog(string dialogType, Dictionary<string, string> parameters)
    {
        if (s_session) dialogs.Add(new Dialog { type = dialogType, parameters = new Dictionary<string, string>(parameters) });
        Debug.Log("[facebook] dialog " + dialogType + (s_session ? " posted" : " failed: no session"));
        FacebookManager.socialstate = s_session ? "SUCCESS" : "FAIL";
    }

    /// <summary>Stand-in only: logged out, nothing recorded.</summary>
    public static void Reset()
    {
        s_appId = null; s_session = false; permissions = null;
        dialogs.Clear();
        FacebookManager.socialstate = "NULL";
    }
}

public static class FacebookManager
{
    /// <summary>The outcome of the last login or dialog.</summary>
    public static string socialstate = "NULL";
}
