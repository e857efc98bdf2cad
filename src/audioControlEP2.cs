/*
 * Sets the mixer's "Ambience" parameter while the player stays inside this trigger. It uses -9
 * when the linked door is closed and 0 when it is open, or always 0 when keepMaxOnTrigger is set.
 * For a trigger whose doorCode is "OFFICE", the normal branch enables the front-desk rig and
 * starts a one-time delayed subtitle unless darkMotelScene is set, while the keepMaxOnTrigger
 * branch disables the rig again. The showThisSub instance is looked up once in Start and used
 * later by the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Audio;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Animations.Rigging;

public class audioControlEP2 : MonoBehaviour
{
    public MotelMainDoor nearDoor;
    public bool keepMaxOnTrigger;
    public AudioMixer mixer;
    public RigBuilder frontDeskManRigBuilder;
    public string doorCode;
    private bool firstSubOnce;
    private showThisSub sub;
    public bool darkMotelScene;
    void Start () 
    {
        // Cached once here so that OfficeEnterSub can use it without searching the scene again.
        sub = FindObjectOfType(typeof(showThisSub)) as showThisSub;

        //disabled by default, only turned on once the player enters the office
        if (frontDeskManRigBuilder)
        {
            frontDeskManRigBuilder.enabled = false;
        }      
    }

    /// <summary>
    /// Runs on every physics step while the player is inside, so the mixer value is rewritten each
    /// step; only the firstSubOnce flag stops the subtitle from repeating.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            if (!keepMaxOnTrigger)
            {
                // A closed door keeps ambience 9 below the open-door value of 0.
                if (!nearDoor.opened)
                {
                    mixer.SetFloat("Ambience", -9f);
                }
                else
                {
                    mixer.SetFloat("Ambience", 0f);
                }

                if (doorCode == "OFFICE")
                {
                    if (frontDeskManRigBuilder)
                    {
                        frontDeskManRigBuilder.enabled = true;
                    }

                    // firstSubOnce is set right after the coroutine starts, so later steps inside
                    // the trigger don't queue another subtitle.
                    if (!firstSubOnce && !darkMotelScene)
                    {
                        StartCoroutine(OfficeEnterSub());

                        firstSubOnce = true;
                    }
                }
            }
            else if (keepMaxOnTrigger)
            {
                mixer.SetFloat("Ambience", 0f);

                if (doorCode == "OFFICE")
                {
                    // This disables the same rig that the normal branch enables.
                    frontDeskManRigBuilder.enabled = false;
                }               
            }
        }
    }

    IEnumerator OfficeEnterSub()
    {
        // The subtitle appears 2 seconds after the first entry and is given 7 as its close time.
        yield return new WaitForSeconds(2f);
        sub.ShowSubAndClose(CYDARIALocalizedText.GetLocalizedText("ep2_subs","CreepiestVibes"),7f);
    }
}
