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

	/// <summary>
	/// The action camera plays its shot of that index (a CameraState) from the start.
	/// </summary>
	public void PlayPath(int index)
	{
		((ActionCamera)Object.FindObjectOfType(typeof(ActionCamera))).StartMoving((CameraState)index);
	}

	/// <summary>
	/// Turns the UI camera, and with it the screen's UI, on or off.
	/// </summary>
	public void SetEnableScreenGuiCamera(bool enable)
	{
		GetGuiCamera().enabled = enable;
	}

	public const float CAMERA_FADE_TIME = 0.8f;

	/// <summary>
	/// The camera's black cover (CameraFade, made clear the first time) fades in over
	/// CAMERA_FADE_TIME, hiding the event's picture.
	/// </summary>
	public void CameraFadeIn()
	{
		GameObject cover = GameObject.Find("CameraFade");
		if (cover == null)
		{
			cover = new GameObject("CameraFade");
			cover.AddComponent<Renderer>().material.color = new Color(0f, 0f, 0f, 0f);
		}
		iTween.FadeTo(cover, iTween.Hash("alpha", 1f, "time", CAMERA_FADE_TIME));
	}
}
