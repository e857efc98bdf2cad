/*
 * Handles clicking a bed to sleep and pressing Space to get up. Each frame, Update looks for a
 * Fire1 click within 3.8 units whose ray hits this object. It then either starts GoToBed or shows
 * a refusal subtitle, chosen from test mode, bedMade, PlayerPrefs flags, the room item checker and
 * the door state. When intoxicated, GoToBed fades to black and loads the dark motel scene.
 * Otherwise it swaps the main player for the in-bed player and later notifies
 * windowCreeperManager. GetUp reverses that swap once OnCanGetUp has been called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class BedAtMotel : MonoBehaviour
{
    float distance;
    Ray ray;
    public GameObject mainPlayer;
    public GameObject bedMatress;
    public bool noMatressOnStart;
    showThisSub sub;
    gameManager gm;
    Image blackPanel;
    [HideInInspector]
    public bool bedMade;
    public RoomItemChecker roomItemsChecker;
    public MotelMainDoor roomDoor;
    public GameObject bedPlayer;
    [HideInInspector]
    public bool inBed;
    TextMeshProUGUI controlsText;
    /// <summary>
    /// Start forces this to false unless gm.test is on, so the inspector value only matters in test
    /// mode.
    /// </summary>
    public bool canGoToBedAnytime;
    /// <summary>
    /// Each swap happens after blackFadeTime + 0.5, which is 1.5 seconds, while the screen is fully
    /// black.
    /// </summary>
    float blackFadeTime = 1f;
    public WindowCreeperManager windowCreeperManager;
    bool canGetUp;
    public AudioSource psychedelicAS;
    // Start is called before the first frame update
    void Start()
    {
        blackPanel = GameObject.FindGameObjectWithTag("BlackPanel").GetComponent<Image>();
        gm = GameObject.FindGameObjectWithTag("GM").GetComponent<gameManager>();
        sub = (showThisSub)FindObjectOfType(typeof(showThisSub));
        controlsText = GameObject.FindGameObjectWithTag("ControlsText").GetComponent<TextMeshProUGUI>();
        if (!gm.test)
        {
            canGoToBedAnytime = false;
        }

        // Hides both the mattress and the in-bed player.
        if (noMatressOnStart)
        {
            bedMatress.SetActive(false);
            bedPlayer.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Measured between the two transforms, not to the clicked point, and refreshed every frame
        // even without a click.
        distance = Vector3.Distance(transform.position, mainPlayer.transform.position);

        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Input.GetButtonDown("Fire1"))
        {
            if (distance < 3.8f)
            {
                if (Physics.Raycast(ray, out var hit))
                {
                    // Raycast keeps only the nearest collider, so anything in front of the bed
                    // blocks the click.
                    if (hit.collider.gameObject == gameObject)
                    {
                        if (canGoToBedAnytime)
                        {
                            if (!inBed)
                            {
                                StartCoroutine(GoToBed());
                            }
                        }
                        else
                        {
                            if (!bedMade)
                            {
                                sub.ShowSubAndClose(CYDARIALocalizedText.GetLocalizedText("ep2_subs","CouldntSleepThere"));
                            }
                            else if (bedMade)
                            {
                                // An Intoxicated value of 1 skips the item, Tommy and door checks
                                // entirely.
                                if (PlayerPrefs.GetInt("Intoxicated") == 1)
                                {
                                    if (!inBed)
                                    {
                                        StartCoroutine(GoToBed());
                                    }
                                }
                                else
                                {
                                    // Checks run in a fixed order: items first, then Tommy2Talk,
                                    // then the door. The player sees only the first failing
                                    // reason.
                                    if (roomItemsChecker.confirmBootItems())
                                    {
                                        if (PlayerPrefs.GetInt("Tommy2Talk") == 0)
                                        {
                                            sub.ShowSubAndClose(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "TommyStill"));
                                        }
                                        else if (roomDoor.opened)
                                        {
                                            sub.ShowSubAndClose(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "DoorWideOpen"));
                                        }
                                        else if (!roomDoor.opened && !inBed)
                                        {
                                            StartCoroutine(GoToBed());
                                        }
                                    }
                                    else
                                    {
                                        sub.ShowSubAndClose(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "HadToGetMyStuffInRoom"));
                                    }

                                }
                            }
                        }
                    }
                }
            }
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (inBed)
            {
                if (canGetUp)
                {
                    StartCoroutine(GetUp());
                }
            }
        }
    }

    /// <summary>
    /// Space does nothing until this is called. Nothing sets canGetUp back to false.
    /// </summary>
    public void OnCanGetUp()
    {
        canGetUp = true;
        controlsText.text = CYDARIALocalizedText.GetLocalizedText("ep2_Controls", "GetUp");
    }

    IEnumerator GetUp()
    {
        // Cleared at once, so a second Space press during the fade cannot start another GetUp.
        inBed = false;
        blackPanel.CrossFadeAlpha(1f, blackFadeTime, true);
        yield return new WaitForSeconds(blackFadeTime + 0.5f);
        controlsText.text = "";
        bedPlayer.SetActive(false);
        mainPlayer.SetActive(true);
        blackPanel.CrossFadeAlpha(0f, blackFadeTime, true);
    }

    IEnumerator GoToBed()
    {
        // Timeline from the click: 0.1 s wait, a one-second fade to black, the psychedelic fade
        // starting at 4.1 s, and the scene load at 12.1 s. Nothing in this branch swaps the
        // players.
        if(PlayerPrefs.GetInt("Intoxicated") == 1)
        {
            inBed = true;
            yield return new WaitForSeconds(0.1f);
            blackPanel.CrossFadeAlpha(1f, blackFadeTime, true);
            yield return new WaitForSeconds(4f);
            if (psychedelicAS)
            {
                // Called only if psychedelicAS is assigned; 5f and 0 are passed to
                // FadeAudioSource.StartFade.
                StartCoroutine(FadeAudioSource.StartFade(psychedelicAS, 5f, 0));
            }
            yield return new WaitForSeconds(8f);
            SceneManager.LoadScene("EP2 Dark Motel Scene");
            print("load new scene");
        }
        else
        {
            // In this case inBed stays false, so every later click shows the same subtitle.
            // CreeperSeen values other than 0 or 1 make the click do nothing.
            if (PlayerPrefs.GetInt("CreeperSeen") == 1)
            {
                yield return new WaitForSeconds(0.1f);
                sub.ShowSubAndClose(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "DidntWannaSleepAnymore"));
            }
            else if (PlayerPrefs.GetInt("CreeperSeen") == 0)
            {
                inBed = true;
                blackPanel.CrossFadeAlpha(1f, blackFadeTime, true);
                yield return new WaitForSeconds(blackFadeTime + 0.5f);
                bedPlayer.SetActive(true);
                mainPlayer.SetActive(false);
                blackPanel.CrossFadeAlpha(0f, blackFadeTime, true);
                controlsText.text = "";
                // InBedLongEnough fires 6.5 s after the click and does not check whether the
                // player has got up in the meantime.
                yield return new WaitForSeconds(5f);
                if (windowCreeperManager)
                {
                    windowCreeperManager.InBedLongEnough();
                }
            }
        }
    }
}
