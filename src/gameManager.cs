/*
 * Scene setup and shared state for one episode. Awake activates the listed canvases, places the
 * player for the scene2 or scene2Dark variant and turns on the two black panels at zero alpha. It
 * then either starts right away in test mode or shows the intro canvas with a free cursor.
 * StartScene enables the player controller in scene2, restores ambience, hides intro subtitle
 * objects, locks the cursor and sets ss, which escPhone waits for. After
 * waitBeforeStartingTheScene seconds it raises the static sceneStarted event and fades out the
 * intro panel. isDead and isConversing are flags set or read by other scripts such as
 * crashOnCollision and escPhone.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class gameManager : MonoBehaviour
{
    public float waitBeforeStartingTheScene = 1f;

    public bool test;
    public bool spawnFirstPerson;

    public bool scene2;
    public bool scene2Dark;

    public Image introBlackPanel;
    public Image blackPanel;
    public Image blackPanel2;

    public introSubChain firstSubText;

    public bool isDead;

    GameObject[] storySubTexts;
    public GameObject playerFirstPerson;
    public GameObject playerCar;
    public GameObject dialogueUI;

    public GameObject[] turnOnCanvas;
    public GameObject introCanvas;

    public GameObject anyKeyText;
    escPhone escPhoneObj;

    [HideInInspector]
    public bool isConversing;
    public Transform EP2StarPos;
    public Transform darkSceneStartPos;
    public Transform EP2PlayerItems;


    [HideInInspector]
    public bool usingVending;
    public AudioMixer mixer;

    public GameObject bedPlayer;

    public bool ss;

    public delegate void SceneStarted();
    /// <summary>
    /// Raised from startWait after the start delay; being static, listeners subscribe without a
    /// reference to this instance.
    /// </summary>
    public static event SceneStarted sceneStarted;

    void Awake()
    {
        foreach (GameObject canv in turnOnCanvas)
        {
            canv.SetActive(true);
        }


        if (scene2) //EP2
        {
            // Outside test mode the player goes to the episode start point, the item root is reset
            // to the origin and MotelScenePlayed is saved.
            if(!test)
            {
                playerFirstPerson.transform.position = EP2StarPos.position;
                EP2PlayerItems.position = Vector3.zero;
                PlayerPrefs.SetInt("MotelScenePlayed", 1);
            }

            // Stays off until StartScene enables it, so the player cannot move during the intro.
            playerFirstPerson.GetComponent<FirstPersonController>().enabled = false;
        }
        else if(scene2Dark && !test)
        {
            playerFirstPerson.transform.position = darkSceneStartPos.position;
            bedPlayer.SetActive(true);
            playerFirstPerson.SetActive(false);
        }

        if (anyKeyText)
        {
            anyKeyText.SetActive(false);
        }
        // Activated at zero alpha so later fades can raise them from fully transparent.
        blackPanel.canvasRenderer.SetAlpha(0f);
        blackPanel.gameObject.SetActive(true);

        blackPanel2.canvasRenderer.SetAlpha(0f);
        blackPanel2.gameObject.SetActive(true);
        escPhoneObj = GetComponent<escPhone>();
        if (test)
        {
            if(spawnFirstPerson)
            {
                playerFirstPerson.SetActive(true);
                playerCar.SetActive(false);
            }
                introCanvas.SetActive(false);
            Cursor.visible = false;
            Cursor.lockState = CursorLockMode.Locked;
            
            // Test mode skips the intro and starts the scene inside Awake.
            StartScene();


            if (scene2)
            {
                playerFirstPerson.GetComponent<FirstPersonController>().enabled = true;
            }

        }

        else if (!test)
        {
            introCanvas.SetActive(true);
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.Confined;
        }

        dialogueUI.SetActive(false);

    }
    private void Start()
    {
        if (scene2Dark)
        {
            // The dark variant lowers the Ambience mixer parameter to -9; StartScene sets it back
            // to 0 only when scene2 is set.
            mixer.SetFloat("Ambience", -9);
        }

    }
    public void StartScene()
    {
        if(scene2) //EP2
        {

            playerFirstPerson.GetComponent<FirstPersonController>().enabled = true;
        }

        
        if(scene2)
        {
            mixer.SetFloat("Ambience", 0);

        }

        StartCoroutine(startWait(waitBeforeStartingTheScene));
        if (anyKeyText)
        {
            anyKeyText.SetActive(false);

        }
        storySubTexts = GameObject.FindGameObjectsWithTag("IntroSubText");
        foreach (GameObject go in storySubTexts)
        {
            go.SetActive(false);
        }

        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        ss = true;
    }

    /// <summary>
    /// Called when the intro text ends; after the same start delay it shows the first subtitle and
    /// the any-key prompt.
    /// </summary>
    public void IntroTextEnded()
    {
        StartCoroutine(subWait(waitBeforeStartingTheScene));
    }
    IEnumerator subWait(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        firstSubText.ShowText();
        if (anyKeyText)
        {
            anyKeyText.SetActive(true);
        }
    }
    IEnumerator startWait(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        Debug.Log("The Scene Has Started.");
        if(sceneStarted != null)
        {
            sceneStarted();
        }
        // In the dark variant the fade begins four seconds later; the fade itself takes three
        // seconds and ignores time scale.
        if (scene2Dark)
        {
            yield return new WaitForSeconds(4);
        }
        introBlackPanel.CrossFadeAlpha(0f, 3, true);

    }


}
