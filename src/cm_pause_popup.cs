using UnityEngine;

/// <summary>
/// The language popup (UI_Language_popup): tempLanguage is the language number picked (the order of
/// CM_LANGUAGE); OK applies and saves it and moves the title on to the first gift.
/// </summary>
public class cm_pause_popup : MonoBehaviour
{
	public int tempLanguage;

	public void set_btn_ok()
	{
		GameSaveLoad.instance.Get_Data().language = tempLanguage;
		GameSaveLoad.instance.Save();

		// The packs stay loaded until cleared, so they are cleared before loading the new language.
		Util_Language.instance.Clear_AllLocalization_Text();
		for (int i = 0; i < 7; ++i)
			Util_Language.instance.Init_Localization_Text((CM_TEXT)i, (CM_LANGUAGE)tempLanguage);

		ObjectTools.panelDismissBack(gameObject.name);

		Title title = (Title)Object.FindObjectOfType(typeof(Title));
		title.Set_Step(Title.TITLE_STEP.FIRST_GIFT);
	}
}
