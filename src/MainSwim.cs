using UnityEngine;

/// <summary>
/// The swimming event's main script, on "SwimMain". It keeps the stroke in play, taken from the
/// event's index when the scene starts (5 is butterfly, the rest freestyle).
/// </summary>
public class MainSwim : MonoBehaviour
{
	public enum ESwimGameType
	{
		Butterfly,
		Freestyle,
	}

	private ESwimGameType _swimGameType;

	public ESwimGameType SwimGameType
	{
		get { return _swimGameType; }
	}

	void Awake()
	{
		Util.Create_LineUpBodies();
		_swimGameType = BaseGame.gameIndex == (int)CM_EVENT.SWIM_MEDLEY_BUTTERFLY ? ESwimGameType.Butterfly : ESwimGameType.Freestyle;
	}
}
