/*
 * Holds a single CharacterLb in rank and a list of them in ranks.
 */
using System.Collections.Generic;

public class CharacterLbResult
{
	public CharacterLb rank;
	public List<CharacterLb> ranks;

	public CharacterLbResult() { }
}
