/*
 * Spawns five random run-type characters in a row and spins them every frame; the random button
 * rebuilds only the first one, clearing its old body before creating the new one.
 */
using UnityEngine;

public class characterLoader : MonoBehaviour {

	playerObject[] _humanObj = new playerObject[5] ;

	void Start () {
		for(int cnt=0;cnt<5;cnt++){
			_humanObj[cnt] = new playerObject();
			_humanObj[cnt].create("random"+cnt,true, EN_GAMETYPE.EN_RUN);
			// x = -1.3 + cnt * 0.7 places the bodies at -1.3, -0.6, 0.1, 0.8 and 1.5.
			_humanObj[cnt]._body.transform.position = new Vector3(-1.3f+cnt*0.7f,0f,0f);
		}
	}

	void Update () {
		for(int cnt=0;cnt<5;cnt++){
			// Scaling by deltaTime makes each character turn 30 degrees per second whatever the
			// frame rate.
			_humanObj[cnt]._body.transform.Rotate(new Vector3(0f,30f*Time.deltaTime,0f));
		}
	}

	void onPressed_back()
	{
		Application.LoadLevel("menu_lockerroom");
	}

	void onPressed_random()
	{
		_humanObj[0].Clear();
		_humanObj[0] = new playerObject();
		_humanObj[0].create("random",true, EN_GAMETYPE.EN_RUN);
		_humanObj[0]._body.transform.position = new Vector3(-1.3f,0f,0f);
	}
}
