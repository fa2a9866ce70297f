using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The AddCharacter scene's script, on "AddCharacter": a new player makes a first character. He
/// picks one of the characters of the character table ("btn_prev"/"btn_next"; the pick shows in
/// "chr_text"), types a name into "name_field" and taps "btn_ok". An empty name, or one that holds a
/// word of the bad-word table, is refused with a notice and nothing is saved; otherwise the
/// character is made in the first empty slot and the scene goes on to the main menu.
/// </summary>
public class AddCharacter : MonoBehaviour
{
	private List<ShopItem>	m_characters;
	private int				m_pickIndex;

	void Start()
	{
		if(BaseGame.sound == null)
			BaseGame.sound	= GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();

		string[] ObjectNames = new string[] {"btn_prev", "btn_next", "btn_ok"};
		string[] MethodNames = new string[] {"set_btn_prev", "set_btn_next", "set_btn_ok"};
		for (int i = 0; i < ObjectNames.Length; i++) {
			UIButton btn				= GameObject.Find(ObjectNames[i]).GetComponent<UIButton>();
			btn.scriptWithMethodToInvoke	= this;
			btn.methodToInvoke			= MethodNames[i];
		}

		m_characters = ShopItemMgmt.Instance.GetPanelShopItemList(UICommonShopLocker.EPanelTabBtn.Panel_3);
		Set_Pick(0);
	}

	/// <summary>
	/// Shows the character at that index of the table, wrapping at both ends.
	/// </summary>
	private void Set_Pick(int index)
	{
		m_pickIndex = (index + m_characters.Count) % m_characters.Count;
		Util_Language.instance.Set_spriteText(GameObject.Find("chr_text"), CM_TEXT.ITEM, m_characters[m_pickIndex].ShopItemDB.Local_name);
	}

	public void set_btn_prev()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);
		Set_Pick(m_pickIndex - 1);
	}

	public void set_btn_next()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);
		Set_Pick(m_pickIndex + 1);
	}

	public void set_btn_ok()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);

		string name = GameObject.Find("name_field").GetComponent<UITextField>().Text.Trim();
		if (name.Length == 0) {
			PopupMgmt.Instance.OpenNoticePopup("4093");
			return;
		}
		if (NmbManager.IsNGWord(name)) {
			PopupMgmt.Instance.OpenNoticePopup("4094");
			return;
		}

		if (!Util.Add_playerData((CommonVariables.ShopItemRow_Character)m_characters[m_pickIndex].ShopItemDB, name))
			return;
		GameSaveLoad.instance.Save();
		Util.Set_LoadLevel("menu_main");
	}
}
