/*
 * Plays the crowd as a 31-frame texture flipbook. Set_standType loads every frame, from Resources
 * for SMALL and from the asset bundle for LARGE, and hides the renderer for NULL. Update then
 * cycles the frames on the material.
 */
using UnityEngine;

public class obj_standeffect : MonoBehaviour {

	private float startTime;

	private STARDIUM_STAND m_standType;

	private bool isupdate;

	private int _textureMaxcount;
	private Texture2D[] _texture;

	public void Set_standType(STARDIUM_STAND standType)
	{
		bool fromAssetBundle = false ;
		string filename = string.Empty;

		m_standType = standType;
		
		switch(m_standType)
		{
		case STARDIUM_STAND.NULL:
			isupdate = false;
			filename = string.Empty;
			renderer.enabled  = false ;
			break ;
		case STARDIUM_STAND.SMALL:
			isupdate = true;
			filename = "Effect/stadium/ex_people01_0" ;
			renderer.enabled  = true ;
			break ;
		case STARDIUM_STAND.LARGE:
			isupdate = true;
			fromAssetBundle = true ;
			filename = "chr_opex2_0" ;
			renderer.enabled  = true ;
			break ;
		}

		_textureMaxcount = 31 ;
		if(m_standType != STARDIUM_STAND.NULL){
			_texture = new Texture2D[_textureMaxcount];
			for(int cnt = 1 ; cnt < _textureMaxcount+1 ; cnt++){
				// Frame numbers are zero-padded to two digits: cnt 7 loads suffix "07", cnt 31
				// loads "31", each into slot cnt - 1.
				string frameSuffix = (cnt < 10) ? "0" + cnt : "" + cnt ;
				if(fromAssetBundle == true){
					_texture[cnt-1] = AssetBundleManager._assetBundle.Load(filename+frameSuffix,typeof(Texture2D)) as Texture2D ;
				}else{
					_texture[cnt-1] = (Texture2D)Resources.Load(filename+frameSuffix);
				}
			}
		}
	}

	void Update(){
		if (!isupdate || renderer.enabled == false){
			return;
		}
		// A zero startTime marks the first animated frame, so the clock starts there.
		if( startTime == 0 ){
			startTime = Time.time ;
		}
		// Advances _textureMaxcount frames per second; for example, at 0.5 s the index is 15. The
		// modulo wraps the index, so the loop repeats every second.
		int index = (int)((Time.time - startTime) * _textureMaxcount);
		int mod = index % _textureMaxcount;
		if( mod >= 0 && mod < _textureMaxcount ){
			renderer.material.mainTexture = _texture[mod] ;
		}
	}
}
