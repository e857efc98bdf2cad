/*
 * Raises phone notifications for scripted story beats. Each public method fires at most once,
 * guarded by its own flag. It writes the sender and preview text into the shared labels, pulses
 * the notification and activates its group of message objects. Because the labels are shared, the
 * latest call decides what they show. The door warning arrives after a delay and resets the scroll
 * of the escPhone on this same object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Lean.Gui;

public class notifCaller : MonoBehaviour
{
    [HideInInspector]
    public bool momNotifCalled1;
    [HideInInspector]
    public bool friendNotifCalled;
    [HideInInspector]
    public bool friendNotifCalled2;
    [HideInInspector]
    public bool momNotifCalled2;
    [HideInInspector]
    public bool momAleartCalled;
    [HideInInspector]
    public bool momAlertCalled2;
    [HideInInspector]
    public bool momDoorOpenCalled;
    [HideInInspector]
    public bool momPualaTextCalled;
    public LeanPulse notif;
    public GameObject[] momTexts1;
    public GameObject[] friendTexts;
    public GameObject[] friendTexts2;
    public GameObject[] momTexts2;
    public GameObject[] momTextsAleart;
    public GameObject[] momTextsAlert2;
    public GameObject[] momDoorOpenTexts;
    public GameObject[] momPaulaTexts;
    /// <summary>
    /// A single pair of labels shared by every notification.
    /// </summary>
    public Text senderNameText;
    public Text notificationText;

    public GameObject escInfoText;
    void Start()
    {
        // The null checks let a scene leave the info text or door-open texts unassigned without
        // Start throwing.
        if (escInfoText != null)
        {
            escInfoText.SetActive(false);
        }
        if (momDoorOpenTexts != null)
        {
            // Door-open texts start hidden and appear only through CallMomDontOpenDoor.
            foreach (GameObject go in momDoorOpenTexts)
            {
                go.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Hides the info text at once; ShowEscInfo then leaves it hidden.
    /// </summary>
    public void HideEscInfo()
    {
        escInfoText.SetActive(false);
    }

    /// <summary>
    /// Shows the info text after 1 second and hides it 4.8 seconds later, unless HideEscInfo
    /// already hid it.
    /// </summary>
    IEnumerator ShowEscInfo()
    {
        yield return new WaitForSeconds(1);
        escInfoText.SetActive(true);
        yield return new WaitForSeconds(4.8f);
        if (escInfoText.activeInHierarchy == true)
        {
            escInfoText.SetActive(false); 
        }
    }

    /// <summary>
    /// Calling again after the first time does nothing, since no shown code sets the flag back to
    /// false.
    /// </summary>
    public void MumNotification1()
    {
        if (momNotifCalled1 == false)
        {
            // Only this first notification starts the timed info hint.
            StartCoroutine(ShowEscInfo());
            senderNameText.text = Defto.getText("Mom");
            notificationText.text = Defto.getText("3 Text Messages");
            notif.Pulse();
            momNotifCalled1 = true;
            foreach (GameObject go in momTexts1)
            {
                go.SetActive(true);
            }
        }

    }
    public void FriendNotification1()
    {
        if (friendNotifCalled == false)
        {
            senderNameText.text = Defto.getText("Mason Oliver");
            notificationText.text = Defto.getText("2 Text Messages");
            notif.Pulse();
            friendNotifCalled = true;
            foreach (GameObject go in friendTexts)
            {
                go.SetActive(true);
            }
        }

    }

    public void FriendNotification2()
    {
        if (friendNotifCalled2 == false)
        {
            senderNameText.text = Defto.getText("Mason Oliver");
            notificationText.text = Defto.getText("i'm sorry miles gotta see u tmrw");
            notif.Pulse();
            friendNotifCalled2 = true;
            foreach (GameObject go in friendTexts2)
            {
                go.SetActive(true);
            }
        }
    }

    public void MumNotification2()
    {
        if (momNotifCalled2 == false)
        {
            senderNameText.text = Defto.getText("Mom");
            notificationText.text = Defto.getText("2 Text Messages");
            notif.Pulse();
            momNotifCalled2 = true;
            foreach (GameObject go in momTexts2)
            {
                go.SetActive(true);
            }
        }

    }
    public void MumAleart()
    {
        if (momAleartCalled == false)
        {
            senderNameText.text = Defto.getText("Mom");
            notificationText.text = Defto.getText("Attachment: 1 Image"); 
            notif.Pulse();
            momAleartCalled = true;
            foreach (GameObject go in momTextsAleart)
            {
                go.SetActive(true);
            }
        }
    }
    public void MumAlert2()
    {
        if (momAlertCalled2 == false)
        {
            senderNameText.text = Defto.getText("Mom");
            notificationText.text = Defto.getText("4 Text Messages");
            notif.Pulse();
            momAlertCalled2 = true;
            foreach (GameObject go in momTextsAlert2)
            {
                go.SetActive(true);
            }
            // Besides showing messages, this one stores MomAlerted2 = 1 in PlayerPrefs, so the
            // value outlives the scene.
            PlayerPrefs.SetInt("MomAlerted2", 1);
        }
    }

    public void MumDontOpenDoor()
    {
        if (momDoorOpenCalled == false)
        {
            // The flag is set before the 4.5 second wait, so repeated calls during the wait cannot
            // start a second coroutine.
            momDoorOpenCalled = true;
            StartCoroutine(CallMomDontOpenDoor());
        }
    }

    public void MomPualaText()
    {
        if (momPualaTextCalled == false)
        {
            senderNameText.text = Defto.getText("Mom");
            notificationText.text = Defto.getText("It's paula at the door");
            // Pulse runs after both labels are filled, so the pulsed notification carries the new
            // text.
            notif.Pulse();
            momPualaTextCalled = true;
            foreach (GameObject go in momPaulaTexts)
            {
                go.SetActive(true);
            }
        }
    }
    IEnumerator CallMomDontOpenDoor()
    {
        yield return new WaitForSeconds(4.5f);
        // Requires an escPhone component on this same GameObject; its scroll is reset before the
        // new messages appear.
        GetComponent<escPhone>().ResetScroll();
        senderNameText.text = Defto.getText("Mom");
        notificationText.text = Defto.getText("Don't answer the door");
        notif.Pulse();
        foreach (GameObject go in momDoorOpenTexts)
        {
            go.SetActive(true);
        }
    }
}
