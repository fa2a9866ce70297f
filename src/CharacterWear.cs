using UnityEngine;

/// <summary>
/// Dresses a character's body (BaseGame.humanObj[slot]._body) from its BaseChar: each part is a
/// child of the body named after it, whose renderer takes the material of the part's mesh index
/// ("Character/&lt;gender&gt;/&lt;part&gt;_&lt;index&gt;"), or is hidden when the outfit has none. A Wears call
/// puts on one event's outfit (the columns of _bustIndex, _pantsIndex and the accessories that
/// event uses); the change calls redo one part in the outfit the slot wears.
/// </summary>
public class CharacterWear
{
	protected enum EOutfit { MAINMENU, ATHLETICS, SWIMMING, SHOOTING, CANOE, ARCHERY }

	// Per outfit: the column of each list (ShopItemMgmt.RefreshCharMeshIndex fills them in this
	// order), -1 for a part the outfit goes without.
	static readonly int[] s_bustColumn   = { 1, 1, 0, 2, 3, 4 };
	static readonly int[] s_pantsColumn  = { 1, 1, 0, 2, -1, 3 };
	static readonly int[] s_hatColumn    = { -1, -1, 0, 1, 2, 3 };
	static readonly int[] s_goggleColumn = { -1, 1, 0, -1, -1, -1 };
	static readonly Accessory.Type[][] s_equips = {
		new Accessory.Type[0],
		new Accessory.Type[] { Accessory.Type.POL },
		new Accessory.Type[0],
		new Accessory.Type[] { Accessory.Type.GUN },
		new Accessory.Type[] { Accessory.Type.CANOE, Accessory.Type.ROW },
		new Accessory.Type[] { Accessory.Type.BOW },
	};
	static readonly string[] s_equipPartNames = { "hat", "goggle", "pol", "gun", "canoe", "row", "bow" };

	static CharacterWear _instance = null;
	protected EOutfit[] _slotOutfit = new EOutfit[CommonVariables.MAX_CHARACTER_NUM];

	public static CharacterWear instance()
	{
		if (_instance == null)
			_instance = new CharacterWear();
		return _instance;
	}

	public void WearsMainmenu(int slotIndex, BaseChar baseChar) { Wears(slotIndex, baseChar, EOutfit.MAINMENU); }
	public void WearsAthletics(int slotIndex, BaseChar baseChar) { Wears(slotIndex, baseChar, EOutfit.ATHLETICS); }
	public void WearsSwimming(int slotIndex, BaseChar baseChar) { Wears(slotIndex, baseChar, EOutfit.SWIMMING); }
	public void WearsShooting(int slotIndex, BaseChar baseChar) { Wears(slotIndex, baseChar, EOutfit.SHOOTING); }
	public void WearsCanoeSlalom(int slotIndex, BaseChar baseChar) { Wears(slotIndex, baseChar, EOutfit.CANOE); }
	public void WearsArchery(int slotIndex, BaseChar baseChar) { Wears(slotIndex, baseChar, EOutfit.ARCHERY); }

	public void change_hair(int slotIndex, BaseChar baseChar) { SetPart(slotIndex, baseChar, "hair", baseChar._hairIndex); }
	public void change_head(int slotIndex, BaseChar baseChar) { SetPart(slotIndex, baseChar, "face", baseChar._faceIndex); }
	public void change_makeup(int slotIndex, BaseChar baseChar) { SetPart(slotIndex, baseChar, "makeup", baseChar._makeupIndex); }
	public void change_shoes(int slotIndex, BaseChar baseChar) { SetPart(slotIndex, baseChar, "shoes", baseChar._shoesIndex); }

	public void change_bust(int slotIndex, BaseChar baseChar)
	{
		SetPart(slotIndex, baseChar, "bust", Column(baseChar._bustIndex, s_bustColumn[(int)_slotOutfit[slotIndex]]));
	}

	public void change_pants(int slotIndex, BaseChar baseChar)
	{
		SetPart(slotIndex, baseChar, "pants", Column(baseChar._pantsIndex, s_pantsColumn[(int)_slotOutfit[slotIndex]]));
	}

	public void change_hat(int slotIndex, BaseChar baseChar)
	{
		int column = s_hatColumn[(int)_slotOutfit[slotIndex]];
		SetPart(slotIndex, baseChar, "hat", column < 0 ? -1 : baseChar.FindAccessory(Accessory.Type.HAT, column));
	}

	public void change_goggle(int slotIndex, BaseChar baseChar)
	{
		int column = s_goggleColumn[(int)_slotOutfit[slotIndex]];
		SetPart(slotIndex, baseChar, "goggle", column < 0 ? -1 : baseChar.FindAccessory(Accessory.Type.GOGGLE, column));
	}

	/// <summary>
	/// Equipment shows only in the outfit of the event that uses it.
	/// </summary>
	public void change_equip(int slotIndex, Accessory.Type type, BaseChar baseChar)
	{
		bool isUsed = System.Array.IndexOf(s_equips[(int)_slotOutfit[slotIndex]], type) >= 0;
		SetPart(slotIndex, baseChar, s_equipPartNames[(int)type], isUsed ? baseChar.FindAccessory(type) : -1);
	}

	protected void Wears(int slotIndex, BaseChar baseChar, EOutfit outfit)
	{
		_slotOutfit[slotIndex] = outfit;
		change_hair(slotIndex, baseChar);
		change_head(slotIndex, baseChar);
		change_makeup(slotIndex, baseChar);
		change_shoes(slotIndex, baseChar);
		change_bust(slotIndex, baseChar);
		change_pants(slotIndex, baseChar);
		change_hat(slotIndex, baseChar);
		change_goggle(slotIndex, baseChar);
		for (Accessory.Type type = Accessory.Type.POL; type < Accessory.Type.MAX; ++type)
			change_equip(slotIndex, type, baseChar);
	}

	static int Column(System.Collections.Generic.List<short> list, int column)
	{
		return column >= 0 && column < list.Count ? list[column] : -1;
	}

	/// <summary>
	/// Gives the body's part (made when missing) the mesh's material, or hides it for -1. A slot
	/// without a body in this scene has nothing to dress.
	/// </summary>
	protected void SetPart(int slotIndex, BaseChar baseChar, string partName, int meshIndex)
	{
		if (BaseGame.humanObj == null || BaseGame.humanObj[slotIndex] == null || BaseGame.humanObj[slotIndex]._body == null)
			return;

		GameObject body = BaseGame.humanObj[slotIndex]._body;
		GameObject part = ObjectTools.findChild(body, partName);
		if (part == null)
		{
			part = new GameObject(partName);
			part.transform.parent = body.transform;
		}
		Renderer renderer = part.GetComponent<Renderer>();
		if (renderer == null)
			renderer = part.AddComponent<Renderer>();

		renderer.enabled = meshIndex >= 0;
		if (meshIndex >= 0)
			renderer.material = (Material)Resources.Load("Character/" + baseChar.gender + "/" + partName + "_" + meshIndex, typeof(Material));
	}
}
