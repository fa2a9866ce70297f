// Stand-in for the device's app store (Google Play billing, China Mobile billing) that the game's
// OlympicsIAPAndroid and OlympicsIAPChina buy through. No buyer pays here: a purchase is answered
// at once, as the store's plug-in answers, by a message to the object that asked:
// "purchaseFailed" with the product id. Only Pay (stand-in only, a test's own call) lets the next
// purchase of that product go through: it is answered "purchaseSucceeded" and the product is
// kept as owned, which restoreTransactions answers with "purchaseRestored".
using System.Collections.Generic;
using UnityEngine;

public static class InAppStore
{
    static readonly List<string> s_paying = new List<string>();
    static readonly List<string> s_owned = new List<string>();

    /// <summary>Stand-in only: the buyer will pay for the next purchase of this product.</summary>
    public static void Pay(string productId) { s_paying.Add(productId); }

    public static void purchase(string callbackObject, string productId)
    {
        bool paid = s_paying.Remove(productId);
        if (paid) s_owned.Add(productId);
        Answer(callbackObject, paid ? "purchaseSucceeded" : "purchaseFailed", productId);
    }

    public static void restoreTransactions(string callbackObject)
    {
        foreach (string productId in s_owned.ToArray()) Answer(callbackObject, "purchaseRestored", productId);
    }

    static void Answer(string callbackObject, string message, string productId)
    {
        GameObject go = GameObject.Find(callbackObject);
        if (go != null) go.SendMessage(message, productId);
    }
}
