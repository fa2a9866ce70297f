using UnityEngine;

/// <summary>
/// The cameras of an event scene.
/// </summary>
public class iTweenCameraMgmt
{
	protected static iTweenCameraMgmt _instance;

	public static iTweenCameraMgmt GetInstance()
	{
		if (_instance == null)
			_instance = new iTweenCameraMgmt();
		return _instance;
	}

	/// <summary>
	/// The camera that draws the UI: the one the UI manager casts its touch rays from.
	/// </summary>
	public Camera GetGuiCamera()
	{
		return ((UIManager)Object.FindObjectOfType(typeof(UIManager))).rayCamera;
	}
}
