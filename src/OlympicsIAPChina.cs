using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The China Mobile side of the shop (on "OlympicsIAPChina", kept across scenes): buys an item's
/// product through the device's store; on the store's answer the shop grants the item, or the
/// player is told it was not bought.
/// </summary>
public class OlympicsIAPChina : MonoBehaviour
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
}
