/*
 * Adjusts the camera size and UI object positions and scales in Awake, for screens whose size is
 * not a multiple of 480 by 320. Each scene has its own set of values. Within a scene, the code
 * mostly chooses among three cases: width a multiple of 854; width and height multiples of 1024
 * and 600; or anything else. Objects are found by name and must exist in the scene that handles
 * them.
 */
using UnityEngine;

public class IpadGUICamera : MonoBehaviour {

	// Use this for initialization
	private void	Awake()
	{
		// Example: 960×640 gives remainders 0 and 0, so the scene stays as authored; 1280×720
		// gives 320 and 80, so the code goes on to the adjustments.
		if( Screen.width % 480 == 0 &&
			Screen.height % 320 == 0 )
			return;
		
		UIManager uiManager = this.gameObject.GetComponent<UIManager>();
		if ( Application.loadedLevelName == "ci" )
		{
			GameObject obj = GameObject.Find("pp_ci_text");
			if( Screen.width % 854 == 0 )
			{
				obj.transform.localScale = new Vector3(1.2f,1.2f,1f);
			}
			else if( Screen.width % 1024 == 0 && Screen.height % 600 == 0 )
			{
				obj.transform.localScale = new Vector3(1.14f,1.14f,1f);
			}
			else
			{
				obj.transform.localScale = new Vector3(1.12f,1.12f,1f);
			}
		}
		else if( Application.loadedLevelName == "Title" )
		{
			// A larger orthographic size shows more of the scene; the loading panel is raised only
			// in the first two cases.
			if( Screen.width % 854 == 0 )
			{
				uiManager.rayCamera.orthographicSize = 8.7f;
				GameObject obj = GameObject.Find("title_loading_panel");
				obj.transform.localPosition = new Vector3(obj.transform.localPosition.x,0.88f,obj.transform.localPosition.z);
			}
			else if( Screen.width % 1024 == 0 && Screen.height % 600 == 0 )
			{
				uiManager.rayCamera.orthographicSize = 9.0f;
				GameObject obj = GameObject.Find("title_loading_panel");
				obj.transform.localPosition = new Vector3(obj.transform.localPosition.x,0.66f,obj.transform.localPosition.z);
			}
			else
			{
				uiManager.rayCamera.orthographicSize = 9.3f;
			}
		}
		else if( Application.loadedLevelName == "menu_main" )
		{	
			// World point of the camera's bottom-left viewport corner; only its x is used, to pin
			// the top bar to the left edge.
			Vector3 leftRayCamera = uiManager.rayCamera.ViewportToWorldPoint(new Vector3(0, 0, 0));
			
			GameObject obj = GameObject.Find("02_bottom_bar");
			Vector3 olocalpos = obj.transform.localPosition;
			if( Screen.width % 1024 == 0 && Screen.height % 600 == 0 )
			{
				obj.transform.localPosition = new Vector3(olocalpos.x,-8.72f,olocalpos.z);
			}
			else
			{
				obj.transform.localPosition = new Vector3(olocalpos.x,-8.71f,olocalpos.z);
			}
			
			obj = GameObject.Find("01_top_bar");
			olocalpos = obj.transform.localPosition;
			Vector3 origin = obj.transform.position;
			// World x minus local x is the parent's offset. Subtracting it puts the bar's world x
			// on the left edge when the parent is neither rotated nor scaled.
			obj.transform.localPosition = new Vector3(leftRayCamera.x-(origin.x-olocalpos.x),
												0.0f,
												olocalpos.z);
			
			obj = GameObject.Find("barButtons");
			olocalpos = obj.transform.localPosition;
			obj.transform.localPosition = new Vector3(olocalpos.x,3.65f,olocalpos.z);
			
			obj = GameObject.Find("01_helptitle");
			olocalpos = obj.transform.localPosition;
			origin = obj.transform.position;
			// Default title position, kept for any width the switch below does not list.
			obj.transform.localPosition = new Vector3(-12.3f,3.3f,olocalpos.z);
			
			switch(Screen.width)
			{
			case 800:
				obj.transform.localPosition = new Vector3(-12.3f,3.3f,olocalpos.z);
				break;
			case 854:
				obj.transform.localPosition = new Vector3(-13.38f,3.3f,olocalpos.z);
				break;
			case 960:
				obj.transform.localPosition = new Vector3(-13.43246f,3.3f,olocalpos.z);
				break;
			case 1024:
				obj.transform.localPosition = new Vector3(-12.63947f,3.3f,olocalpos.z);
				break;
			case 1280:
				// At width 1280 the choice uses the display resolution's height, not the window's.
				if(Screen.currentResolution.height == 720)
					obj.transform.localPosition = new Vector3(-13.43246f,3.3f,olocalpos.z);
				else
					obj.transform.localPosition = new Vector3(-11.6788f,3.3f,olocalpos.z);
				break;
			}
			
			obj = GameObject.Find("LockerBG");
			if( Screen.width % 1024 == 0 && Screen.height % 600 == 0 )
			{
				obj.transform.localScale = new Vector3(1.3f,1.3f,1f);
			}
			else
			{
				obj.transform.localScale = new Vector3(1.2f,1.2f,1f);
			}
			
			obj = GameObject.Find("ShopBG");
			if( Screen.width % 1024 == 0 && Screen.height % 600 == 0 )
			{
				obj.transform.localScale = new Vector3(1.3f,1.3f,1f);
			}
			else
			{
				obj.transform.localScale = new Vector3(1.2f,1.2f,1f);
			}
			
			// 트로피 씬 창
			obj = GameObject.Find("UI_Manager/UI trophy_root/trophy_bg_pannel/00_BackGround");
			if( Screen.width % 1024 == 0 && Screen.height % 600 == 0 )
			{
				obj.transform.localScale = new Vector3(1.3f,1.3f,1f);
			}
			else
			{
				obj.transform.localScale = new Vector3(0.93f,0.93f,1f);
			}
		}
		else if( Application.loadedLevelName == "Loading_Scenes" )
		{
			GameObject obj = GameObject.Find("00_BackGround");
			if( Screen.width % 854 == 0 )
			{
				obj.transform.localScale = new Vector3(0.039f,0.032f,1f);
			}
			else if( Screen.width % 1024 == 0 && Screen.height % 600 == 0 )
			{
				obj.transform.localScale = new Vector3(0.0357f,0.032f,1f);
			}
			else
			{
				obj.transform.localScale = new Vector3(0.0347f,0.032f,1f);
			}
			
			// The loading image and text get the same fixed positions on every screen size that
			// reaches this branch.
			obj = GameObject.Find("04_loadimg_img");
			Vector3 olocalpos = obj.transform.localPosition;
			obj.transform.localPosition = new Vector3(13.32f, -7.71f, olocalpos.z);
			
			obj = GameObject.Find("05_loadtext_img");
			olocalpos = obj.transform.localPosition;
			obj.transform.localPosition = new Vector3(13.32f, -9.320417f, olocalpos.z);
		}
		else if( Application.loadedLevelName == "AddCharacter" )
		{
			GameObject obj = GameObject.Find("0_top");
			Vector3 olocalpos = obj.transform.localPosition;
			obj.transform.localPosition = new Vector3(olocalpos.x,8.378f,olocalpos.z);
			
			if( Screen.width % 854 == 0 )
			{
				obj.transform.localScale = new Vector3(0.038f,0.038f,1f);
			}
			else if( Screen.width % 1024 == 0 && Screen.height % 600 == 0 )
			{
				obj.transform.localScale = new Vector3(0.036f,0.036f,1f);
			}
			else
			{
				obj.transform.localScale = new Vector3(0.0348f,0.0348f,1f);
			}
			
			obj = GameObject.Find("0_bg");
			if( Screen.width % 1024 == 0 && Screen.height % 600 == 0 )
			{
				obj.transform.localScale = new Vector3(1.19f,1f,1f);
			}
			else
			{
				obj.transform.localScale = new Vector3(1.21f,1f,1f);
			}
		}
		else
		{
			// Any other scene only rescales the result fade prefab, and only if it is present.
			GameObject result_fade_prefab = GameObject.Find("UI_Result_Fade_Prefab");
			if(result_fade_prefab != null)
			{
				if( Screen.width % 854 == 0 )
				{
					result_fade_prefab.transform.localScale = new Vector3(0.85f,0.85f,1f);
				}
				else
				{
					result_fade_prefab.transform.localScale = new Vector3(0.8f,0.8f,1f);
				}
			}
			
		}
	}
}
