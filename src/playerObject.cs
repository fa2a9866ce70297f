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

	/// <summary>
	/// Makes the character's body, a placeholder object of that name with its Animation (the same
	/// for every kind of event); isRandom first gives the character a random outfit.
	/// </summary>
	public void create(string name, bool isRandom, EN_GAMETYPE gameType)
	{
		if (isRandom)
			_playerAttrs.RandomWear();
		_body = new GameObject(name);
		_body.AddComponent<Animation>();
	}

	/// <summary>
	/// Takes the body out of the scene.
	/// </summary>
	public void Clear()
	{
		if (_body != null)
			Object.Destroy(_body);
		_body = null;
	}
}
