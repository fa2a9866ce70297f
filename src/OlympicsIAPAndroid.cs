using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The Google Play side of the shop (on "OlympicsIAPAndroid", kept across scenes): buys an item's
/// in-app product through the device's store; on the store's answer the shop grants the item
/// (ShopItemMgmt.PurchaseSuccessfulPopup), or the player is told it was not bought. A restore
/// grants again the bought non-consumables the game has lost.
/// </summary>
public class OlympicsIAPAndroid : MonoBehaviour
{
	protected Dictionary<string, int> _purchaseItemKeyIDs = new Dictionary<string, int>();

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void purchaseIAP(string inappId, int itemKeyId)
	{
		_purchaseItemKeyIDs[inappId] = itemKeyId;
		InAppStore.purchase(gameObject.name, inappId);
	}

	public void restoreTransactionsIAP()
	{
		InAppStore.restoreTransactions(gameObject.name);
	}

	void purchaseSucceeded(string productId)
	{
		int itemKeyID;
		if (_purchaseItemKeyIDs.TryGetValue(productId, out itemKeyID))
		{
			_purchaseItemKeyIDs.Remove(productId);
			ShopItemMgmt.Instance.PurchaseSuccessfulPopup(ShopItemMgmt.Instance.GetShopItem(itemKeyID));
		}
	}

	void purchaseFailed(string productId)
	{
		_purchaseItemKeyIDs.Remove(productId);
		PopupMgmt.Instance.OpenNoticePopup("4041");
	}

	void purchaseRestored(string productId)
	{
		int itemKeyID;
		if (ShopItemMgmt.Instance.IsProductIdNonConsumableItem(productId, out itemKeyID) &&
			!ShopItemMgmt.Instance.IsPurchaseNonConsumableItem(itemKeyID))
		{
			ShopItemMgmt.Instance.PurchaseSuccessfulPopup(ShopItemMgmt.Instance.GetShopItem(itemKeyID), false);
		}
	}
}
