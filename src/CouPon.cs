/*
 * Data for one coupon; its localized name sits in a CouponLocal.
 */
using System;

public class CouPon
{
	public long coupon_id;
	public long partner_id;
	public long cnt;
	public DateTime start_dt;
	public DateTime end_dt;
	public string type;
	public long gold;
	public long item_id;
	/// <summary>
	/// Starts null, since the constructor creates none.
	/// </summary>
	public CouponLocal local;

	public CouPon() { }
}
