using UnityEngine;

/// <summary>
/// The stat box of the shop and locker screens ("ItemStatInfo"): one text per ability, "Str" to
/// "Mnd", and "Stamina", for the character of BaseGame.slotIndex.
/// </summary>
public class UIItemStatInfo
{
	static readonly string[] s_statNames = { "Str", "Bal", "Agi", "Acc", "Flx", "Mnd", "Stamina" };

	protected SpriteText[] _statTexts = new SpriteText[s_statNames.Length];

	public UIItemStatInfo(GameObject root)
	{
		for (int i = 0; i < s_statNames.Length; i++)
		{
			_statTexts[i] = CommonMisc.GetComponent<SpriteText>(root, s_statNames[i]);
		}
	}

	public void ClearAbilityStats()
	{
		foreach (SpriteText text in _statTexts)
		{
			text.Text = string.Empty;
		}
	}

	/// <summary>
	/// Shows each ability (and the stamina bonus); with isEquip, as "value+bonus" of the outfit
	/// the character wears.
	/// </summary>
	public void RefreshItemStatInfo(bool isEquip)
	{
		if (Util.Check_SlotEmpty(BaseGame.slotIndex))
			return;

		CommonVariables.ShopItemRow_Wear bonus = ShopItemMgmt.Instance.GetEquipWearItem_Stat(BaseGame.slotIndex);
		int[] bonuses = { bonus.Str, bonus.Bal, bonus.Agi, bonus.Acc, bonus.Flx, bonus.Mnd, bonus.Stamina_max };
		for (int i = 0; i < s_statNames.Length; i++)
		{
			string value = i < 6 ? Util.Get_MyAbility(BaseGame.slotIndex, (BASE_STATE)(i + 1), BASE_VALUE.NUM).ToString() : string.Empty;
			_statTexts[i].Text = isEquip ? value + "+" + bonuses[i] : value;
		}
	}
}
