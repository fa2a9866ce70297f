/*
 * Defines the score table of one line: dtrapInfo holds four dtrapSet entries, and each set holds
 * five dtrapTurn records and a score. initDefault runs at construction and from
 * DtrapGameState.gameInit. It gives every turn 0 thrown of 2 clays, a 0.5 s fire delay and
 * position 0, replacing dtrapSet's own zero defaults.
 */
using UnityEngine;

public class dtrapTurn {
	public int thisCntClay;
	public int maxCntClay;
	public float delayDiffFire;
	public int position;
	
	public dtrapTurn() {
		thisCntClay = 0;
		maxCntClay = 0;
		delayDiffFire = 1.0f;
		position = 0; 
	}
	
	/// <summary>
	/// Clays still to throw in the turn; with the defaults this is 2 - 0 = 2.
	/// </summary>
	public int leftClay() {
		return maxCntClay - thisCntClay;		
	}
}

public class dtrapSet {
	private dtrapTurn[] _turn;
	public int maxTurn = 5;
	protected int score;
	
	public dtrapSet() {
		// The array size comes from maxTurn when the set is built; a later change to maxTurn makes
		// the loops index past the array.
		_turn = new dtrapTurn[maxTurn];
		score = 0;
		for (int i = 0; i < maxTurn; i++)
		{
			_turn[i] = new dtrapTurn();
			this.setTurn(i, 0, 0, 1.0f, 0); // init default
		}
	}

	public int Score { get {return score; } set {score = value; } }
	
	public dtrapTurn getTurn(int turn) { 
		return _turn[turn]; 
	}
	
	public void setTurn(int idx, int thisClay, int maxClay, float delay, int position) {
		_turn[idx].thisCntClay = thisClay;
		_turn[idx].maxCntClay = maxClay;
		_turn[idx].delayDiffFire = delay;
		_turn[idx].position = position; 
	}
	
	/// <summary>
	/// Adds up the planned maxCntClay values, not the thrown counts; with the defaults this is 5 ×
	/// 2 = 10.
	/// </summary>
	public int getTotalClay() {
		int totalClay = 0;
		for (int i = 0; i < maxTurn; i++) {
			totalClay += _turn[i].maxCntClay;
		}
		
		return totalClay;
	}
}

public class dtrapInfo {
	public dtrapSet[] infoSets;
	private const int MAX_SET = 4;
	
	public dtrapInfo() {
		infoSets = new dtrapSet[MAX_SET];
		for (int i = 0; i < MAX_SET; i++) {
			infoSets[i] = new dtrapSet();
		}
		this.initDefault();
	}

	public int maxSet() {
		return MAX_SET;
	}
	
	public dtrapSet getSet(int nSet) {
		// Returns null for indices past the last set; a negative index still reaches the array and
		// throws.
		if (nSet >= MAX_SET)
		{
			return null;
		}
		return infoSets[nSet];
	}
	
	public void initDefault() { 
		for (int nSet = 0; nSet < MAX_SET; nSet++) {
			infoSets[nSet].Score = 0;
			for(int nTurn = 0; nTurn < infoSets[nSet].maxTurn; nTurn++) {
				infoSets[nSet].setTurn(nTurn, 0, 2, 0.5f, 0);
			}
		}
	}
}
