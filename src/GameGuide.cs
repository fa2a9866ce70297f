/*
 * When the saved isguide flag is false, hides the guide. In pole jump, butterfly, freestyle or the
 * Polejump/Swimming scenes, only the renderers are disabled; elsewhere the whole object is
 * deactivated.
 */
using UnityEngine;

public class GameGuide : MonoBehaviour
{
	void Awake()
	{
		if(GameSaveLoad.instance.Get_Data().isguide == false) {

			// minigame1, 4
			if( BaseGame.gameIndex == (int)CM_GAMEINDEX.POLEJUMP || Application.loadedLevelName == "Polejump" ||
				BaseGame.gameIndex == (int)CM_GAMEINDEX.BUTTERFLY || BaseGame.gameIndex == (int)CM_GAMEINDEX.FREESTYLE || Application.loadedLevelName == "Swimming" )
			{
				this.gameObject.GetComponent<Renderer>().enabled = false;
				// Only direct children are covered here, and the object stays active.
				for (int i=0, max=gameObject.transform.GetChildCount(); i<max; ++i)
				{
					Renderer render;
					render = this.gameObject.transform.GetChild(i).GetComponent<Renderer>();
					if (render != null)
						render.enabled = false;
				}
			}
			else 
				gameObject.SetActiveRecursively(false);
			

		}
	}
}
