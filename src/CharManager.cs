/// <summary>
/// The characters of the event being played with the touch controls (3 pole vault, 4 freestyle,
/// 5 butterfly). A new manager comes with each event; the swim events get a SwimCharMgmt.
/// </summary>
public class CharManager
{
	protected static CharManager _instance;

	protected int _gameIndex;
	protected CharAsset _playerUserAsset;

	public static CharManager GetInstance()
	{
		if (_instance == null || _instance._gameIndex != BaseGame.gameIndex)
		{
			_instance = (BaseGame.gameIndex == (int)CM_GAMEINDEX.FREESTYLE || BaseGame.gameIndex == (int)CM_GAMEINDEX.BUTTERFLY) ? new SwimCharMgmt() : new CharManager();
			_instance._gameIndex = BaseGame.gameIndex;
		}
		return _instance;
	}

	/// <summary>
	/// The player's own character, on line BaseGame.myLineNumber.
	/// </summary>
	public CharAsset PlayerUserAsset
	{
		get
		{
			if (_playerUserAsset == null)
				_playerUserAsset = CreateCharAsset(BaseGame.myLineNumber);
			return _playerUserAsset;
		}
	}

	protected virtual CharAsset CreateCharAsset(int lineNumber)
	{
		return new CharAsset(lineNumber, new CharControl());
	}

	/// <summary>
	/// The player's race is over: his personal record shows and his character is in its end state.
	/// </summary>
	public void PlayerUserActivePersonRecord()
	{
		PlayerUserAsset.CharAssetState = ECharAssetState.EndState;
	}
}
