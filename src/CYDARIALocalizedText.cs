/*
 * Looks up a localized string by table and key through Unity's localization string database.
 */
using UnityEngine.Localization.Settings;

public static class CYDARIALocalizedText
{
    public static string GetLocalizedText(string table, string key)
    {
        return LocalizationSettings.StringDatabase.GetLocalizedString(table, key);
    }
}
