/*
 * Gets the asset bundle URL, either from PlayerPrefs after an earlier download or from an Android
 * plugin reached through JNI, and hands it to AssetBundleManager.Download. Start decides which
 * path to take and sets up the plugin handles, so it must run before StartDownload. In the plugin
 * path, StartDownload calls Connect, and FixedUpdate then polls GetURL until a value other than
 * "None" arrives. After 60 seconds it shows a failure message and the Retry button.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using UnityEngine;

public class Download : MonoBehaviour
{
	private IntPtr _androidPlugin;
	private int _connectMethod;
	private int _getURLMethod;

	private float _time;
	private bool _isUpdate;

	private bool _isGetURL;

	void Start()
	{
		_isGetURL = false;

		// 다운로드 안 했으면..
		if (PlayerPrefs.GetInt("Is Downloaded", 0) == 0)
		{
			// URL 획득.
			_isGetURL = true;		
		}
		else
		{
			// 다운로드 URL.
			string url = PlayerPrefs.GetString("Download Url", string.Empty);
			// A downloaded flag with no saved URL is reset, and the URL is requested again.
			if (url == string.Empty)
			{
				PlayerPrefs.SetInt("Is Downloaded", 0);
				// URL 획득.
				_isGetURL = true;
			}
		}

		if (_isGetURL == false)
			return;

		// Download URL 얻기위해서.

		JavaVM.AttachCurrentThread();
		
		IntPtr unityPlayerClass = JNI.FindClass("com/unity3d/player/UnityPlayer");
		int field = JNI.GetStaticFieldID(unityPlayerClass, "currentActivity", "Landroid/app/Activity;");
		IntPtr currentActivity = JNI.GetStaticObjectField(unityPlayerClass, field);
		
		IntPtr androidPluginClass = JNI.FindClass("com/android/plugin/AndroidPlugin");
		int constructor = JNI.GetMethodID(androidPluginClass, "<init>", "(Landroid/app/Activity;)V");
		IntPtr localAndroidPlugin = JNI.NewObject(androidPluginClass, constructor, currentActivity);
		// A global reference keeps the plugin object usable across later frames, whereas the local
		// reference is only valid within the current native frame.
		_androidPlugin = JNI.NewGlobalRef(localAndroidPlugin);
		
		_connectMethod = JNI.GetMethodID(androidPluginClass, "Connect", "()V");
		_getURLMethod = JNI.GetMethodID(androidPluginClass, "GetURL", "()Ljava/lang/String;");
	}

	public void StartDownload()
	{
		GameObject pp = GameObject.Find("pp_ci_text");
		pp.renderer.enabled = false;

		if (_isGetURL == false)
		{
			string url = PlayerPrefs.GetString("Download Url", string.Empty);

			AssetBundleManager ab = GameObject.Find("AssetBundleManager").GetComponent<AssetBundleManager>();
			ab.Download(url);
		}
		else
		{
			JNI.CallVoidMethod(_androidPlugin, _connectMethod);
			
			_isUpdate = true;

			GameObject dl = GameObject.Find("DownloadLabel");
			SpriteText dls = dl.GetComponent<SpriteText>();
			dls.Text = "Check for update...";
		}
	}

	void FixedUpdate()
	{
		if (_isUpdate == false)
			return;

		_time += Time.deltaTime;
		// Time counts only while polling, so the timeout is 60 seconds after Connect.
		if (_time > 60.0f)
		{
			_time = 0;

			GameObject dl = GameObject.Find("DownloadLabel");
			SpriteText dls = dl.GetComponent<SpriteText>();
			dls.Text = "Update failed.";

			AssetBundleManager ab = GameObject.Find("AssetBundleManager").GetComponent<AssetBundleManager>();
			ab._showRetryBtn = true;

			_isUpdate = false;
		}

		IntPtr result = JNI.CallObjectMethod(_androidPlugin, _getURLMethod);
		IntPtr str = JNI.GetStringUTFChars(result, 0);
		string assetBundleURL = Marshal.PtrToStringAnsi(str);

		// Any string other than "None" is taken as the bundle URL. Clearing _isUpdate then stops
		// further polling.
		if (assetBundleURL != "None")
		{
			AssetBundleManager ab = GameObject.Find("AssetBundleManager").GetComponent<AssetBundleManager>();
			ab.Download(assetBundleURL);

			_isUpdate = false;
		}

		// Releases the chars and the string taken above on every poll, whether or not a URL arrived.
		JNI.ReleaseStringUTFChars(result, str);
		JNI.DeleteLocalRef(result);
	}
}
