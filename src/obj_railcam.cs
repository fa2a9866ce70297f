using UnityEngine;

/// <summary>
/// The camera on the rail beside the track (the athletics events): it slides along the rail, level
/// with the player's runner.
/// </summary>
public class obj_railcam : MonoBehaviour
{
	private Vector3 _startPos;
	private Transform _runner;

	void Awake()
	{
		_startPos = transform.position;
	}

	/// <summary>
	/// Back to the start of the rail, following the player's runner (again on a restart).
	/// </summary>
	public void Init_railcamera()
	{
		transform.position = _startPos;
		_runner = BaseGame.humanObj[BaseGame.myLineNumber]._body.transform;
	}

	void LateUpdate()
	{
		if (_runner == null) return;
		Vector3 pos = transform.position;
		pos.x = _runner.position.x;
		transform.position = pos;
	}
}
