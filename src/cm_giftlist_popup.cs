using UnityEngine;

/// <summary>
/// The gift-list popup (gift_list_poup): shows the gifts the server handed over
/// (Data_NetWork.giftList) one at a time, its name and stars; each OK adds the gift's stars and shows
/// the next. After the last one the title goes on to the next scene.
/// </summary>
public class cm_giftlist_popup : MonoBehaviour
{
	private int m_giftIndex;

	public void Set_StartGiftStep()
	{
		UIButton btn = ObjectTools.findChild(gameObject, "ok").GetComponent<UIButton>();
		btn.scriptWithMethodToInvoke = this;
		btn.methodToInvoke = "set_btn_ok";

		m_giftIndex = 0;
		Show_Gift();
		ObjectTools.panelBringInForward(gameObject.name);

		BaseGame.sound.Play_Sound_Second(CM_SOUND.SFX_POPUP_RESULTIND, false);
	}

	private void Show_Gift()
	{
		ReWard gift = Data_NetWork.instance.giftList[m_giftIndex];
		ObjectTools.findChild(gameObject, "name_text").GetComponent<SpriteText>().Text = gift.local.name;
		ObjectTools.findChild(gameObject, "pay_text").GetComponent<SpriteText>().Text = gift.gold + "";
	}

	public void set_btn_ok()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);

		GameSaveLoad.instance.Get_Data().star += (int)Data_NetWork.instance.giftList[m_giftIndex].gold;
		GameSaveLoad.instance.Save();

		if (++m_giftIndex < Data_NetWork.instance.giftList.Count)
		{
			Show_Gift();
			return;
		}

		ObjectTools.panelDismissBack(gameObject.name);
		Title title = (Title)Object.FindObjectOfType(typeof(Title));
		title.Set_Step(Title.TITLE_STEP.NEXT_SCENE);
	}
}
