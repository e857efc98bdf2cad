/*
 * Handles a clickable door that opens, closes, or refuses to open depending on its doorCode
 * string, and fires one-off story events tied to specific doors. Each frame, Update measures the
 * player's distance and casts a ray from the mouse. A click that hits this door within reach,
 * while the game is not paused and no conversation is running, is sent either to a refusal branch
 * or to the open/close toggle. Scene objects are looked up once in Start, so the GM-tagged object
 * must carry escPhone, gameManager and TommyJumpscareManager before the door runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MotelMainDoor : MonoBehaviour
{
    private float distance;
    public float openableDistance = 2.5f;
    public GameObject player;
    Ray ray;
    showThisSub sub;
    gameManager gm;

    private AudioSource doorSource;
    public AudioClip doorOpen;
    public AudioClip doorClose;
    public AudioClip doorBreakOpenClip;

    [HideInInspector]
    public bool opened;
    public bool notOpenable;

    public string openAnim;
    public string closeAnim;

    public string doorCode;

    public GameObject keyObjectUI;


    TommyJumpscareManager tommyJumpscareManager;
    public JoeDarkScene joeScript;
    bool tommyDoorOpened = false;
    bool enteredMainRoomOnce = false;
    escPhone escPhoneScript;
    bool deadassDoorOnce = false;

    // Start is called before the first frame update
    void Start()
    {
        escPhoneScript = GameObject.FindGameObjectWithTag("GM").GetComponent<escPhone>();
        sub = (showThisSub)FindObjectOfType(typeof(showThisSub));
        gm = GameObject.FindGameObjectWithTag("GM").GetComponent<gameManager>();
        tommyJumpscareManager = GameObject.FindGameObjectWithTag("GM").GetComponent<TommyJumpscareManager>();

        opened = false;
        doorSource = gameObject.GetComponent<AudioSource>();
        distance = 100;
    }

    //door open:
    public void OpenDoor()
    {
        // An empty openAnim makes the door inert: no animation or sound plays and opened stays as
        // it is, both here and in CloseDoor.
        if (openAnim != "")
        {
            gameObject.GetComponent<Animation>().Play(openAnim);
            opened = true;
            // Only the "DEADASS SLAMS" door plays the break-open clip; every other door plays the
            // normal open sound.
            if(doorCode == "DEADASS SLAMS"){doorSource.PlayOneShot(doorBreakOpenClip);}else{
                doorSource.PlayOneShot(doorOpen);
            }
            //for false ending pt1:
            if(doorCode == "DEADASS"){
                // FinalHorrorManagerEP2 is fetched from the GM object each time rather than
                // cached.
                gm.gameObject.GetComponent<FinalHorrorManagerEP2>().DoorOpenedForJumpscare();

                
            }
            else if(doorCode == "JOE DEADASS" && joeScript)
            {
                joeScript.DoorOpened();
            }

        }
    }



    //door close:
    public void CloseDoor()
    {
        if (openAnim != "")
        {
            gameObject.GetComponent<Animation>().Play(closeAnim);
            opened = false;
            doorSource.PlayOneShot(doorClose);
        }
    }


    void Update()
    {
        // Distance is recomputed every frame, so the reach check below always uses the player's
        // current position.
        distance = Vector3.Distance(this.transform.position, player.transform.position);
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);

      
        if (Input.GetButtonDown("Fire1"))
        {
            if (distance < openableDistance)
            {
                if (Physics.Raycast(ray, out RaycastHit hit)) {
                    if (hit.collider.gameObject == this.gameObject && escPhoneScript.isPaused == false && gm.isConversing == false) {
                     
                        // A door marked not openable never opens; its doorCode only picks which
                        // subtitle to show or which dialogue to start.
                        if (notOpenable) {
                            if(doorCode == "MAIN ROOM DOOR DARK")
                            {
                                sub.ShowSubAndClose(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "DidntFeelSafeGoingOut"));
                            }
                          else  if(doorCode == "DEADASS") {
                                // Only the first click resets the dialogue to ID 0; later clicks
                                // leave dialogueID unchanged before starting the conversation
                                // again.
                                if (deadassDoorOnce == false){
                                    this.GetComponent<CreeperOnDoorDialogues>().dialogueID = 0;
                                    deadassDoorOnce = true;}
                                this.GetComponent<CreeperOnDoorDialogues>().SafeBeginConversation();
                            }else if(doorCode == "DEADASS SLAMS"){
                                sub.ShowSubAndClose(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "HeWasBreakingDoor"));
                                
                            }
                            else if(doorCode == "DEAD"){
                                sub.ShowSubAndClose(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "subtitlesNotFound"));
                            }
                            else if(doorCode == "JOE DEADASS")
                            {
                                
                               // Unlike the "DEADASS" door, this door resets dialogueID to 100 on
                               // every click.
                               this.GetComponent<CreeperOnDoorDialogues>().dialogueID = 100;
                                this.GetComponent<CreeperOnDoorDialogues>().JoeBeginConversation();
                            }
                            else
                            {
                                sub.ShowSubAndClose(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "CouldntGoIntoAnyRoom"));
                            }
                        }
                        else
                     {
                            // Each valid click toggles the door, because opened is set by OpenDoor
                            // and cleared by CloseDoor.
                            if(opened == false)
                            {
                                OpenDoor();

                                // The one-time flags are not cleared when the door closes, so
                                // reopening the main room or Tommy door does not repeat its event.
                                if (doorCode == "MAIN ROOM DOOR")
                                {
                                    if (enteredMainRoomOnce == false) {
                                        keyObjectUI.SetActive(false);
                                        StartCoroutine(MotelRoomEntered());
                                        enteredMainRoomOnce = true;
                                    }
                                }else if (doorCode == "TOMMY DOOR")
                                {
                                    if (tommyDoorOpened == false) { 
                                        tommyJumpscareManager.PerformJumpscare();
                                        tommyDoorOpened = true;
                                    }
                                }else if(doorCode == "MAIN ROOM DOOR DARK")
                                {
                                    // The dark main room door notifies joeScript on every opening,
                                    // not just the first; a missing joeScript skips the call.
                                    if(joeScript){joeScript.DoorOpened();}
                                }

                                
                            }else{
                                CloseDoor();
                            }
                        }

                    }
                }
            }
        }
    }

    /// <summary>
    /// Plays two timed subtitles after the main room opens: the first 0.75 s after the click and
    /// the second 4 s later, at 4.75 s in total.
    /// </summary>
    IEnumerator MotelRoomEntered()
    {
        yield return new WaitForSeconds(0.75f);
        sub.ShowSub(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "NiceAndWarm"));
        yield return new WaitForSeconds(4f);
        sub.ShowSubAndClose(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "ExceptTheSmell"),6);
    }

   


}
