/*
 * Flies an arrow along an iTweenPath and scores it by the rings it touched. CreatPath picks the
 * inner or outer path object and rewrites its middle and end nodes toward the goal point. goArrow
 * resets the flags, finds the managers and starts a tween that feeds _percentage. FixedUpdate then
 * moves and spins the arrow until a goal trigger arrives, which scores the shot. If the path ends
 * with no goal trigger, the turn is reset instead. OnTriggerEnter records ring hits in
 * isCollision, and the score is the highest ring value hit.
 */
using UnityEngine;
using System.Collections;

public class obj_arrow_move : MonoBehaviour {
	// Manager
	private ArcManager _arcManager;
	private BgControl _bgControl;

	public int middle_x = 10;
	public int middle_y = 10;
	private iTweenPath _iTweenPath;
	
	private GameObject _arrow_prefab;
	private bool [] isCollision = new bool[11];
	private int [] ringScore = new int[11];
	
	public bool _isXten;
	
	private bool isGoal;
	private bool isReady;
	private bool isStop;
	private bool isTriggerEnter;
	private bool isXten;
	private float speed = 2f;
	private float _percentage;
	
	void Start()
	{
		if (BaseGame.sound == null)
		{
			BaseGame.sound = GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();
		}
		for (int i = 0; i < 10; i++)
		{
			// Indices 0 to 9 are worth 1 to 10; index 10, the X-ten ring, is also worth 10.
			ringScore[i] = i + 1;
		}
		
		ringScore[10] = 10;
	}
	
	public void SetPosition(Transform start, Transform middle, Transform end) {
	}
	
	public float DefaultSpeed()
	{
		speed = 2f;
		return speed;
	}
	
	public void SetSpeed(float _speed)
	{
		speed = _speed;
	}

	public void SetMiddlePos(int x, int y) {
		middle_x = x;
		middle_y = y;
	}
	
	public void goArrow()
	{
		_isXten = false;
		isGoal = false;
		isReady = true;
		Debug.Log("isReady=" + isReady);
		isStop = false;
		isTriggerEnter = false;
		isXten = false;
		// A fresh array clears the ring hits of the previous shot.
		isCollision = new bool[11];
		_percentage = 0;
		
		// Attached manager
		GameObject obj_manager = GameObject.Find( "ArcStarter" );
		
		// Needs an "ArcStarter" object with ArcMain; a missing object throws here.
		_arcManager = obj_manager.GetComponent< ArcMain >().getManager();

		// for Arrow FX
		_arrow_prefab = ObjectTools.findChild(gameObject, "obj_arc_arrow_Yup");

		// for background
		GameObject _obj = GameObject.Find("Game_BackGround");
		_bgControl = _obj.GetComponent< BgControl >();

		StartPercent();		
	}
	
	public void CreatPath(TARGET_TYPE type, Vector2 gole_pos) {
		// Create target path
		if (type == TARGET_TYPE.TARGET_TEN)
		{
			_iTweenPath = GameObject.Find("ap_target_in").GetComponent<iTweenPath>();
		}
		else if (type == TARGET_TYPE.TARGET_LEFT || type == TARGET_TYPE.TARGET_RIGHT)
		{
			_iTweenPath = GameObject.Find("ap_target_in").GetComponent<iTweenPath>();
		}
		else
		{
			_iTweenPath = GameObject.Find("ap_target_out").GetComponent<iTweenPath>();
		}
		if (type == TARGET_TYPE.TARGET_OUTSIDE_LEFT) 
		{
			// The middle node sits halfway along x and is lifted above the average height by 1.
			// For example, node 0 at (0, 0) and goal (4, 2) give x = 2 and y = 0 + 1 + 1 = 2. The
			// path component's nodes are edited in place, so later arrows start from these values.
			_iTweenPath.nodes[1] = new Vector3((_iTweenPath.nodes[0].x + gole_pos.x) / 2, (_iTweenPath.nodes[0].y + (_iTweenPath.nodes[0].y + gole_pos.y) / 2) + 1, _iTweenPath.nodes[1].z);
			// Outside-left shots end 0.4 units left of the goal point; outside-right shots end 0.4
			// units to the right.
			_iTweenPath.nodes[2] = new Vector3(gole_pos.x - 0.4f, gole_pos.y, _iTweenPath.nodes[2].z);
		}
		else if (type == TARGET_TYPE.TARGET_OUTSIDE_RIGHT) 
		{
			_iTweenPath.nodes[1] = new Vector3((_iTweenPath.nodes[0].x + gole_pos.x) / 2, (_iTweenPath.nodes[0].y + (_iTweenPath.nodes[0].y + gole_pos.y) / 2) + 1, _iTweenPath.nodes[1].z);
			_iTweenPath.nodes[2] = new Vector3(gole_pos.x + 0.4f, gole_pos.y, _iTweenPath.nodes[2].z);
		}
		else 
		{
			_iTweenPath.nodes[1] = new Vector3((_iTweenPath.nodes[0].x + gole_pos.x) / 2, (_iTweenPath.nodes[0].y + (_iTweenPath.nodes[0].y + gole_pos.y) / 2) + 1, _iTweenPath.nodes[1].z);
			_iTweenPath.nodes[2] = new Vector3(gole_pos.x, gole_pos.y, _iTweenPath.nodes[2].z);
		}
	}
	
