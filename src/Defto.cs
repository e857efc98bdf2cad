using UnityEngine.Localization.Settings;

public static class Defto
{
    /// <summary>
    /// Looks the English text up in the home table; text with no entry is shown as it is.
    /// </summary>
    public static string getText(string text)
    {
        return LocalizationSettings.StringDatabase.GetLocalizedString("home", text) ?? text;
    }
}
