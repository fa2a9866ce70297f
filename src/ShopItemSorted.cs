using System.Collections.Generic;

/// <summary>
/// Orders a panel by the tables' list order, then by item key.
/// </summary>
public class ShopItemSorted : IComparer<ShopItem>
{
	public int Compare(ShopItem x, ShopItem y)
	{
		int ret = x.ShopItemDB.List_order.CompareTo(y.ShopItemDB.List_order);
		if (ret != 0)
			return ret;
		return x.ShopItemDB.Item_key_id.CompareTo(y.ShopItemDB.Item_key_id);
	}
}
