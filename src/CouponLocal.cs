/// <summary>
/// One coupon's name in one language, carrying that coupon's coupon_id.
/// </summary>
public class CouponLocal
{
	public long coupon_id;
	public string lang;
	public string name;

	public CouponLocal() { }
}
