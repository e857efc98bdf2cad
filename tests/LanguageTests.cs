/*
 * Checks that the language dropdown handler maps dropdown values to locale indexes, swaps the
 * translated text and shows the matching translator credit. Options builds a scene with a
 * two-language string table and the credit objects, then plays one frame. Pick drives the handler
 * the way the dropdown would and lets a frame pass before a test reads Selected.
 */
using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.Localization.Settings;
using Xunit;

public class LanguageTests
{
    static LocalizationManager Options()
    {
        Scene.New();
        File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "Data", "langtest.csv"), "key,en,de\nHi,Hello,Hallo\n");
        // Locale 3 is picked before Play, so the later check for index 0 shows that startup puts
        // the selection back at the first locale.
        LocalizationSettings.SelectedLocale = LocalizationSettings.AvailableLocales.Locales[3];
        var lm = Scene.Add<LocalizationManager>("language");
        lm.langDropdown = Scene.Add<TMP_Dropdown>("dropdown");
        lm.creditsTxt = Scene.Make("credits");
        lm.creditsText = Scene.Add<TextMeshProUGUI>("credits text", parent: lm.creditsTxt.transform);
        lm.german = "Translated by Hans";
        lm.portugueseBR = "Traduzido por Ana";
        Scene.Add<localizationSetup>("localization");
        Scene.Play();
        Host.Frame();
        return lm;
    }

    /// <summary>
    /// IndexOf gives -1 when the selected locale is not in the available list.
    /// </summary>
    static int Selected => LocalizationSettings.AvailableLocales.Locales.IndexOf(LocalizationSettings.SelectedLocale);

    static void Pick(LocalizationManager lm, int value)
    {
        lm.langDropdown.value = value;
        lm.OnLanguageValueChange();
        Host.Frame();
    }

    [Fact]
    public void GermanFromTheDropdownSelectsGermanLinesAndShowsItsCredit()
    {
        var lm = Options();
        Assert.Equal(0, Selected);
        Assert.False(lm.creditsTxt.activeSelf);
        Assert.Equal("Hello", Scene.Text("langtest", "Hi"));
        Pick(lm, 1);
        Assert.Equal(3, Selected);
        Assert.True(lm.creditsTxt.activeSelf);
        Assert.Equal("Translated by Hans", lm.creditsText.text);
        Assert.Equal("Hallo", Scene.Text("langtest", "Hi"));
    }

    [Fact]
    public void PortugueseBrazilEnglishAndOutOfRangeValues()
    {
        var lm = Options();
        Pick(lm, 5);
        Assert.Equal(7, Selected);
        Assert.Equal("Traduzido por Ana", lm.creditsText.text);
        // Values 6 and -1 match no locale here, so the selection and the Portuguese credit stay as
        // they were.
        Pick(lm, 6);
        Pick(lm, -1);
        Assert.Equal(7, Selected);
        Assert.True(lm.creditsTxt.activeSelf);
        Pick(lm, 0);
        Assert.Equal(0, Selected);
        Assert.False(lm.creditsTxt.activeSelf);
    }
}
