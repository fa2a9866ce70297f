using UnityEngine;

/// <summary>
/// Finding scene objects and components by name, and starting the UI's transitions.
/// </summary>
public static class CommonMisc
{
	/// <summary>
	/// The component on the object of that name; null (and an error logged) when either is missing.
	/// </summary>
	public static T GetComponent<T>(string objName) where T : Component
	{
		GameObject go = GameObject.Find(objName);
		if (go == null)
		{
			Debug.LogError("CommonMisc - no object " + objName);
			return null;
		}
		return go.GetComponent<T>();
	}

	public static T GetComponent<T>(GameObject parent, string childName) where T : Component
	{
		GameObject go = GetGameObject(parent, childName);
		return go != null ? go.GetComponent<T>() : null;
	}

	/// <summary>
	/// The child of that name at any depth under parent.
	/// </summary>
	public static GameObject GetGameObject(GameObject parent, string childName)
	{
		GameObject go = ObjectTools.findChild(parent, childName);
		if (go == null)
			Debug.LogError("CommonMisc - no child " + childName + " under " + parent.name);
		return go;
	}

	public static void TransitionStart(UIPanel panel, UIPanelManager.SHOW_MODE mode)
	{
		panel.StartTransition(mode);
	}

	public static void TransitionStart(UIButton button, UIButton.CONTROL_STATE state)
	{
		button.SetControlState(state);
	}

	public static void AddTransitionEndDelegate(UIPanel panel, UIPanelManager.SHOW_MODE mode, EZTransition.OnTransitionEndDelegate del)
	{
		panel.Transitions[(int)mode].AddTransitionEndDelegate(del);
	}
}
