/*
 * Sets up the stadium scene. Local_Awake caches scene objects by name and must run before
 * Local_Start. Local_Start randomly picks the crowd size and the sky type, swaps the sky and cloud
 * textures, and switches lights, flags and 3D sound on or off. It also adds the crowd and
 * rail-camera components. The chosen stand type is shared through BaseGame.standType.
 * Set_ReStringRailCamera reruns the rail camera setup.
 */
using UnityEngine;

public class obj_background : MonoBehaviour 
{
	CM_GROUNDTYPE m_groundType;
	
	private GameObject obj_railcam;
	private GameObject obj_flag_point;
	private GameObject obj_night_light;
	private GameObject obj_camera_flash_point;
	private GameObject obj_standeffect;
	//=====================================================
	// Local_Awake
	//=====================================================
	public void Local_Awake()
	{
		obj_standeffect = GameObject.Find("bg_star_people") ;
		if(Application.loadedLevelName == "Athletics_triple"){
			// The triple jump scene names its rail camera object differently.
			obj_railcam = GameObject.Find("obj_railcam001") ;
		}
		else{
			obj_railcam = GameObject.Find("obj_railcam") ;
		}
		obj_flag_point = GameObject.Find("flag_point") ;
		obj_night_light = GameObject.Find("night_light") ;
		obj_camera_flash_point = GameObject.Find("camera_flash_point") ;
	}
	//=====================================================
	// Local_Start
	//=====================================================
	public void Local_Start()
	{
		// Picks one of the first three STARDIUM_STAND values. Single play turns NULL into LARGE,
		// and the tutorial and the main menu force NULL; later checks override earlier ones.
		BaseGame.standType = (STARDIUM_STAND)Random.Range(0,3);
		if( (BaseGame.gameMode == eGameMode.KGM_SINGLE_PLAY)&&
			(BaseGame.standType == STARDIUM_STAND.NULL) ){
			BaseGame.standType = STARDIUM_STAND.LARGE;
		}
		if(BaseGame.gameMode == eGameMode.KGM_TUTORIAL){
			BaseGame.standType = STARDIUM_STAND.NULL;
		}
		if(Application.loadedLevelName == "menu_main"){
			BaseGame.standType = STARDIUM_STAND.NULL;
		}


		// Range(0, 4) picks one of four ground types, which also indexes bgState, so the enum
		// order must match that array.
		m_groundType = (CM_GROUNDTYPE)Random.Range(0,4);
		if(Application.loadedLevelName == "menu_main"){
			m_groundType = CM_GROUNDTYPE.DAY;
		}

		GameObject sky;
		GameObject cloud;
		Texture2D skyTexture;
		Texture2D cloudTexture;
		string[] bgState = new string[] { "bg_sky_blue","bg_sky_night","bg_sky_gray","bg_sky_orange"};
		
		string skyfilename = "texture/stardium/" + bgState[(int)m_groundType];
		string cloudfilename = "texture/stardium/" + bgState[(int)m_groundType] + "_cloud" ;

		skyTexture = (Texture2D)Resources.Load(skyfilename);
		cloudTexture = (Texture2D)Resources.Load(cloudfilename);
		
		sky = GameObject.Find("sky");
		
		// DAY keeps the sky's existing textures. Other types assign through renderer.material,
		// which gives each object its own material instance, and set clouds sky_cloud_01 to
		// sky_cloud_08.
		if(m_groundType != CM_GROUNDTYPE.DAY){
			sky.renderer.material.mainTexture = skyTexture;
			for(int cloud_idx=1;cloud_idx<9;cloud_idx++){
				cloud = GameObject.Find("sky_cloud_0"+cloud_idx);
				cloud.renderer.material.mainTexture = cloudTexture;
			}
		}


		switch(m_groundType){
		case 	CM_GROUNDTYPE.NIGHT:
			obj_night_light.SetActiveRecursively(true);
			// Camera flashes appear at night only when there is a crowd.
			if(BaseGame.standType != STARDIUM_STAND.NULL){
				obj_camera_flash_point.SetActiveRecursively(true);
			}
			else{
				obj_camera_flash_point.SetActiveRecursively(false);
			}
			break;
		case 	CM_GROUNDTYPE.DAY:
		case 	CM_GROUNDTYPE.GRAY:
		case	CM_GROUNDTYPE.ORANGE:
			obj_night_light.SetActiveRecursively(false);
			obj_camera_flash_point.SetActiveRecursively(false);
			break;
		}

		// The component is added first so that Set_standType can be delivered to it right away.
		obj_standeffect.AddComponent("obj_standeffect");
		obj_standeffect.SendMessage("Set_standType",BaseGame.standType);
		// With no crowd, 3D sound and both flag groups are switched off; otherwise the flags also
		// get random speeds.
		if(BaseGame.standType == STARDIUM_STAND.NULL){
			Util.Set_3dSoundPlay(false);
			Set_standFlag_Active(false);
			obj_flag_point.SetActiveRecursively(false);
		}
		else{
			Util.Set_3dSoundPlay(true);
			Set_standFlag_Active(true);
			Display_Util.Set_standFlag_RamdomSpeed();
			obj_flag_point.SetActiveRecursively(true);
		}
		
		//陸上種目のみｶﾒﾗ動作
		if( (Application.loadedLevelName == "Athletics_100")||
			(Application.loadedLevelName == "Athletics_110")||
			(Application.loadedLevelName == "Athletics_triple") ){
			// Only these three track scenes get the moving camera; in other scenes the rail camera
			// object is given no component.
			obj_railcam.AddComponent("obj_railcam");
			obj_railcam.SendMessage("Init_railcamera");
		}
	}
	//=====================================================
	// Set_ReStringRailCamera
	//=====================================================
	public void Set_ReStringRailCamera()
	{
		// Relies on Local_Start having added the rail camera component, which happens only in the
		// track scenes.
		obj_railcam.SendMessage("Init_railcamera");
	}

	public void Set_standFlag_Active(bool _active){
		// Looked up on each call rather than cached; if the object is missing, the call does
		// nothing.
		GameObject obj_flag_point_stand = GameObject.Find("flag_point_stand");
		if(obj_flag_point_stand != null){
			obj_flag_point_stand.SetActiveRecursively(_active);
		}
	}

}
