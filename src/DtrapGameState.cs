/*
 * Holds the shared round state: the game state, one score table per line (four sets of five
 * turns), the bullet count, a cooldown timestamp and the clays left in the current set. nowSet and
 * nowTurn are shared by all five lines. Because of this, nextTurn moves every line forward, and
 * the turn and score accessors all read the current set. gameInit resets the counters and tables
 * before a game.
 */
using UnityEngine;

/*
 * Set of game state for DTRAP
 */
public class DtrapGameState {

	public GGameState		state;
	public GGameState		tmp_state;
	public dtrapInfo[]		info;
	public int				nowSet;
	public int				nowTurn;
	public int				remainedBullet;
	public float			lastCoolTime;

	// save in real time...
	public int				_left_set_clay;
	public int				_max_set_clay = 10;
	
	public DtrapGameState()
	{
		// Logs before state is assigned, so the message shows the enum's default value.
		Debug.Log("[DtrapGameState] DTRAP state = " + state);

		state = tmp_state = GGameState.EMPTY;
		// Five lines, matching the loops in gameInit.
		info = new dtrapInfo[5];
		
		for (int i = 0; i < 5; i++) 
		{
			info[i] = new dtrapInfo();
		}
		
		_left_set_clay = _max_set_clay;
	}
	
	public void bullerIsReloaded() {
		remainedBullet = 10;
	}
	
	public int bullerIsAdd(int count) {
		return remainedBullet += count;
	}
	
	public int getRemainedBullet()	{
		return remainedBullet;
	}

	public bool isPassedCooltime(float myMnd) {
		float nowTime = Time.time;
		
		// Returns true and restarts the timer only when at least myMnd seconds have passed since
		// the last success; for example, lastCoolTime 3.0 and myMnd 0.5 give false at time 3.4 and
		// true at 3.5.
		if (nowTime - lastCoolTime < myMnd) return false;
		else {
			lastCoolTime = nowTime;
			return true;
		}
	}

	public int getSetLeftClay(int line_)
	{
		// The line argument is not read: one clay counter serves every line.
		return _left_set_clay;
	}
	
	public void gameInit() {
		BaseGame.setNumber = nowSet = 0;

		_left_set_clay = _max_set_clay;
		for (int i = 0; i < 5; i++) {  // 5 line
			info[i].initDefault();
		}
		
		nowTurn = 0;
	}
	
	public dtrapTurn getInfoTurn(int lineNum) { 
		return info[lineNum].infoSets[nowSet].getTurn(nowTurn);
	}
	
	public int getTotalClayForSet(int lineNum) {
		return info[lineNum].infoSets[nowSet].getTotalClay();
	}

	public DT_RET_NEXTTURN nextTurn(int lineNum) {
		// Turns run from 0 to 4 in each set. After turn 4, play moves to the next set with the
		// turn and clay count reset. At nowSet 3 with four sets, it returns RET_END_GAME_SET and
		// nothing changes.
		if (nowTurn >= 4)
		{
			if (nowSet < 0 || nowSet >= info[lineNum].maxSet() - 1)
			{
				return DT_RET_NEXTTURN.RET_END_GAME_SET; 	
			}
			nowSet = nowSet + 1;
			BaseGame.setNumber = nowSet;

			nowTurn = 0;

			_left_set_clay = _max_set_clay;
			
			return DT_RET_NEXTTURN.RET_NEXT_IS_SET;
		}
		else
		{
			nowTurn = nowTurn + 1;
			return DT_RET_NEXTTURN.RET_TURN_IS_NEXT;
		}
	}

	public int getTotalScore(int lineNum) {
		int totalScore = 0;
		for( int i=0; i< info[lineNum].maxSet(); ++i)  {
			totalScore += info[lineNum].infoSets[i].Score;
		}
		return totalScore;
	}

	public int getSetScore(int lineNum, int setNo) {
		return info[lineNum].infoSets[setNo].Score;
	}

	public int getSetScore(int lineNum) {
		return info[lineNum].infoSets[nowSet].Score;
	}
	
	public void addSetScore(int lineNum, int score) {
		info[lineNum].infoSets[nowSet].Score += score;
	}
	
	/// <summary>
	/// Sums the planned clays over all four sets; after initDefault this is 4 × 5 × 2 = 40.
	/// </summary>
	public int TotalCountForCaly(int lineNum) {
		int cnt = 0;
		for (int i = 0; i < info[lineNum].maxSet(); i++) {
			cnt += info[lineNum].infoSets[i].getTotalClay();
		}

		return cnt;
	}
	
	public int DecClay()
	{
		// Stops at 0: a set never throws more clays than it holds.
		if (_left_set_clay <= 0)
		{
			return 0;
		}
		else
		{
			return --_left_set_clay;
		}
	}
}
