/*
 * Runs the same bed interaction for the dark scene, but the player starts in bed. Start sets inBed
 * to true and, if canGetUpAnytime is set, calls OnCanGetUp so Space works right away. Clicking the
 * bed returns the player to it when test mode allows, when intoxicated, or when the item checker
 * confirms and the door is closed. If the items are not confirmed, a subtitle is shown instead.
 * This GoToBed only does the black-fade swap, with no scene load or creeper notification.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class BedAtMotelDarkScene : MonoBehaviour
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
    public bool inBed;
    TextMeshProUGUI controlsText;
    public bool canGoToBedAnytime;
    float blackFadeTime = 1f;
    public WindowCreeperManager windowCreeperManager;
    bool canGetUp;
    public AudioSource psychedelicAS;
    /// <summary>
    /// When set, Start makes getting up available from the first frame.
    /// </summary>
    public bool canGetUpAnytime;
    // Start is called before the first frame update
    void Start()
    {
        blackPanel = GameObject.FindGameObjectWithTag("BlackPanel").GetComponent<Image>();
        gm = GameObject.FindGameObjectWithTag("GM").GetComponent<gameManager>();
        sub = (showThisSub)FindObjectOfType(typeof(showThisSub));
        controlsText = GameObject.FindGameObjectWithTag("ControlsText").GetComponent<TextMeshProUGUI>();
        // Must come after controlsText is found, because OnCanGetUp writes to it.
        if (canGetUpAnytime)
        {
            OnCanGetUp();
        }
        if (!gm.test)
        {
            canGoToBedAnytime = false;
        }

        // Because the scene begins in bed, bed clicks are ignored until GetUp has cleared this.
        inBed = true;

        if (noMatressOnStart)
        {
            bedMatress.SetActive(false);
            bedPlayer.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        distance = Vector3.Distance(transform.position, mainPlayer.transform.position);

        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Input.GetButtonDown("Fire1"))
        {
            if (distance < 3.8f)
            {
                if (Physics.Raycast(ray, out var hit))
                {
                    if (hit.collider.gameObject == gameObject)
                    {
                        if (canGoToBedAnytime)
                        {
                            if (!inBed)
                            {
                                StartCoroutine(GoToBed());
                            }
                        }
                        else if (PlayerPrefs.GetInt("Intoxicated") == 1)
                        {
                            if (!inBed)
                            {
                                StartCoroutine(GoToBed());
                            }
                        }
                        else
                        {
                            if (roomItemsChecker.confirmBootItems())
                            {
                                // An open door, or already being in bed, ignores the click with no
                                // subtitle.
                                if (!roomDoor.opened && !inBed)
                                {
                                    StartCoroutine(GoToBed());
                                }
                            }
                            else
                            {
                                sub.ShowSubAndClose(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "CouldntLetGoStuff"));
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
    /// Nothing resets canGetUp, so after returning to bed Space works again at once.
    /// </summary>
    public void OnCanGetUp()
    {
        canGetUp = true;
        controlsText.text = CYDARIALocalizedText.GetLocalizedText("ep2_Controls", "GetUp");
    }

    IEnumerator GetUp()
    {
        // Cleared first, so Space cannot start GetUp twice, and the bed can be clicked again after
        // the fade.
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
        // Set before the wait so repeated clicks during the fade are ignored. The player swap
        // happens 1.5 s later, behind the black panel.
        inBed = true;
        blackPanel.CrossFadeAlpha(1f, blackFadeTime, true);
        yield return new WaitForSeconds(blackFadeTime + 0.5f);
        bedPlayer.SetActive(true);
        mainPlayer.SetActive(false);
        blackPanel.CrossFadeAlpha(0f, blackFadeTime, true);
        controlsText.text = "";
    }
}
