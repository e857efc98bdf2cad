/*
 * On Awake, waits for the localization system to finish initializing, then selects the first
 * locale in its available list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Localization.Settings;
public class localizationSetup : MonoBehaviour
{
    private void Awake()
    {
        StartCoroutine(setLanguage());
    }
    IEnumerator setLanguage()
    {
        yield return LocalizationSettings.InitializationOperation;
        LocalizationSettings.SelectedLocale = LocalizationSettings.AvailableLocales.Locales[0];
    }
}
