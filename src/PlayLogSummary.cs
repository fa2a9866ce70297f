/// <summary>
/// Plain data row for one character and game: first_cnt to fifth_cnt, plus total_cnt.
/// </summary>
public class PlayLogSummary
{
	public long character_id;
	public string game_id;
	public long first_cnt;
	public long second_cnt;
	public long third_cnt;
	public long fourth_cnt;
	public long fifth_cnt;
	public long total_cnt;

	public PlayLogSummary() { }
}
