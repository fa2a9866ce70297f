// Stand-in for the T store's in-app purchase plug-in. No buyer pays here: every purchase is
// answered at once with the message "purchaseFailed" (the in-app id) to the object Init named.
using UnityEngine;

public static class TStoreController
{
    static string s_objName;

    public static void Init(string objName, string appId, string serverIP, int port) { s_objName = objName; }

    public static void purchaseIAP(string inappId, int itemKeyId, string ppId, string tid, string purchaseData)
    {
        GameObject go = GameObject.Find(s_objName);
        if (go != null) go.SendMessage("purchaseFailed", inappId);
    }
}
