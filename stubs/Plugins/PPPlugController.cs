// Stand-in for the platform plug-in behind PPManager: sign-in to the platform account and the
// platform's key/value storage; and its payment side: the transaction ids it hands out for a store
// purchase, each one new. The device's account is made on the first sign-in and kept in
// PPAccount.txt under EngineHost.DataPath, so later launches sign in as the same player; stored
// values go to files under pp_storage/ there. Each call answers through its callback.
using System;
using System.IO;
using UnityEngine;

public static class PPPlugController
{
	/// <summary>Signs the device's account in on server (made on first use); onLogin gets its player id.</summary>
	public static void Init(string server, Action<long> onLogin)
	{
		string file = Path.Combine(EngineHost.DataPath, "PPAccount.txt");
		if (!File.Exists(file))
			File.WriteAllText(file, new System.Random().Next(100000, 1000000).ToString());
		long ppId = long.Parse(File.ReadAllText(file));
		Debug.Log("[platform] " + server + " signed in, player " + ppId);
		onLogin(ppId);
	}

	/// <summary>Keeps value under key in the platform's storage; onSaved tells whether it was kept.</summary>
	public static void SaveValue(string key, string value, Action<bool> onSaved)
	{
		string dir = Path.Combine(EngineHost.DataPath, "pp_storage");
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, Uri.EscapeDataString(key)), value ?? "");
		onSaved(true);
	}

	public static string getGeneratedTransactionID() { return System.Guid.NewGuid().ToString("N"); }
}
