/*
 * Drives the main menu by sliding UI panels and the camera toward targets chosen by bool flags.
 * Button handlers only flip flags and start fades. Update then eases every panel each frame toward
 * its shown or rest position, so handlers can be called in any order and the latest flags win.
 * Start records each panel's rest position, which Update and several shown targets depend on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;
using static UnityEngine.UI.Button;

public class mainMenuManager : MonoBehaviour
{
    public RectTransform f2fintroPanel;
    public RectTransform f2fintroPanelToPos;
    public RectTransform mmButtonsPanel;
    public RectTransform mmButtonsPanelToPos;
    public RectTransform episodesPanel;
    public RectTransform episodeInfoPanel;
    public RectTransform creditsPanel;
    public RectTransform savedPanel;
    public RectTransform optionsPanel;
    public float uiSpeed = 3f;

    /// <summary>
    /// Rest positions captured in Start. Several shown panels reuse the buttons panel's or intro
    /// panel's rest spot as their target, taking the place those panels leave when they slide away.
    /// </summary>
    Vector2 mmButtonsPaneliPos;
    Vector2 f2fintroPaneliPos;
    Vector2 episodesPaneliPos;
    Vector2 episodesInfoPaneliPos;
    Vector2 creditsPaneliPos;
    Vector2 savedPaneliPos;
    Vector2 optionsPaneliPos;

    bool f2fintroPanelDowning;
    bool mmButtonsPanelDowning;
    bool episodesPanelShow;
    bool episodeInfoPanelShow;
    bool creditsPanelShow;
    bool savedPanelShow;
    bool optionsPanelShow;

    public Transform camPos1;
    public Transform camPos2;
    bool isCamPos2;
    public GameObject mainCamera;
    public Image blackPanel;
    public Image blackPanelOver;
    /// <summary>
    /// Alpha the black overlay fades to when a sub-panel opens; BackToMainMenu fades it back to 0.
    /// </summary>
    public float blackPanelAlpha = 0.5f;
    public float blackPanelSpeed;
    public GameObject loadingText;
    void Start()
    {
        blackPanelOver.gameObject.SetActive(true);
        blackPanel.gameObject.SetActive(true);
        // Both overlays start visible and fade to transparent over 3 seconds; the true argument
        // makes the fade ignore Time.timeScale.
        blackPanelOver.CrossFadeAlpha(0f, 3, true);
        blackPanel.CrossFadeAlpha(0, 3, true);
        // These captures must happen before Update moves any panel, because each one becomes the
        // position that panel returns to.
        mmButtonsPaneliPos = mmButtonsPanel.anchoredPosition;
        f2fintroPaneliPos = f2fintroPanel.anchoredPosition;
        episodesInfoPaneliPos = episodeInfoPanel.anchoredPosition;
        episodesPaneliPos = episodesPanel.anchoredPosition;
        creditsPaneliPos = creditsPanel.anchoredPosition;
        savedPaneliPos = savedPanel.anchoredPosition;
        optionsPaneliPos = optionsPanel.anchoredPosition;
        loadingText.SetActive(false);
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
    }

    // Update is called once per frame
    void Update()
    {
        if (f2fintroPanelDowning == true)
        {
            // Lerp with uiSpeed * deltaTime closes a fixed share of the remaining gap per frame.
            // With uiSpeed 3 at 60 fps that share is 5%, so motion eases out and never lands
            // exactly on the target.
            f2fintroPanel.anchoredPosition = Vector2.Lerp(f2fintroPanel.anchoredPosition, f2fintroPanelToPos.anchoredPosition, uiSpeed * Time.deltaTime);
        }
        else
        {
            f2fintroPanel.anchoredPosition = Vector2.Lerp(f2fintroPanel.anchoredPosition, f2fintroPaneliPos, uiSpeed * Time.deltaTime);
        }
        if (mmButtonsPanelDowning == true)
        {
            mmButtonsPanel.anchoredPosition = Vector2.Lerp(mmButtonsPanel.anchoredPosition, mmButtonsPanelToPos.anchoredPosition, uiSpeed * Time.deltaTime);
        }
        else
        {
            mmButtonsPanel.anchoredPosition = Vector2.Lerp(mmButtonsPanel.anchoredPosition, mmButtonsPaneliPos, uiSpeed * Time.deltaTime);
        }
        if (episodesPanelShow == true)
        {
            // The shown episodes panel moves into the buttons panel's rest spot, which that panel
            // has vacated by sliding to its own target.
            episodesPanel.anchoredPosition = Vector2.Lerp(episodesPanel.anchoredPosition, mmButtonsPaneliPos, uiSpeed * Time.deltaTime);
        }
        else
        {
            episodesPanel.anchoredPosition = Vector2.Lerp(episodesPanel.anchoredPosition, episodesPaneliPos, uiSpeed * Time.deltaTime);
        }
        if (episodeInfoPanelShow == true)
        {
            // Episode info takes the intro panel's rest position in the same way.
            episodeInfoPanel.anchoredPosition = Vector2.Lerp(episodeInfoPanel.anchoredPosition, f2fintroPaneliPos, uiSpeed * Time.deltaTime);
        }
        else
        {
            episodeInfoPanel.anchoredPosition = Vector2.Lerp(episodeInfoPanel.anchoredPosition, episodesInfoPaneliPos, uiSpeed * Time.deltaTime);
        }
        if (creditsPanelShow == true)
        {
            creditsPanel.anchoredPosition = Vector2.Lerp(creditsPanel.anchoredPosition, mmButtonsPaneliPos, uiSpeed * Time.deltaTime);
        }
        else
        {
            creditsPanel.anchoredPosition = Vector2.Lerp(creditsPanel.anchoredPosition, creditsPaneliPos, uiSpeed * Time.deltaTime);
        }
        // The camera is eased every frame too, between the two marker transforms, at the same rate
        // as the panels.
        if (isCamPos2 == true)
        {
            CamPos2();
        }
        else
        {
            CamPos1();
        }
        if (savedPanelShow == true)
        {
            savedPanel.anchoredPosition = Vector2.Lerp(savedPanel.anchoredPosition, mmButtonsPaneliPos, uiSpeed * Time.deltaTime);
        }
        else
        {
            savedPanel.anchoredPosition = Vector2.Lerp(savedPanel.anchoredPosition, savedPaneliPos, uiSpeed * Time.deltaTime);
        }
        if (optionsPanelShow == true)
        {
            optionsPanel.anchoredPosition = Vector2.Lerp(optionsPanel.anchoredPosition, mmButtonsPaneliPos, uiSpeed * Time.deltaTime);
        }
        else
        {
            optionsPanel.anchoredPosition = Vector2.Lerp(optionsPanel.anchoredPosition, optionsPaneliPos, uiSpeed * Time.deltaTime);
        }
        // Holding Left Shift and pressing C jumps straight to the credits scene from any menu
        // state.
        if (Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.C))
        {
            SceneManager.LoadScene("credits scene");
        }
    }

    void CamPos2()
    {
        mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, camPos2.position, uiSpeed * Time.deltaTime);
        // Rotation is eased in local space toward the marker's local rotation, while position uses
        // world space.
        mainCamera.transform.localRotation = Quaternion.Lerp(mainCamera.transform.localRotation, camPos2.localRotation, uiSpeed * Time.deltaTime);
    }
    void CamPos1()
    {
        mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, camPos1.position, uiSpeed * Time.deltaTime);
        mainCamera.transform.localRotation = Quaternion.Lerp(mainCamera.transform.localRotation, camPos1.localRotation, uiSpeed * Time.deltaTime);
    }
    /// <summary>
    /// Opening the episodes view slides both top panels away, brings in the episodes and info
    /// panels, moves the camera to the second marker and darkens the overlay.
    /// </summary>
    public void EpisodePanelShow()
    {
        mmButtonsPanelDowning = true;
        f2fintroPanelDowning = true;
        episodesPanelShow = true;
        episodeInfoPanelShow = true;
        isCamPos2 = true;
        blackPanel.CrossFadeAlpha(blackPanelAlpha, blackPanelSpeed, true);
    }
    /// <summary>
    /// Clears every flag, so whichever panels are open slide home and the camera returns to the
    /// first marker.
    /// </summary>
    public void BackToMainMenu()
    {
        mmButtonsPanelDowning = false;
        f2fintroPanelDowning = false;
        episodesPanelShow = false;
        episodeInfoPanelShow = false;
        creditsPanelShow =false;
        isCamPos2 = false;
        savedPanelShow = false;
        optionsPanelShow = false;
        blackPanel.CrossFadeAlpha(0, blackPanelSpeed, true);
    }
    public void CreditsPanelShow()
    {
        creditsPanelShow = true;
        f2fintroPanelDowning = true;
        mmButtonsPanelDowning = true;
        isCamPos2 = true;
        blackPanel.CrossFadeAlpha(blackPanelAlpha, blackPanelSpeed, true);
    }
    /// <summary>
    /// Unlike the other views, only the buttons panel slides away here; the intro panel keeps its
    /// place.
    /// </summary>
    public void OptionsPanelShow()
    {
        optionsPanelShow = true;
        mmButtonsPanelDowning = true;
        isCamPos2 = true;
        blackPanel.CrossFadeAlpha(blackPanelAlpha, blackPanelSpeed, true);
    }
    public void Quit()
    {
        Application.Quit();
        print("Application Quit");
    }

    public void LoadHomeAlone()
    {
        Application.OpenURL("https://store.steampowered.com/app/1671340/Fears_to_Fathom__Home_Alone/");
    }   
    public void LoadHitchhike()
    {
        // A stored MotelScenePlayed of 1 shows the saved panel in place of the episodes panel,
        // letting NewGame or SavedGame pick the scene. Otherwise the first scene loads at once.
        if(PlayerPrefs.GetInt("MotelScenePlayed") == 1)
        {
            savedPanelShow = true;
            episodesPanelShow = false;
        }
        else
        {
            loadingText.SetActive(true);
            SceneManager.LoadScene("EP2 First Scene");
        }

        
    }
    public void NewGame()
    {
        loadingText.SetActive(true);
        SceneManager.LoadScene("EP2 First Scene");
    }

    /// <summary>
    /// Resumes from the motel scene rather than the first one.
    /// </summary>
    public void SavedGame()
    {
        loadingText.SetActive(true);
        SceneManager.LoadScene("EP2 Motel Scene");
    }

    public void Discord()
    {
        Application.OpenURL("https://chat.example/community");
    }

    public void Twitter()
    {
        Application.OpenURL("https://social.example/studio");
    }

    public void Instagram()
    {
        Application.OpenURL("https://photos.example/studio/");
    }
    public void EP3()
    {
        Application.OpenURL("https://store.steampowered.com/app/2120900/Fears_to_Fathom__Carson_House/");
    }
    public void EP4()
    {
        Application.OpenURL("https://store.steampowered.com/app/2506160/Fears_to_Fathom__Ironbark_Lookout/");
    }
}
