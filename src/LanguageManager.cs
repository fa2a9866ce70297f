using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The loaded text packs. A pack is a text file in Resources, one "key&lt;TAB&gt;text" line per
/// entry; "\n" in a text stands for a line break.
/// </summary>
public static class LanguageManager
{
	private static Dictionary<string, string>[] _packs = new Dictionary<string, string>[0];

	public static void init_LanguageFile(int count)
	{
		_packs = new Dictionary<string, string>[count];
	}

	public static void Clear_AllLanguageFile()
	{
		for (int i = 0; i < _packs.Length; ++i)
			_packs[i] = null;
	}

	public static void Clear_LanguageFile(int pack)
	{
		_packs[pack] = null;
	}

	/// <summary>
	/// The pack's table, or null while it is not loaded.
	/// </summary>
	public static object Get_loadedLanguagePack(int pack)
	{
		return _packs[pack];
	}

	public static void LoadLanguageFileByFileName(int pack, string fileName)
	{
		TextAsset file = (TextAsset)Resources.Load(fileName, typeof(TextAsset));
		if (file == null)
		{
			Debug.LogError("LanguageManager - no text pack " + fileName);
			return;
		}

		Dictionary<string, string> texts = new Dictionary<string, string>();
		foreach (string line in file.text.Split('\n'))
		{
			int tab = line.IndexOf('\t');
			if (tab <= 0)
				continue;
			texts[line.Substring(0, tab)] = line.Substring(tab + 1).TrimEnd('\r').Replace("\\n", "\n");
		}
		_packs[pack] = texts;
	}

	/// <summary>
	/// A key the pack does not hold (or a pack not loaded) gives the key itself.
	/// </summary>
	public static string GetText(int pack, string key)
	{
		string text;
		if (pack < _packs.Length && _packs[pack] != null && _packs[pack].TryGetValue(key, out text))
			return text;
		return key;
	}
}
