/*
 * Downloads an asset bundle, shows its progress on a label, and on success keeps the bundle in a
 * static field and loads the Title scene. Download finds the label and starts the StartDownload
 * coroutine, which drives _state. Update reacts to that state: it saves the URL and a downloaded
 * flag to PlayerPrefs and changes scene on DOWNLOADED, and it counts stall time while DOWNLOADING.
 * On failure, OnGUI shows Retry and Quit buttons, and Retry restarts the download with the stored
 * _url.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

public class AssetBundleManager : MonoBehaviour {

	public static AssetBundle _assetBundle = null;

	public enum State {
		NONE,
		ERROR,
		DOWNLOADING,
		DOWNLOADED,
	}
	
	private int _version = 1;
	private string _url = string.Empty;

	private State _state;
	private WWW _www;

	private SpriteText _downloadLabel;

	private bool stopDownloading;
	private float stopTime;

	private float lastProgress;

	public bool _showRetryBtn;
	
	private void Awake() {
		// The object survives scene loads, so it is still alive after the Title scene replaces the
		// current one.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		DontDestroyOnLoad(gameObject);
	}

	void OnGUI() {
		if (_showRetryBtn) {

			float width = 150f;
			float height = 30f;
			
			// Centres two 150-wide buttons around the screen middle: Retry ends 5 px left of
			// centre, and Quit starts at positionX + 160, which is 5 px right of centre.
			float positionX = (Screen.width/2) - (width + 5f);
			float positionY = (Screen.height/2) + 50f;
			
			if (GUI.Button(new Rect(positionX,positionY,width,height), "Retry")) {
												
				_showRetryBtn = false;
				Download(_url);

			} else if (GUI.Button(new Rect(positionX+width+10f,positionY,width,height), "Quit")) {
				System.Diagnostics.Process.GetCurrentProcess().Kill();
			}
		}
		
	}
	
	void Update() {
		if (_state == State.DOWNLOADED) {

			// Download.Start reads these two keys on the next launch to skip asking the plugin for
			// a URL.
			PlayerPrefs.SetString("Download Url", _url);
			PlayerPrefs.SetInt("Is Downloaded", 1);

			_state = State.NONE;
			Application.LoadLevel("Title");
		} else if (_state == State.ERROR) {

		} else if (_state == State.DOWNLOADING) {
			
			if (stopDownloading == true) {
				
				// StartDownload sets stopDownloading when progress has not moved since the last
				// frame, and this timer feeds its 10-second stall check.
				stopTime += Time.deltaTime;
				
			}
			
		}
	}

	IEnumerator StartDownload(string url) {

		_url = url;

		var obj = GameObject.Find("DownloadLabel");
		_downloadLabel = obj.GetComponent<SpriteText>();
		_downloadLabel.Text = "Check for update...";
		
		yield return new WaitForSeconds(0.3f);

			_state = State.DOWNLOADING;

			int count = 0;

			// The version passed to LoadFromCacheOrDownload only increases while no bundle has
			// been stored yet. For example, with a count of 3 and no stored bundle, version 4 is
			// used and saved. Once downloadExtData is set, later launches reuse 4 and can load the
			// cached copy.
			if (GameSaveLoad.instance.Get_Data().downloadExtData) {
				count = GameSaveLoad.instance.Get_Data().downloadCount;
			}
			else {
				count = ++GameSaveLoad.instance.Get_Data().downloadCount;
			}
			GameSaveLoad.instance.Save();
			
			_www = WWW.LoadFromCacheOrDownload(url, count);

			bool isUpdate = false;
		
			while (!_www.isDone) {
				if (_www.error != null) {
					break;
				}
				if (_downloadLabel != null) {
					if (_www.progress == 0) {
						_downloadLabel.Text = "Check for update...";
					} else {
						if (isUpdate == false) {
							isUpdate = true;						
							// Runs once, on the first nonzero progress: it hides that object and
							// waits a frame.
							GameObject.Find("pp_ci_text").renderer.enabled = false;
							yield return null;
						}

						if (lastProgress != _www.progress) {			
							lastProgress = _www.progress;	
							stopTime = 0;
							stopDownloading = false;
							
						} else {							
							stopDownloading = true;
							
							// Progress that stays unchanged for 10 seconds of accumulated frame
							// time ends the loop as an error.
							if (stopTime >= 10) {
								_state = State.ERROR;
								break;
							}
						}

						// A progress of 0.456 shows as "Downloading... 45%".
						_downloadLabel.Text = "Downloading... " + (int)(_www.progress * 100) + "%";
					}
				}
			
				yield return null;
			}

			UnityEngine.Debug.Log(_state);

			if (_www.error != null) {
				_state = State.ERROR;
			} else if (_downloadLabel != null && _state != State.ERROR) {				
				if (isUpdate) {
					_downloadLabel.Text = "Download complete.\nWait a few minutes.";
				}

				if (_www.assetBundle != null) {
					GameSaveLoad.instance.Get_Data().downloadExtData = true;
					GameSaveLoad.instance.Save();
				}
			}

		// A null bundle is treated the same as a network error or a stall.
		if ((_state == State.ERROR) || (_www.assetBundle == null)) {

			GameObject.Find("pp_ci_text").renderer.enabled = false;
			_downloadLabel.Text = "Update failed.";
			_state = State.ERROR;
			_showRetryBtn = true;
			_www.Dispose();
			_www = null;

		} else {
			if (isUpdate) {
				// After an actual update, the completion message stays on screen for one second
				// before the state changes.
				yield return new WaitForSeconds(1f);
			}
			if (_state != State.ERROR) {
				_assetBundle = _www.assetBundle;
				_www.Dispose();
				_www = null;
				_downloadLabel = null;
				_state = State.DOWNLOADED;
			}
		}
	}
	
	public void Download(string url) {

		var obj = GameObject.Find("DownloadLabel");
		if (obj != null) {
			_downloadLabel = obj.GetComponent<SpriteText>();
			_downloadLabel.multiline = true;
			_downloadLabel.maxWidth = 40;
			_downloadLabel.Text = "Check for update...";
		}
		StartCoroutine(StartDownload(url));
	}

}
