using System.Collections.Generic;
using System.IO;

/// <summary>
/// One character's outfit: one worn item per place (a wear type in one event's panel; hair, face
/// and make-up are one place whatever the panel), and the hair and face the character was made
/// with, which come back when a bought one is taken away.
/// </summary>
public class SlotWearMemberItem
{
	protected Dictionary<int, ShopItem> _wearItems = new Dictionary<int, ShopItem>();
	protected ShopItem _hairShopItemLink = null;
	protected ShopItem _faceShopItemLink = null;

	public ShopItem HAIR_ShopItemLink
	{
		get { return _hairShopItemLink; }
	}

	public ShopItem FACE_ShopItemLink
	{
		get { return _faceShopItemLink; }
	}

	protected static int WearPlace(EItemPanelType panelType, ENWItemWearType wearType)
	{
		if (wearType == ENWItemWearType.HAIR || wearType == ENWItemWearType.FACE || wearType == ENWItemWearType.MAKE_UP)
			panelType = EItemPanelType.None;
		return (int)panelType * 100 + (int)wearType;
	}

	public void Clear()
	{
		_wearItems.Clear();
		_hairShopItemLink = null;
		_faceShopItemLink = null;
	}

	/// <summary>
	/// A new character's outfit: every basic item, then its hair, face and make-up.
	/// </summary>
	public void SetBasicWearItemList(List<ShopItem> basicList, ShopItem hair, ShopItem face, ShopItem makeUp)
	{
		Clear();
		foreach (ShopItem item in basicList)
		{
			SetWearMemberItem(item);
		}
		SetWearMemberItem(hair);
		SetWearMemberItem(face);
		SetWearMemberItem(makeUp);
		_hairShopItemLink = hair;
		_faceShopItemLink = face;
	}

	public bool SetWearMemberItem(ShopItem shopItem)
	{
		ShopItem oldShopItem = null;
		return SetWearMemberItem(shopItem, out oldShopItem);
	}

	/// <summary>
	/// Puts the item on in its place; oldShopItem is what it replaced. False (nothing changes)
	/// for no item, an item that is not worn, or one already on.
	/// </summary>
	public bool SetWearMemberItem(ShopItem shopItem, out ShopItem oldShopItem)
	{
		oldShopItem = null;
		if (shopItem == null || shopItem.WearItemType == ENWItemWearType.None)
			return false;

		int place = WearPlace(shopItem.UIPanelType, shopItem.WearItemType);
		if (_wearItems.TryGetValue(place, out oldShopItem) && oldShopItem == shopItem)
		{
			oldShopItem = null;
			return false;
		}
		_wearItems[place] = shopItem;
		return true;
	}

	public bool IsWearMemberItem(ShopItem shopItem)
	{
		return _wearItems.ContainsValue(shopItem);
	}

	/// <summary>
	/// Fills the list (emptied first) with the worn items; returns their count.
	/// </summary>
	public int GetEquipWearItemList(ref List<ShopItem> list)
	{
		list.Clear();
		list.AddRange(_wearItems.Values);
		return list.Count;
	}

	/// <summary>
	/// The mesh of the item worn in that place; for hair and face the character's own; -1 when
	/// nothing is worn there.
	/// </summary>
	public int GetWearItemMeshindex(EItemPanelType panelType, ENWItemWearType wearType)
	{
		ShopItem shopItem = null;
		if (!_wearItems.TryGetValue(WearPlace(panelType, wearType), out shopItem))
		{
			if (wearType == ENWItemWearType.HAIR) shopItem = _hairShopItemLink;
			if (wearType == ENWItemWearType.FACE) shopItem = _faceShopItemLink;
		}
		if (shopItem == null)
			return -1;
		return ((CommonVariables.ShopItemRow_Wear)shopItem.ShopItemDB).Mesh_index;
	}

	/// <summary>
	/// The block: the count of worn items and their keys, then the hair and face keys (0 for none).
	/// </summary>
	public void SaveSlotWearMemberItem(BinaryWriter writer)
	{
		writer.Write(_wearItems.Count);
		foreach (ShopItem shopItem in _wearItems.Values)
		{
			writer.Write(shopItem.ShopItemDB.Item_key_id);
		}
		writer.Write(_hairShopItemLink != null ? _hairShopItemLink.ShopItemDB.Item_key_id : 0);
		writer.Write(_faceShopItemLink != null ? _faceShopItemLink.ShopItemDB.Item_key_id : 0);
	}

	/// <summary>
	/// Reads a block SaveSlotWearMemberItem wrote; keys the catalogue no longer holds are dropped.
	/// </summary>
	public void LoadSlotWearMemberItem(BinaryReader reader)
	{
		Clear();
		int count = reader.ReadInt32();
		for (int i = 0; i < count; ++i)
		{
			SetWearMemberItem(ShopItemMgmt.Instance.GetShopItem(reader.ReadInt32()));
		}
		int hairKeyID = reader.ReadInt32();
		int faceKeyID = reader.ReadInt32();
		_hairShopItemLink = hairKeyID > 0 ? ShopItemMgmt.Instance.GetShopItem(hairKeyID) : null;
		_faceShopItemLink = faceKeyID > 0 ? ShopItemMgmt.Instance.GetShopItem(faceKeyID) : null;
	}
}
