using UnityEngine;

/// <summary>
/// A character of the game: its record (BaseChar) and, once created, the body that stands in the
/// scene.
/// </summary>
public class playerObject
{
	public BaseChar _playerAttrs;
	public GameObject _body;

	public playerObject()
	{
		_playerAttrs = new BaseChar();
		_body = null;
	}
}
