/*
 * One shared object that loads localized text tables and the sprite font for the chosen language,
 * and applies them to SpriteText components. Init reads the saved language, resets LanguageManager
 * to seven tables and loads each one through Init_Localization_Text, which also reloads the font.
 * The setter methods pass the held font asset and material to SetFont, so a font must be loaded
 * before they are called.
 */
using UnityEngine;

class Util_Language {
    public CM_TEXT m_defaultText = default(CM_TEXT);
    public CM_LANGUAGE m_defaultLanguage = CM_LANGUAGE.ENG;

    private TextAsset m_aTextAsset = null;
    private Material m_aFontMaterial = null;

	public Util_Language()
	{
	}

    static Util_Language _instance = null;
    public static Util_Language instance {
        get {
            if (_instance == null) {
                _instance = new Util_Language();
                _instance.Init();
            }
            return _instance;
        }
    }
    
    /// <summary>
    /// Detaches the texture and drops the material reference; the text asset stays loaded.
    /// </summary>
    public void DestroyFont() {
        if (m_aFontMaterial != null) {
            m_aFontMaterial.mainTexture = null;
            m_aFontMaterial = null;
        }
    }
    
    public void Init() {
        m_defaultLanguage = (CM_LANGUAGE)GameSaveLoad.instance.Get_Data().language;
        LanguageManager.init_LanguageFile(7);
        LanguageManager.Clear_AllLanguageFile();
        // Each of the seven passes also reloads the font resources.
        for (int i = 0; i < 7; ++i) Init_Localization_Text((CM_TEXT)i, m_defaultLanguage);
    }
    
    public CM_LANGUAGE DefaultLanguage {
        set { m_defaultLanguage = value; } 
        get { return m_defaultLanguage; }
    }
    public CM_TEXT DefaultText {
        set { m_defaultText = value; } 
        get { return m_defaultText; }
    }
    
    public void Set_spriteText(GameObject go, CM_TEXT _index, string key) {
        SpriteText spriteTextComponent = go.GetComponent<SpriteText>();
        Set_spriteText(spriteTextComponent, _index, key);
    }

    public void Set_spriteText(SpriteText spriteTextComponent,CM_TEXT _index, string key)
    {
        spriteTextComponent.SetFont(m_aTextAsset, m_aFontMaterial);
        spriteTextComponent.Text = LanguageManager.GetText((int)_index, key);
    }

	public void Set_DirectSpriteText(GameObject go, string _str)
	{
		SpriteText spriteTextComponent = go.GetComponent<SpriteText>();
		spriteTextComponent.SetFont(m_aTextAsset, m_aFontMaterial);
		spriteTextComponent.Text = _str;
	}
    
    public void Init_Localization_Text(CM_TEXT _index, CM_LANGUAGE newLanguage) {
        // The path is chosen by index. For example, table 1 with language value 1 gives
        // "mission/mission_eng".
        string[] language_file_name = {"menu/menu_",
                                       "mission/mission_",
                                       "trophy/trophy_",
                                       "item/item_",
                                       "popup/popup_",
									   "etc/etc_",
                                       "tip/tip_" };
        string[] language_type = {  "kor",
                                    "eng",
                                    "chn",
                                    "jap",
                                    "fre",
                                    "rus",
                                    "spa",
                                    "ger"};
        DefaultText = _index;
		m_defaultLanguage = newLanguage;
        Load_Localization_Font(newLanguage);
        // A table that is already loaded is not reloaded. After a language change, its text stays
        // in the old language until it is cleared, but the font switches at once.
        if (LanguageManager.Get_loadedLanguagePack((int)_index) == null) {
            LanguageManager.LoadLanguageFileByFileName((int)_index, language_file_name[(int)_index] + language_type[(int)newLanguage]);    
        }
    }

    public void Clear_AllLocalization_Text()
    {
        LanguageManager.Clear_AllLanguageFile();
    }
    
    public void Clear_Localization_Text(CM_TEXT _index)
    {
        LanguageManager.Clear_LanguageFile((int)_index);
    }

    private void Load_Localization_Font(CM_LANGUAGE newLanguage)
    {
        // The asset, material and texture all load from the same path, chosen by type.
        // DontDestroyOnLoad keeps the material across scene loads.
        m_aTextAsset = (TextAsset)Resources.Load(GetFontFilePath(newLanguage), typeof(TextAsset));
        m_aFontMaterial = (Material)Resources.Load(GetFontFilePath(newLanguage), typeof(Material));
        m_aFontMaterial.mainTexture = (Texture2D)Resources.Load(GetFontFilePath(newLanguage), typeof(Texture2D));
        Object.DontDestroyOnLoad(m_aFontMaterial);
    }
    
    private string GetFontFilePath(CM_LANGUAGE language)
    {
        // Three languages use their own font, named by LanguageString; all others share one
        // fallback font. Both are found under "SpriteFonts/sf".
        bool has_own_font = language == CM_LANGUAGE.CHN || language == CM_LANGUAGE.JPN || language == CM_LANGUAGE.KOR;
        string language_postfix;
        if (has_own_font)
        {
            language_postfix = LanguageString.GetLanguageString(language);
        }
        else
        {
            language_postfix = "LiberationMono";
        }
        return "SpriteFonts/sf" + language_postfix;
    }
}
