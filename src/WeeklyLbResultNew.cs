/*
 * Holds one WeeklyLbNew entry in rank beside a list of them in ranks.
 */
using System.Collections.Generic;

public class WeeklyLbResultNew
{
	public WeeklyLbNew rank;
	public List<WeeklyLbNew> ranks;

	public WeeklyLbResultNew() { }
}
