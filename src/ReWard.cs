using System;

public class ReWard
{
	public long reward_id;
	public string local_cd;
	public string reward_type;
	public long total_cnt;
	public long used_cnt;
	public string user_type;
	public long member_id;
	public string type;
	public string status;
	public DateTime give_dt;
	public long gold;
	public long item_id;
	public ReWardLocal local;

	/// <summary>
	/// The parser fills the nested parts in place, so they are created here.
	/// </summary>
	public ReWard()
	{
		local = new ReWardLocal();
	}
}

public class ReWardLocal
{
	public long reward_id;
	public string lang;
	public string name;

	public ReWardLocal() { }
}
