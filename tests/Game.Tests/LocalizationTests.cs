/*
 * Checks that label texts and fonts follow the saved language. Init_Localization_Text keeps a pack
 * already loaded for a text kind, though the font changes at once, and only
 * Clear_Localization_Text lets a new language's pack load. It also checks that each language's tip
 * pack holds the loading tips.
 */
using UnityEngine;
using Xunit;

public class LocalizationTests : EngineTest
{
    [Fact]
    public void TextsAndFontComeFromTheSavedLanguageUntilThePackIsCleared()
    {
        GameSaveLoad.instance.Get_Data().language = (int)CM_LANGUAGE.JPN;
        SpriteText label = Make("label").AddComponent<SpriteText>();
        Util_Language.instance.Set_spriteText(label, CM_TEXT.TIP, "7064");
        Assert.Equal("幸運を祈ります。競技を楽しんで！", label.Text);
        Assert.Equal("SpriteFonts/sfJapanese", label.fontMaterial.name);

        // A loaded pack is kept when another language is asked for; the font follows at once.
        Util_Language.instance.Init_Localization_Text(CM_TEXT.TIP, CM_LANGUAGE.ENG);
        Util_Language.instance.Set_spriteText(label, CM_TEXT.TIP, "7064");
        Assert.Equal("幸運を祈ります。競技を楽しんで！", label.Text);
        Assert.Equal("SpriteFonts/sfLiberationMono", label.fontMaterial.name);

        Util_Language.instance.Clear_Localization_Text(CM_TEXT.TIP);
        Util_Language.instance.Init_Localization_Text(CM_TEXT.TIP, CM_LANGUAGE.ENG);
        Util_Language.instance.Set_spriteText(label, CM_TEXT.TIP, "7064");
        Assert.Equal("Good luck, and enjoy the Games!", label.Text);
        // An id the pack lacks comes back as the id itself.
        Assert.Equal("9999", LanguageManager.GetText((int)CM_TEXT.TIP, "9999"));
    }

    [Fact]
    public void EveryLanguageHoldsEveryLoadingTip()
    {
        for (CM_LANGUAGE language = CM_LANGUAGE.KOR; language < CM_LANGUAGE.MAX; ++language)
        {
            Util_Language.instance.Clear_AllLocalization_Text();
            Util_Language.instance.Init_Localization_Text(CM_TEXT.TIP, language);
            // Each tip id from 7001 to 7064, except 7061, must resolve to text other than its own
            // id.
            for (int id = 7001; id < 7065; ++id)
                if (id != 7061)
                    Assert.NotEqual(id.ToString(), LanguageManager.GetText((int)CM_TEXT.TIP, id.ToString()));
        }
    }
}
