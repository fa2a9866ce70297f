/*
 * Shows a random tip and a loading background texture, then starts the asynchronous load of the
 * scene that BaseGame asks for through isLoadActive and loadState.
 */
using UnityEngine;

public class Loading_script : MonoBehaviour {
	
	public GameObject	_tipLabel;
	
	public UIStateToggleBtn _mascot;
	
	Material _bgMtrl;

	// Use this for initialization
	void Start () {

		System.GC.Collect() ;
		Resources.UnloadUnusedAssets();
		
		//表示テキストランダム
		int tipID = Random.Range(7001, 7065);
		// Range's upper bound is exclusive, so IDs run 7001 to 7064; 7061 is replaced by 7062,
		// which therefore comes up twice as often.
		if (tipID == 7061) 
			tipID = 7062;
		
		Util_Language.instance.Set_spriteText (_tipLabel, CM_TEXT.TIP, tipID.ToString ());
		
		_bgMtrl = GameObject.Find("00_BackGround").GetComponent<Renderer>().sharedMaterial;
		_bgMtrl.mainTexture = AssetBundleManager._assetBundle.Load("SceneLoading",typeof(Texture2D)) as Texture2D;
	}

	void OnDestroy()
	{
		if(_bgMtrl != null)
			_bgMtrl.mainTexture = null;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(BaseGame.isLoadActive == true){
			// Clearing the flag first means the load starts only once, not again on every frame.
			BaseGame.isLoadActive = false ;
			
			Application.LoadLevelAsync(BaseGame.loadState);
		}
	}
}
