/*
 * Runs the end credits. A tow truck follows a path each frame while the credit panels are shown
 * one at a time, and afterwards the screen fades to black and the main menu loads. Start hides
 * every panel, fades in from the black panel and starts two coroutines. One unlocks an achievement
 * after 3 s; the other, Roll, starts a fresh copy of itself for each panel. The truck moves only
 * while the flag set in OnEnable is on, and it is destroyed at the end of the path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using PathCreation;

public class EndCreditsManager : MonoBehaviour
{
    public PathCreator pathCreator;
    public EndOfPathInstruction end;
    public GameObject towTruck;
    public float speed;
    /// <summary>
    /// Distance along the path so far. It grows by speed each second and is compared with the path
    /// length.
    /// </summary>
    float dstTravelled;

    private bool triggered;

    public GameObject[] creditPanels;
    private Image blackPanel;
    private int count;
    private bool first;

    public float holdTime;
    /// <summary>
    /// Keeps the Inspector value of holdTime, so Roll can restore it after a panel changes it for
    /// one step.
    /// </summary>
    private float iHoldTime;

    private void OnEnable()
    {
        triggered = true;
    }

    // Start is called before the first frame update
    void Start()
    {
        count = 0;
        first = true;
        StartCoroutine(Roll());
        foreach(GameObject go in creditPanels)
        {
            go.SetActive(false);
        }
        iHoldTime = holdTime;
        blackPanel = GameObject.FindGameObjectWithTag("BlackPanel").GetComponent<Image>();
        blackPanel.enabled = true;
        blackPanel.CrossFadeAlpha(0, 2f, true);

        StartCoroutine(AchWait());       
    }

    IEnumerator AchWait()
    {
        yield return new WaitForSeconds(3f);
        GameObject sAch = GameObject.FindGameObjectWithTag("SteamManager");
        if(sAch)
        {
            sAch.GetComponent<steamAch>().UnlockAchievement("SURVIVOR");
        }
        
    }

    IEnumerator Roll()
    {
        if(first)
        {
            // The first panel appears after 5 s, which is after the 2 s fade-in, whatever holdTime
            // is.
            yield return new WaitForSeconds(5f);
            first = false;
        }
        else
        {
            yield return new WaitForSeconds(holdTime);
        }      
        holdTime = iHoldTime;

        if (count < creditPanels.Length)
        {
            foreach (GameObject go in creditPanels)
            {
                go.SetActive(false);
            }
            creditPanels[count++].SetActive(true);

            print("rolling");
            // A panel named "-" holds for 3 s instead of holdTime. With holdTime 8, panels A, "-",
            // B hold for 8, 3 and 8 s. The count check skips this when "-" is the last panel.
            if(count < creditPanels.Length && creditPanels[count - 1].name == "-")
            {
                holdTime = 3f;
            }

            // Each call starts the next rather than looping, so the chain ends by starting no
            // further copy after the last panel.
            StartCoroutine(Roll());
        }
        else
        {
            foreach (GameObject go in creditPanels)
            {
                go.SetActive(false);
            }
            // Waits 3 s on an empty screen, fades to black over 2 s, then loads the menu.
            yield return new WaitForSeconds(3f);
            blackPanel.CrossFadeAlpha(1, 2f, true);

            yield return new WaitForSeconds(2f);

            SceneManager.LoadScene("main menu EP2");

            print("ended");
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(triggered)
        {
            if(towTruck.activeInHierarchy)
            {
                if (pathCreator.isActiveAndEnabled)
                {
                    dstTravelled += speed * Time.deltaTime;
                    towTruck.transform.position = pathCreator.path.GetPointAtDistance(dstTravelled, end);
                    towTruck.transform.rotation = pathCreator.path.GetRotationAtDistance(dstTravelled, end);

                    if (dstTravelled >= pathCreator.path.length)
                    {
                        Destroy(towTruck);
                        triggered = false;
                    }
                }
               
            }          
        }
        
    }
}