	void StartPercent() 
	{
		// speed is used as the tween's duration in seconds, so a larger value gives a slower
		// flight; the default is 2.
		Hashtable hash = iTween.Hash("from", 0, "to", 1f, "time", speed, "onupdate", "UpdatePercent");
		iTween.ValueTo(gameObject, hash);
	}
	
	void UpdatePercent(float newValue) 
	{
		_percentage = newValue;
	}
	
	void UpdateToScore () 
	{
		int score = CalcScore();

		SetScore(score, isXten);
		
	}	
	
	private void SetScore(int score, bool isXten)
	{
		_bgControl.setScore(score, isXten);
		_isXten = isXten;
		ArcGame.setScore(score);
		
		// Update UI
		_arcManager.UpdateScore();
	}
	
	private int CalcScore()
	{
		int score = 0;
		// Only indices 0 to 9 are scanned, so an X-ten hit shows only through isXten. For example,
		// hits on rings 3 and 7 give a score of 7.
		for(int i = 0; i < 10; i++)
		{
			if (isCollision[i] && score < ringScore[i])
				score = ringScore[i];
		}
		return score;
	}
	
	private void NextTurn()
	{
		_arcManager.ResetTurn();
		ArrowShakeAnimation(false);
	}
	
	private GameObject FindChild( string _name ) {
		Transform playerBox = this.gameObject.GetComponent< Transform >(); 
		
		if (playerBox != null) 
		{
			return playerBox.Find(_name).gameObject;
		}

		return null;
	}
	
	private Vector3 GetQuadraticCoordinates(float t, Vector3 p0, Vector3 c0, Vector3 p1)
	{
		return (Mathf.Pow(1-t, 2) * p0) + (2*t*(1-t) * c0) + (Mathf.Pow(t, 2) * p1);
	}
	
	private void OnGoal () 
	{
		// Makes sure a goal is handled once per shot, even if both the wall and target_0 triggers
		// fire.
		if (isGoal)	return;

		isGoal = true;	
		isTriggerEnter = true;
		BaseGame.sound.Play_Sound_Second(CM_SOUND.SFX_ARC_TARGET, false);
		
		ArrowShakeAnimation(true);
		
		DisplayCollison();
	}
	
	private void ArrowShakeAnimation(bool isPlay)
	{
		ArcPlayerManager playerManager = _arcManager.getPlayerManager();

		// Does nothing if the player manager or the arrow child was not found.
		if (playerManager == null || _arrow_prefab == null)	return;
		
		GameObject target = ObjectTools.findChild(_arrow_prefab, "obj_arc_arrow_Yup");
		
		if (isPlay)
		{
			// Vibration
			Util.Play_Vibrate();

			// for Animation.
			playerManager.StartArrowAnimation(target);
		}
		else
		{
			// For animation.
			playerManager.StopArrowAnimation(target);
		}
	}
	
	private void SetData(int score, bool isXten)
	{
		_bgControl.setScoreData(score, isXten);
		if (isXten)
		{
			ArcGame.setScore(score);
		}
		else
		{
			ArcGame.setScore(score);
		}
	}
	
	private void DisplayCollison()
	{
		string report = string.Empty;
		for(int i = 0; i < isCollision.Length; i++)
		{
			if (isCollision[i])
			{
				report += ",1";
			}
			else
			{
				report += ",0";
			}
		}
	}
	
	private void OnTriggerEnter(Collider other) 
	{
		// Wall and target_0 end the flight. Any other tag only marks ring hits, and the arrow
		// keeps moving through them.
		if (other.tag.Equals("wall")) 
		{
			OnGoal();
		} 
		else if (other.tag.Equals("target_0"))
		{
			OnGoal();
		}
		else
		{
			string target;
			for(int i = 0; i < 11; i++)
			{
				if (i < 10)
				{
					target = "target_" + (i + 1).ToString();
				}
				else
				{
					target = "target_x10";
				}
				if (other.tag.Equals(target))
				{
					isCollision[i] = true;
					if (i == 10)
					{
						isXten = true;
					}
				}
			}
			DisplayCollison();
		}
	}
	
	private void FixedUpdate () {
		if (isReady && !isStop)
		{
			
			// A goal seen in the previous trigger step stops the arrow and scores it once.
			if (isTriggerEnter)
			{
				isStop = true;
				UpdateToScore();
			}
			else if ((_percentage) < 1)
			{
				transform.Rotate(Vector3.up * Time.deltaTime * 40);
				iTween.PutOnPath(gameObject, _iTweenPath.nodes.ToArray(), _percentage);
				
				// Aims at the point 0.05 further along the path, so the arrow faces its direction
				// of travel.
				Vector3 pos = iTween.PointOnPath(_iTweenPath.nodes.ToArray(), _percentage + 0.05f);
				transform.LookAt(pos);
			}
			else if (!isTriggerEnter)
			{
				isStop = true;
				NextTurn();
			}
		}
	}
}
