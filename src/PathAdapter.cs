using UnityEngine;

/// <summary>
/// One shot of the action camera, from two paths set up in the scene: the camera runs along the
/// move path while its look target runs along the look path, over _sec seconds.
/// </summary>
public class PathAdapter : MonoBehaviour
{
	public iTweenPath _moveNodes;
	public iTweenPath _lookNodes;
	public GameObject _lookTarget;
	public float _sec = 10.0f;
	public iTween.EaseType _easeType = iTween.EaseType.linear;
	public iTween.LoopType _loopType = iTween.LoopType.none;
	/// <summary>
	/// The shot starts again when it ends.
	/// </summary>
	public bool _loop;

	public Vector3[] _movePath
	{
		get { return _moveNodes.nodes.ToArray(); }
	}

	public Vector3[] _lookPath
	{
		get { return _lookNodes.nodes.ToArray(); }
	}
}
