using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the sprite atlases a screen needs (a material and its texture under one path) and tells
/// the screen when they are in; unloads them after a delay when the screen goes.
/// </summary>
public static class MaterialLoader
{
	private static readonly Dictionary<string, Material> _loaded = new Dictionary<string, Material>();
	private static Runner _runner;

	/// <summary>
	/// Runs the delayed parts; it lives on its own object across scene loads.
	/// </summary>
	private class Runner : MonoBehaviour
	{
	}

	private static Runner GetRunner()
	{
		if (_runner == null)
		{
			GameObject go = new GameObject("MaterialLoader");
			Object.DontDestroyOnLoad(go);
			_runner = go.AddComponent<Runner>();
		}
		return _runner;
	}

	/// <summary>
	/// Loads each path (empty ones are skipped), then after delay seconds sends methodName to
	/// target. keepLoaded keeps the materials across scene loads.
	/// </summary>
	public static void Load(string[] paths, GameObject target, string methodName, float delay, bool keepLoaded)
	{
		foreach (string path in paths)
		{
			if (string.IsNullOrEmpty(path) || _loaded.ContainsKey(path))
				continue;
			Material material = (Material)Resources.Load(path, typeof(Material));
			material.mainTexture = (Texture2D)Resources.Load(path, typeof(Texture2D));
			if (keepLoaded)
				Object.DontDestroyOnLoad(material);
			_loaded[path] = material;
		}
		if (target != null && !string.IsNullOrEmpty(methodName))
			GetRunner().StartCoroutine(SendAfter(target, methodName, delay));
	}

	public static void Unload(string[] paths, float delay)
	{
		GetRunner().StartCoroutine(UnloadAfter(paths, delay));
	}

	public static bool IsLoaded(string path)
	{
		return _loaded.ContainsKey(path);
	}

	private static IEnumerator SendAfter(GameObject target, string methodName, float delay)
	{
		yield return new WaitForSeconds(delay);
		if (target != null)
			target.SendMessage(methodName);
	}

	private static IEnumerator UnloadAfter(string[] paths, float delay)
	{
		yield return new WaitForSeconds(delay);
		foreach (string path in paths)
		{
			Material material;
			if (string.IsNullOrEmpty(path) || !_loaded.TryGetValue(path, out material))
				continue;
			material.mainTexture = null;
			_loaded.Remove(path);
		}
	}
}
