using UnityEngine;

/// <summary>
/// Scene-object helpers: finding a child, showing and hiding panels by name, calling a method on
/// an object by name.
/// </summary>
public static class ObjectTools
{
	/// <summary>
	/// The first object of that name under parent, at any depth (breadth first), or null.
	/// </summary>
	public static GameObject findChild(GameObject parent, string name)
	{
		Transform found = parent.transform.Find(name);
		if (found != null)
			return found.gameObject;
		for (int i = 0; i < parent.transform.childCount; ++i)
		{
			GameObject go = findChild(parent.transform.GetChild(i).gameObject, name);
			if (go != null)
				return go;
		}
		return null;
	}

	public static void panelBringInForward(string panelName)
	{
		GameObject.Find(panelName).GetComponent<UIPanel>().StartTransition(UIPanelManager.SHOW_MODE.BringInForward);
	}

	public static void panelDismissBack(string panelName)
	{
		GameObject.Find(panelName).GetComponent<UIPanel>().StartTransition(UIPanelManager.SHOW_MODE.DismissBack);
	}

	public static void Use_GameObj_Method(string objName, string methodName)
	{
		GameObject.Find(objName).SendMessage(methodName);
	}

	public static void Use_GameObj_Method(string objName, string methodName, object value)
	{
		GameObject.Find(objName).SendMessage(methodName, value);
	}

	/// <summary>
	/// Lets the UI take input again.
	/// </summary>
	public static void init_blockInput()
	{
		UIManager manager = (UIManager)Object.FindObjectOfType(typeof(UIManager));
		if (manager != null)
			manager.blockInput = false;
	}

	/// <summary>
	/// Readies a list's scroll bar for a new list: at the top, and shown only when the list holds
	/// more rows than it shows at once.
	/// </summary>
	public static void init_scrollBar(UISlider scrollBar, int showListCount, int dataCount)
	{
		scrollBar.Value = 0f;
		scrollBar.Hide(dataCount <= showListCount);
	}
}
