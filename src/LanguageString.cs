/// <summary>
/// The name a language's own font files carry.
/// </summary>
public static class LanguageString
{
	public static string GetLanguageString(CM_LANGUAGE language)
	{
		switch (language)
		{
		case CM_LANGUAGE.KOR: return "Korean";
		case CM_LANGUAGE.CHN: return "Chinese";
		case CM_LANGUAGE.JPN: return "Japanese";
		case CM_LANGUAGE.FRA: return "French";
		case CM_LANGUAGE.RUS: return "Russian";
		case CM_LANGUAGE.ESP: return "Spanish";
		case CM_LANGUAGE.DEU: return "German";
		default: return "English";
		}
	}
}
