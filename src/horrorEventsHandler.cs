/*
 * Runs a timed horror sequence by polling trigger-zone flags every frame. If the player stays in
 * the hide room long enough, the windows light up and the walking figure appears, then the shatter
 * fires, which unlocks the intruder footsteps, floor creak, parents' door opening and chase. The
 * shatter also starts a self-rescheduling doorbell loop and a delayed alert, and once that alert
 * and the parents' door opening have both happened, a cop car appears after a delay. Ending(),
 * which is public and not called within this class, stops the audio, switches the scene to its
 * final state and runs a closing coroutine that quits. Latch flags make each step fire once or
 * only in order, and the gameManager test flag shortens the delays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class horrorEventsHandler : MonoBehaviour
{
    /// <summary>
    /// Set when a hide-room countdown starts, so only one starts per visit; cleared when the player
    /// leaves or a countdown gives up.
    /// </summary>
    bool once = false;
    // Counts hide-room entries, so a countdown from an earlier visit can tell it is stale.
    int hideRoomEntries;
    /// <summary>
    /// Latch so the parents' door opens and the invader activates only once after the shatter.
    /// </summary>
    bool doorOnce = false;
    public bool playerInHideRoom = false;
    /// <summary>
    /// Set by CallingShatter; gates every post-shatter branch in Update and makes pending hide-room
    /// countdowns stand down.
    /// </summary>
    public bool shatterDone = false;
    /// <summary>
    /// Latched true when the footsteps start; from then on, until the ending, the footsteps object
    /// is moved each frame.
    /// </summary>
    public bool runFootsteps = false;
    public AudioSource glassShatter;

    public AudioSource doorbell;

    public AudioSource endingMusic;

    /// <summary>
    /// The doorbell loop keeps rescheduling itself while this is true; Ending sets it false, so the
    /// chain stops at its next doorBellIni call.
    /// </summary>
    bool canPlayDoorBell;
    public GameObject[] litWindows;
    /// <summary>
    /// Zero until the first ring is scheduled, so the first ring comes after a fixed 10 seconds and
    /// later rings after a random delay.
    /// </summary>
    private int firstBell = 0;

    notifCaller notifCallerScript;

    public GameObject paulaWalking;
    public GameObject jumpscareCube;
    public GameObject jumpscareGrandpa;
    public GameObject intruderFootsteps;
    public GameObject footstepsHere;
    public GameObject FloorCreak;
    public GameObject intruderLight;
    public GameObject parentsRoomInvader;

    public isPlayerHere isPlayerHere;
    public isPlayerHere floorCreakPlayerHere;
    public isPlayerHere doorOpenPlayerHere;
    public isPlayerHere chaseIsPlayerHere;
    public isPlayerHere hideRoomPlayerHere;
    public Door parentsDoor;

    public Door hideRoomDoor;

    /// <summary>
    /// Mutes the doorbell and blocks Ending() while true; nothing in this class sets it.
    /// </summary>
    public bool playerDead;
    public bool ending;
    /// <summary>
    /// Latch so the cop car coroutine starts only once.
    /// </summary>
    public bool doorOpenedAfterShatter;
    public bool doorBellAlert;
    public GameObject copCar;
    public GameObject endText;
    public GameObject closedParentsRoomWindow;
    public GameObject openedParentsRoomWindow;
    public GameObject brokenGlass;
    public AudioSource[] audios;
    public Image blackPanel;
    public Transform paulaStandHere;

    /// <summary>
    /// Set when the post-shatter door opening happens; together with doorBellAlert it triggers the
    /// cop car.
    /// </summary>
    public bool parentsDoorOpened;
    void Start()
    {
        // Resets the ending marker for this run; Ending writes 1.
        PlayerPrefs.SetInt("Ended", 0);
       
        brokenGlass.SetActive(false);
        endText.SetActive(false);
        closedParentsRoomWindow.SetActive(true);
        openedParentsRoomWindow.SetActive(false);
        copCar.SetActive(false);

        parentsRoomInvader.SetActive(false);
        intruderLight.SetActive(false);

        canPlayDoorBell = true;

        foreach (GameObject g in litWindows)
        {
            g.SetActive(false);
        }

        paulaWalking.SetActive(false);
        // Requires an object tagged "GM" carrying notifCaller; otherwise this line throws.
        notifCallerScript = GameObject.FindGameObjectWithTag("GM").GetComponent<notifCaller>();

        

        foreach (GameObject g in notifCallerScript.momPaulaTexts)
        {
            if (g.activeSelf == true)
            {
                g.SetActive(false);
            }
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        // Test shortcut: it needs K and L to both go down in the same frame while the test flag is
        // set.
        if(Input.GetKeyDown(KeyCode.K) && Input.GetKeyDown(KeyCode.L) && GetComponent<gameManager>().test)
        {
            CallingShatter();
            
        }
        
        // Copies the zone flag every frame so the hide-room coroutines read the current value.
        playerInHideRoom = hideRoomPlayerHere.playerHere;

        // Each entry gets a number. Example: enter (1), leave, re-enter within 8 s (2); the first
        // countdown then sees 1 != 2 and quits silently.
        if(once == false && playerInHideRoom == true && shatterDone == false)
        {
            
            StartCoroutine(StillInHideRoom(++hideRoomEntries));
            once = true;
        }

        // Leaving re-arms the latch, so the next entry starts a fresh countdown.
        if(playerInHideRoom == false)
        {
            once = false;
        }

        if(isPlayerHere.playerHere == true && shatterDone == true && runFootsteps == false && !ending)
        {
            runFootsteps = true;
            intruderLight.SetActive(true);
            

            intruderFootsteps.GetComponent<AudioSource>().Play();
        }

        if(runFootsteps == true && !ending)
        {
            // Using deltaTime as the lerp fraction moves the object a share of the remaining gap
            // each frame, about 1/60 at 60 fps, so it slows as it nears the target.
            intruderFootsteps.transform.position = Vector3.Lerp(intruderFootsteps.transform.position, footstepsHere.transform.position, Time.deltaTime);
        }

        // Plays while the player stands in the zone, once the last creak has finished.
        if(floorCreakPlayerHere.playerHere == true && shatterDone == true && !ending && !FloorCreak.GetComponent<AudioSource>().isPlaying)
        {
            FloorCreak.GetComponent<AudioSource>().Play();
        }

        if(doorOpenPlayerHere.playerHere == true && shatterDone == true && doorOnce == false && !ending)
        {
            doorOnce = true;
            
            parentsRoomInvader.SetActive(true);


            parentsDoor.OpenDoor();
            parentsDoorOpened = true;
        }

        // Sets isHunting and prints on every frame the player is in the chase zone, not just once.
        if (chaseIsPlayerHere.playerHere == true && shatterDone == true && !ending)
        {
            parentsRoomInvader.GetComponent<parentsRoomGrandpa>().isHunting = true;
            print("hunt called");
        }

        // The two conditions can come true in either order; whichever happens second starts the
        // cop car.
        if(doorBellAlert == true && doorOpenedAfterShatter == false && parentsDoorOpened == true)
        {
            doorOpenedAfterShatter = true;
            StartCoroutine(CallCopCar());
            print("opened after paula alert");
        }
       
    }

    /// <summary>
    /// Waits 37 s, or 5 s in test mode, then shows the cop car; nothing in this class cancels the
    /// wait.
    /// </summary>
    IEnumerator CallCopCar()
    {
        if (!GetComponent<gameManager>().test)
        {
            yield return new WaitForSeconds(37f);
        }
        else
        {
            yield return new WaitForSeconds(5f);
        }
        copCar.SetActive(true);
    }
    /// <summary>
    /// Runs two timed checks. After 8 s, if this is still the latest entry, the player is in the
    /// room and no shatter has happened, it lights the windows, shows the figure and disables the
    /// hide door component; after 11 s more (3 in test) the shatter follows if the player is still
    /// there. If the player has left at either check, it clears once and stops.
    /// </summary>
    IEnumerator StillInHideRoom(int entry)
    {
        yield return new WaitForSeconds(8f);
        if (entry != hideRoomEntries) yield break;
        if (playerInHideRoom == true && shatterDone == false)
        {
            if (litWindows != null)
            {
                foreach (var window in litWindows)
                {
                    window.SetActive(true);
                }
                
            }
            paulaWalking.SetActive(true);
            // CallingShatter enables this component again.
            hideRoomDoor.enabled = false;
        }
        else
        {
            once = false;
            yield break;
        }
        if (!GetComponent<gameManager>().test)
        {

            yield return new WaitForSeconds(11f);
        }
        else
        {
            yield return new WaitForSeconds(3f);
        }
        if (playerInHideRoom == true && shatterDone == false)
        {
            CallingShatter();
        }
        else
        {
            once = false;
            yield break;
        }


    }

    /// <summary>
    /// Marks the shatter as done, plays the glass sound, hides the jumpscare objects, starts the
    /// alert timer and the doorbell loop, and closes the parents' door.
    /// </summary>
    void CallingShatter()
    {
        hideRoomDoor.enabled = true;
        shatterDone = true;
        glassShatter.Play();
        jumpscareCube.SetActive(false);
        jumpscareGrandpa.SetActive(false);
        StartCoroutine(AfterShatter());
        doorBellIni();
        parentsDoor.CloseDoor();
    }

    /// <summary>
    /// After 30 s (5 in test), it raises the doorbell alert that Update pairs with the door
    /// opening, and triggers the mom/Paula text.
    /// </summary>
    IEnumerator AfterShatter()
    {
        if (!GetComponent<gameManager>().test)
        {
            yield return new WaitForSeconds(30f);
        }
        else
        {
            yield return new WaitForSeconds(5f);
        }
        doorBellAlert = true;
        notifCallerScript.MomPualaText();
    }

    void doorBellIni()
    {
        if (canPlayDoorBell == true)
        {
            int randTime = 0;

            // With integer arguments the upper bound is exclusive, so the delay is 12 to 23
            // seconds.
            randTime = UnityEngine.Random.Range(12, 24);
            if (firstBell == 0)
            {
                StartCoroutine(PlayDoorBell(10));
                firstBell += 1;
            }
            else
            {
                StartCoroutine(PlayDoorBell(randTime));
            }

        }
        
    }
    /// <summary>
    /// Waits, rings if allowed, then calls doorBellIni again, forming a loop. While playerDead is
    /// set the loop keeps running silently, and only canPlayDoorBell ending it stops the loop.
    /// </summary>
    IEnumerator PlayDoorBell(int t)
    {
        
        yield return new WaitForSeconds(t);
        if (playerDead == false && canPlayDoorBell)
        {
            doorbell.Play();
        }
        
        doorBellIni();
    }

    /// <summary>
    /// Setting ending shuts off the footsteps, creak, door and chase branches in Update; the call
    /// is ignored once the player is dead.
    /// </summary>
    public void Ending()
    {
        if (!playerDead)
        {
            StartCoroutine(EndingText());            
            endingMusic.Play();
            ending = true;
            closedParentsRoomWindow.SetActive(false);
            openedParentsRoomWindow.SetActive(true);
            parentsDoor.CloseDoor();
            intruderLight.SetActive(false);
            FloorCreak.SetActive(false);
            brokenGlass.SetActive(true);

            parentsRoomInvader.SetActive(false);

            canPlayDoorBell = false;

            foreach(var aud in audios)
            {
                aud.Stop();
            }
            paulaWalking.transform.position = paulaStandHere.position;
            PlayerPrefs.SetInt("Ended", 1);
            jumpscareGrandpa.SetActive(false);
        }
        
    }

    /// <summary>
    /// After 6 s it unlocks the achievement if a SteamManager-tagged object exists and shows the
    /// end text; after 27 s more it fades the black panel to full alpha over 2 s, ignoring time
    /// scale, and then quits.
    /// </summary>
    IEnumerator EndingText()
    {
        yield return new WaitForSeconds(6f);
        GameObject steamManager = GameObject.FindGameObjectWithTag("SteamManager");
        if(steamManager)
        {
            steamManager.GetComponent<steamAch>().UnlockAchievement("ach_03");
        }
        endText.SetActive(true);
        yield return new WaitForSeconds(27f);
        blackPanel.CrossFadeAlpha(1, 2, true);
        yield return new WaitForSeconds(2f);
        Application.Quit();
        print("quit application");

    }
}
