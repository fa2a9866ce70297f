/// <summary>
/// The events, numbered as BaseGame.gameIndex numbers them.
/// </summary>
public enum CM_EVENT
{
	SPRINT_1,				// 100m
	SPRINT_2,				// 110m hurdles
	ATHLETICS_TRIPLE_JUMP,
	ATHLETICS_POLE_VAULT,
	SWIM_MEDLEY_FREESTYLE,
	SWIM_MEDLEY_BUTTERFLY,
	KAYAK_SINGLES,
	BEACH_VOLLEY,			// the double-trap event
	ARCHERY,
}
