/// <summary>
/// One item of the catalogue: its table row, where the shop lists it, and how many the player
/// holds.
/// </summary>
public class ShopItem
{
	protected CommonVariables.Common_ShopItemRow _shopItemDB = null;

	public ENWItemType NWItemType;
	public EItemPanelType UIPanelType = EItemPanelType.None;
	public ENWItemWearType WearItemType = ENWItemWearType.None;
	public ECurrencyType CurrencyType = ECurrencyType.WWW;
	public float PriceOrg;
	/// <summary>The copies the player holds.</summary>
	public int MemberItemAccumulated;
	/// <summary>The equip toggle of the item's row in the locker list last built (0 free, 1 worn, 2 worn by others).</summary>
	public UIStateToggleBtn Temp_ListContaineEquipTBtn = null;

	public CommonVariables.Common_ShopItemRow ShopItemDB
	{
		get { return _shopItemDB; }
	}

	/// <summary>
	/// Keeps the row; stars ("WWW") or money by its currency column, and its price.
	/// </summary>
	public void SetShopItemDB(CommonVariables.Common_ShopItemRow row)
	{
		_shopItemDB = row;
		CurrencyType = row.Currency_type.Equals("WWW") ? ECurrencyType.WWW : ECurrencyType.USD;
		PriceOrg = row.Price_org;
	}

	/// <summary>
	/// The copies one purchase gives: a consumable's pack size, one of anything else.
	/// </summary>
	public int GetShopAccumulated()
	{
		CommonVariables.ShopItemRow_Consume consume = _shopItemDB as CommonVariables.ShopItemRow_Consume;
		if (consume != null)
			return consume.Product_Amount;
		return 1;
	}
}
