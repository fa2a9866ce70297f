using UnityEngine;

/// <summary>
/// The archery range's score board, on Game_BackGround: the last arrow's score, X for an X-ten.
/// </summary>
public class BgControl : MonoBehaviour
{
	public int score;
	public bool isXten;

	/// <summary>
	/// Keeps the arrow's score and shows it.
	/// </summary>
	public void setScore(int score, bool isXten)
	{
		setScoreData(score, isXten);
		Debug.Log("[BgControl] " + (isXten ? "X" : score.ToString()));
	}

	/// <summary>
	/// Keeps the arrow's score without showing it.
	/// </summary>
	public void setScoreData(int score, bool isXten)
	{
		this.score = score;
		this.isXten = isXten;
	}
}
