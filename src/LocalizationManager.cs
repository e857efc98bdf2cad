/*
 * Switches the game's locale from a language dropdown and shows translated credits text for any
 * choice other than English. A dropdown change starts a coroutine that waits for localization
 * setup, maps the dropdown index to a locale slot, and shows or hides the credits object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Localization.Settings;


public class LocalizationManager : MonoBehaviour
{
    public TMPro.TMP_Dropdown langDropdown;
    public GameObject creditsTxt;
    public TMPro.TMP_Text creditsText;


    [Header("CREDITS")]
    [TextArea(3,10)]
    public string chinese;
    [TextArea(3,10)]
    public string german;
    [TextArea(3,10)]
    public string portuguese;
    [TextArea(3,10)]
    public string spanish;
    [TextArea(3,10)]
    public string french;
    [TextArea(3,10)]
    public string portugueseBR;

    // Start is called before the first frame update
    void Start()
    {
        // Credits start hidden and appear only after a non-English option is chosen.
        creditsTxt.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnLanguageValueChange()
    {
        // The dropdown value is read once here, so the coroutine keeps this index even if the
        // dropdown changes again while it waits.
        StartCoroutine(setLanguage(langDropdown.value));
    }

    IEnumerator setLanguage(int i)
    {
        // Waiting here makes sure the locale list is ready before it is indexed below.
        yield return LocalizationSettings.InitializationOperation;
        // Dropdown positions do not match locale slots one to one: option 0 uses slot 0, while
        // options 1 to 5 use slots 3 to 7, so option 2 (PT) selects Locales[4]; an index above 5
        // changes nothing.
        if(i == 0)
        {   
            //english
            LocalizationSettings.SelectedLocale = LocalizationSettings.AvailableLocales.Locales[0];
            creditsTxt.SetActive(false);
        }
        else if(i == 1)
        {
            //DE
            LocalizationSettings.SelectedLocale = LocalizationSettings.AvailableLocales.Locales[3];
            creditsTxt.SetActive(true);
            creditsText.text = german;
        }
        else if(i == 2)
        {
            //PT
            LocalizationSettings.SelectedLocale = LocalizationSettings.AvailableLocales.Locales[4];
            creditsTxt.SetActive(true);
            creditsText.text = portuguese;
        }
        else if(i == 3)
        {
            //ES
            LocalizationSettings.SelectedLocale = LocalizationSettings.AvailableLocales.Locales[5];
            creditsTxt.SetActive(true);
            creditsText.text = spanish;
        }
        else if(i == 4)
        {
            //FR
            LocalizationSettings.SelectedLocale = LocalizationSettings.AvailableLocales.Locales[6];
            creditsTxt.SetActive(true);
            creditsText.text = french;
        }
        else if(i == 5)
        {
            //PT-BR
            LocalizationSettings.SelectedLocale = LocalizationSettings.AvailableLocales.Locales[7];
            creditsTxt.SetActive(true);
            creditsText.text = portugueseBR;
        }

    }


   
}
