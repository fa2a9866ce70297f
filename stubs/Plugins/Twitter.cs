// Stand-in for the Twitter plug-in for Android: TwitterAndroid, the calls into the service, and
// TwitterAndroidManager, which turns the service's events into the socialstate string the game
// polls ("INIT_SUCCESS", "SUCCESS" or "FAIL"; the game itself sets "NULL" before each request).
// There is no network: init with a key and secret succeeds at once, the login dialog logs in at
// once after init, and a status posted while logged in is recorded in TwitterAndroid.posts.
using System.Collections.Generic;
using UnityEngine;

public static class TwitterAndroid
{
    static bool s_init;
    static bool s_loggedIn;

    /// <summary>Stand-in only: every status posted, in order.</summary>
    public static readonly List<string> posts = new List<string>();

    public static void init(string consumerKey, string consumerSecret)
    {
        s_init = !string.IsNullOrEmpty(consumerKey) && !string.IsNullOrEmpty(consumerSecret);
        TwitterAndroidManager.socialstate = s_init ? "INIT_SUCCESS" : "FAIL";
    }

    public static bool isLoggedIn() { return s_loggedIn; }

    public static void showLoginDialog()
    {
        s_loggedIn = s_init;
        Debug.Log("[twitter] login " + (s_loggedIn ? "succeeded" : "failed"));
        TwitterAndroidManager.socialstate = s_loggedIn ? "SUCCESS" : "FAIL";
    }

    public static void postUpdate(string status)
    {
        if (s_loggedIn) posts.Add(status);
        Debug.Log("[twitter] " + (s_loggedIn ? "posted: " + status : "post failed: not logged in"));
        TwitterAndroidManager.socialstate = s_loggedIn ? "SUCCESS" : "FAIL";
    }

    /// <summary>Stand-in only: not initialised, logged out, nothing recorded.</summary>
    public static void Reset()
    {
        s_init = false; s_loggedIn = false;
        posts.Clear();
        TwitterAndroidManager.socialstate = "NULL";
    }
}

public static class TwitterAndroidManager
{
    /// <summary>The outcome of the last init, login or post.</summary>
    public static string socialstate = "NULL";
}
