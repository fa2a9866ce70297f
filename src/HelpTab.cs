/*
 * Maps each help screen type to the sprite atlas paths it needs, and loads or unloads them through
 * MaterialLoader. Slot 0 of every list is the shared window atlas.
 */
using UnityEngine;

public class HelpTab : MonoBehaviour
{
	public enum HelpType
	{
		HELP_MAIN,
		HELP_100M,
		HELP_110M,
		HELP_TRIPLE,
		HELP_POLE,
		HELP_BUTTERFLY,
		HELP_FREESTYLE,
		HELP_DOUBLE,
		HELP_INDIVIDUAL,
		HELP_KAYAK
	}
	
	public	HelpType	_helpType;
	
	/// <summary>
	/// The main help screen keeps its atlases when destroyed; every other screen releases them
	/// here.
	/// </summary>
	void	OnDestroy()
	{
		if ( _helpType != HelpType.HELP_MAIN )
			Unload();
	}
	
	private	string[]	GetPaths()
	{
		string[] paths = null;
		
		switch ( _helpType )
		{
		case HelpType.HELP_MAIN:
			paths = new string[2];
			paths[0] = "Sprite Atlases/Help/help window";
			paths[1] = "Sprite Atlases/Help/help main menu 0";
			return paths;
		case HelpType.HELP_100M :
			paths = new string[2];
			paths[0] = "Sprite Atlases/Help/help window";
			paths[1] = "Sprite Atlases/Help/help 100m 0";
			return paths;
		case HelpType.HELP_110M:
			paths = new string[3];
			paths[0] = "Sprite Atlases/Help/help window";
			paths[1] = "Sprite Atlases/Help/help 110m 0";
			// The hurdle screen also uses the second 100m atlas.
			paths[2] = "Sprite Atlases/Help/help 100m 1";
			return paths;
		case HelpType.HELP_TRIPLE:
			paths = new string[3];
			paths[0] = "Sprite Atlases/Help/help window";
			paths[1] = "Sprite Atlases/Help/help triple jump 0";
			paths[2] = "Sprite Atlases/Help/help triple jump 1";
			return paths;
		case HelpType.HELP_POLE:
			paths = new string[3];
			paths[0] = "Sprite Atlases/Help/help window";
			paths[1] = "Sprite Atlases/Help/help pole jump 0";
			paths[2] = "Sprite Atlases/Help/help pole jump 1";
			return paths;
		case HelpType.HELP_BUTTERFLY:
			paths = new string[4];
			paths[0] = "Sprite Atlases/Help/help window";
			paths[1] = "Sprite Atlases/Help/help butterfly 0";
			paths[2] = "Sprite Atlases/Help/help butterfly 1";
			paths[3] = "Sprite Atlases/Help/help butterfly 2";
			return paths;
		case HelpType.HELP_FREESTYLE:
			paths = new string[4];
			paths[0] = "Sprite Atlases/Help/help window";
			paths[1] = "Sprite Atlases/Help/help freestyle 0";
			paths[2] = "Sprite Atlases/Help/help freestyle 1";
			paths[3] = "Sprite Atlases/Help/help freestyle 2";
			return paths;
		case HelpType.HELP_DOUBLE:
			paths = new string[3];
			paths[0] = "Sprite Atlases/Help/help window";
			paths[1] = "Sprite Atlases/Help/help double 0";
			paths[2] = "Sprite Atlases/Help/help double 1";
			return paths;
		case HelpType.HELP_INDIVIDUAL:
			paths = new string[2];
			paths[0] = "Sprite Atlases/Help/help window";
			paths[1] = "Sprite Atlases/Help/help individual 0";
			return paths;
		case HelpType.HELP_KAYAK:
			paths = new string[2];
			paths[0] = "Sprite Atlases/Help/help window";
			paths[1] = "Sprite Atlases/Help/help kayak 0";
			return paths;
		}
		
		return paths;
	}
	
   public	void	Load()
   {
		// The main screen passes the menu_cmd object and a name to MaterialLoader; other screens
		// pass none.
		if ( _helpType == HelpType.HELP_MAIN )
			MaterialLoader.Load (GetPaths(), GameObject.Find("menu_cmd"), "set_btn_help", 0.0f, false );
		else	
			MaterialLoader.Load (GetPaths(), null, string.Empty, 0.0f, false );		
	}
	
	public	void	Unload()
	{
		// The main screen's atlases unload after 3 seconds, all others after 0.3.
		float delay = 0.3f;
		
		if ( _helpType == HelpType.HELP_MAIN )
			delay = 3;
		
		string[] paths = GetPaths();
		// The shared window atlas in slot 0 is never unloaded here.
		paths[0] = string.Empty;
		
		// 도움말 메인과 본종목의 도움말을 번갈아 보기때문에 가끔 메인메뉴로 왔을때 도움말 배경이 언로드 되었을수 있음.
		if ( Application.loadedLevelName == "menu_main" )
		{
			// In the main menu scene, the window and main-menu atlases are also kept, so only the
			// sport's own atlases are released.
			for(int ii=0;ii<paths.Length;ii++)
			{
				if( paths[ii] == "Sprite Atlases/Help/help window" )
					paths[ii] = string.Empty;
				else if ( paths[ii] == "Sprite Atlases/Help/help main menu 0" )
					paths[ii] = string.Empty;
			}						
		}	
		
		// Blanked entries stay in the array, so MaterialLoader receives them as empty strings.
		MaterialLoader.Unload( paths, delay );
	}
}
