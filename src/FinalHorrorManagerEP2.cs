/*
 * Runs the final encounter at the motel room door. Perform walks a creeper to the door, where a
 * coroutine that restarts itself plays hellos, knocks or slams for the current stage. In the slams
 * stage the door is broken open. If the player is not in the closet, the creeper chases them on
 * the NavMesh. If they are hiding, it walks a chain of look points until a mic shout gives them
 * away or CallJoeWait ends the search. Either jumpscare mutes two mixer groups, freezes the
 * player, turns on camera filters and loads the main menu after 10 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Animations.Rigging;
using UnityEngine.Audio;
using UnityStandardAssets.Characters.FirstPerson;
public class FinalHorrorManagerEP2 : MonoBehaviour
{
    //creeper at door

    public GameObject creeperOnDoor;
    private AudioSource creeperOnDoorAS;
    public AudioClip walkClip;
    private UnityEngine.AI.NavMeshAgent assiliantNavMesh;
    public Transform atDoor;
    /// <summary>
    /// Point that FaceTarget turns the creeper toward. Update calls it only while the creeper is
    /// within 0.09 units of atDoor. Start sets it one unit in front of atDoor.
    /// </summary>
    public Vector3 lookPos;
    private Animator creeperOnDoorAnimator;
    public MotelMainDoor roomDoor;
    /// <summary>
    /// Set by Perform and cleared on arrival at the door, so the arrival steps run once for each
    /// Perform.
    /// </summary>
    private bool go;
    private bool isHelloPlaying;
    public AudioClip[] hellos;
    public AudioClip[] knocks;
    public AudioClip[] bigSmashKnocks;
    public AudioClip lightThud;
    public AudioSource horrorAmbienceAfterHello;
    public AudioSource hunt;
    [HideInInspector] public bool isKnocks;
    [HideInInspector] public bool isBigSmashKnocks;
    [HideInInspector] public bool readyForDoorJumpscare;
    [HideInInspector] public bool once;
    public ViewTrigger jumpscareAtDoorViewTrigger;
    public GameObject jumpcareCollider;
    private gameManager gm;
    public AudioMixer mixer;
    private escPhone escPhone;

    public GameObject onDoorJumpscareCreeper;
    public GameObject playerCamera;
    public GameObject player;
    public GameObject onDoorJumpscareLight;
    public GameObject goOutBarrier;
    public AudioSource eerie;
    public AudioSource deathSound;

    public AudioSource heartBeatAS;
    public AudioClip glitchBeforeQuit;
    public AudioClip girlscream;
    public isPlayerHere playerHereAtDoor;

    public OnDoorCreeper doorCreeper;
    public OnDoorCreeper mainDoorCreeper;

    /// <summary>
    /// Stage of the door sequence. PlayHellos keeps restarting only while the flag for this stage
    /// is on, and ConvoEnded uses the stage to choose which flag to raise.
    /// </summary>
    public enum CurretKnock
    {
        hello,
        knock,
        slams
    }
    public CurretKnock _currentKnock;
    private bool knocksCoroutineRunning;

    public AudioSource hauntingMelody;
    public AudioSource gutterSoundAS;

    public MotelRoomCloset closetScript;
    public micProcess micProcess;
    public RigBuilder runingCreeperRig;
    [HideInInspector] public bool hauting;
    [HideInInspector] public bool searching;
    [HideInInspector] public bool searchingGo;
    /// <summary>
    /// Player position with y forced to 0, used for the catch distance and the closet distance.
    /// </summary>
    Vector3 PlayerNavPos;
    /// <summary>
    /// Search progress. Each flag is set on arrival at a look point, so arrivals are handled in
    /// order as stop 1, 2, then 3.
    /// </summary>
    private bool creeperLookDone1;
    private bool creeperLookDone2;
    private bool creeperLookDone3;
    private bool creeperLookDone4;
    /// <summary>
    /// Set whenever StopSearchAndHunt starts a chase. It lets the chase open the closet once the
    /// creeper is close.
    /// </summary>
    private bool openClosetWhenCaught;
    public Transform creeperLookHere1;
    public Transform creeperLookHere2;
    public Transform creeperLookHere3;
    public Transform creeperLookHere4;
    public GameObject joeSneak;
    // Start is called before the first frame update
    void Start()
    {
        creeperOnDoorAS = creeperOnDoor.GetComponent<AudioSource>();
        assiliantNavMesh = creeperOnDoor.GetComponent<UnityEngine.AI.NavMeshAgent>();
        creeperOnDoorAnimator = creeperOnDoor.GetComponent<Animator>();

        lookPos = atDoor.position + atDoor.forward;
        creeperOnDoor.SetActive(false);
        jumpcareCollider.SetActive(false);
        gm = GameObject.FindGameObjectWithTag("GM").GetComponent<gameManager>();
        escPhone = GameObject.FindGameObjectWithTag("GM").GetComponent<escPhone>();
        onDoorJumpscareCreeper.SetActive(false);
        onDoorJumpscareLight.SetActive(false);
        _currentKnock = CurretKnock.hello;
        joeSneak.SetActive(false);

        // In test mode the first arrival is handled as stop 2, so the search skips
        // creeperLookHere2 and goes next to creeperLookHere3.
        if(gm.test)
        {
            creeperLookDone1 = true;
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        // Within 0.09 units counts as being at the door. While there, the creeper keeps turning
        // toward lookPos every frame.
        if(Vector3.Distance(atDoor.position, creeperOnDoor.transform.position) <= 0.09f)
        {
            FaceTarget(lookPos);
            // Arrival steps: set animation 1, stop the looping walk sound, reset volume to 1, then
            // start the thud and hello sequence.
            if(go)
            {
                creeperOnDoorAnimator.SetInteger("anim", 1);
                creeperOnDoorAS.loop = false;
                creeperOnDoorAS.Stop();
                creeperOnDoorAS.volume = 1;
                StartCoroutine(PlayThud());
                go = false;
            }
        }

        // Fires only after DoorOpenedForJumpscare has armed it, the view trigger reports the
        // creeper on screen and the player is at the door. once keeps it to a single run.
        if (readyForDoorJumpscare && jumpscareAtDoorViewTrigger.onScreen && !once &&  playerHereAtDoor.playerHere)
        {
            StartCoroutine(PerformJumpscareAtDoor());
            once = true;
        }

        // Test keys: K starts the slams, and J starts CallJoeWait, which acts only while a search
        // is running.
        if(gm.test)
        {
            if(Input.GetKeyDown(KeyCode.K))
            {
                StartBigSlams();
            }
            if(Input.GetKeyDown(KeyCode.J))
            {
                StartCoroutine(CallJoeWait());
            }
        }


        if(hauting)
        {
            // The agent is re-targeted at the player every frame during a chase.
            assiliantNavMesh.SetDestination(player.transform.position);
            PlayerNavPos = new Vector3(player.transform.position.x, 0, player.transform.position.z);
            // Within 1.1 units the player is caught. The agent is disabled to stop its movement,
            // and hauting is cleared so the jumpscare starts only once.
            if(Vector3.Distance(creeperOnDoor.transform.position, PlayerNavPos) < 1.1f)
            {
                assiliantNavMesh.enabled = false;
                StartCoroutine(PerformJumpscareAtRun());
                hauting = false;
            }


            // For a player who hid, the closet door opens once the creeper is within 4 units. The
            // opened check stops OpenDoor from being called again each frame.
            if(openClosetWhenCaught && Vector3.Distance(creeperOnDoor.transform.position, PlayerNavPos) < 4f && !closetScript.opened)
            {
                closetScript.OpenDoor();
            }



        }
        else
        {
            // A shout from the closet gives the player away.
            if(searching && closetScript.isHiding && micProcess.shouted)
            {
                StopSearchAndHunt(true);
            }

            if(searching)
            {
                // Within 0.09 units of the current destination counts as arrival. searchingGo is
                // set when each walk starts, so each arrival is handled once.
                if(Vector3.Distance(assiliantNavMesh.destination, creeperOnDoor.transform.position) <= 0.09f)
                {
                    if(searchingGo)
                    {
                        // Root motion stays on while the creeper stands and looks. Every later
                        // walk turns it off again before moving the agent.
                        creeperOnDoorAnimator.applyRootMotion = true;
                        searchingGo = false;
                        creeperOnDoorAS.Stop();
                        // Each stop plays a look animation, and a coroutine then sends the creeper
                        // on if the search is still running. Stop 1 waits 10 s. Stop 2 waits 7 s,
                        // with the gutter sound at 5 s. Stop 3 starts CallJoeWait (5 s) and a 12.5
                        // s timer for the walk to creeperLookHere4.
                        if(!creeperLookDone1)
                        {
                            StartCoroutine(CreeperLookDone1Wait());
                            creeperOnDoorAnimator.SetInteger("anim", 9);
                            creeperLookDone1 = true;
                        }
                        else if(!creeperLookDone2)
                        {
                            StartCoroutine(CreeperLookDone2Wait());
                            creeperOnDoorAnimator.SetInteger("anim", 10);
                            creeperLookDone2 = true;
                        }
                        else if(!creeperLookDone3)
                        {
                            creeperLookDone3 = true;
                            creeperOnDoorAnimator.SetInteger("anim", 9);
                            StartCoroutine(CallJoeWait());
                            StartCoroutine(CreeperLookDone3Wait());
                        }
                    }
                }
            }
        }



            
            


    }

    IEnumerator CreeperLookDone1Wait()
    {
        yield return new WaitForSeconds(10f);
        // If the player is caught during the 10 s wait, searching is already false and the next
        // walk is cancelled.
        if(searching)
        {
            creeperOnDoorAnimator.applyRootMotion = false;
            assiliantNavMesh.speed = 1f;
            assiliantNavMesh.SetDestination(creeperLookHere2.position);
            lookPos = creeperLookHere2.position + creeperLookHere2.forward;
            searchingGo = true;
            creeperOnDoorAnimator.SetInteger("anim", 0);
            creeperOnDoorAS.clip = walkClip;
            creeperOnDoorAS.Play();
        }
        

    }

    IEnumerator CreeperLookDone2Wait()
    {
        yield return new WaitForSeconds(5f);
        // The gutter sound plays 2 s before the move, even if the search has already ended.
        gutterSoundAS.Play();
        yield return new WaitForSeconds(2f);
        if (searching)
        {
            creeperOnDoorAnimator.applyRootMotion = false;
            assiliantNavMesh.speed = 1f;
            assiliantNavMesh.SetDestination(creeperLookHere3.position);
            lookPos = creeperLookHere3.position + creeperLookHere3.forward;
            searchingGo = true;
            creeperOnDoorAnimator.SetInteger("anim", 0);
            creeperOnDoorAS.clip = walkClip;
            creeperOnDoorAS.Play();
        }

    }

    IEnumerator CreeperLookDone3Wait()
    {
        yield return new WaitForSeconds(12.5f);
        // This step checks death and the chase instead of searching, so it still runs after
        // CallJoeWait has cleared searching.
        if (!gm.isDead && !hauting)
        {
            creeperOnDoorAnimator.applyRootMotion = false;
            assiliantNavMesh.speed = 1f;
            // lookPos is not updated for this point. All three stop flags are set by now, so
            // arriving here starts no further branch.
            assiliantNavMesh.SetDestination(creeperLookHere4.position);
            searchingGo = true;
            creeperOnDoorAnimator.SetInteger("anim", 0);
            creeperOnDoorAS.clip = walkClip;
            creeperOnDoorAS.Play();


        }
    }

    IEnumerator CallJoeWait()
    {
        yield return new WaitForSeconds(5f);
        // Acts only if the search is still running: joeSneak appears, the search ends, and a
        // closet that is still shut has its active flag set to false.
        if(searching)
        {
            joeSneak.SetActive(true);
            searching = false;
            if(!closetScript.opened)
            {
                closetScript.active = false;
            }
        }      
    }





    /// <summary>
    /// Yaw only: y is zeroed so the creeper never tilts. At 60 fps each frame covers 5% of the turn
    /// still left.
    /// </summary>
    private void FaceTarget(Vector3 destination)
    {
        Vector3 lookPos = destination - creeperOnDoor.transform.position;
        lookPos.y = 0;
        Quaternion rotation = Quaternion.LookRotation(lookPos);
        creeperOnDoor.transform.rotation = Quaternion.Slerp(creeperOnDoor.transform.rotation, rotation, 3f * Time.deltaTime);
    }

    /// <summary>
    /// Ends the search and starts a chase. A voice catch starts running after 0.1 s, and any other
    /// after 1 s. Both allow the closet to be opened when the creeper gets close.
    /// </summary>
    public void StopSearchAndHunt(bool isVoice)
    {
        searching = false;
        if(!isVoice)
        {
            StartCoroutine(RunJumpscareWait());
            openClosetWhenCaught = true;
        }
        else
        {
            StartCoroutine(RunJumpscareNoWait());
            openClosetWhenCaught = true;
        }
        
    }

    /// <summary>
    /// In test mode the ambience and door code change at once; otherwise they change 2 s after the
    /// hellos begin. A light thud plays after 2 s, then a random 4.5 to 10 s passes before the
    /// first hello.
    /// </summary>
    IEnumerator PlayThud()
    {
        if (gm.test)
        {
            horrorAmbienceAfterHello.Play();
            roomDoor.doorCode = "DEADASS";
        }
        yield return new WaitForSeconds(2f);
        creeperOnDoorAS.PlayOneShot(lightThud);
        yield return new WaitForSeconds(Random.Range(4.5f, 10f));
        // The flag must be on before PlayHellos starts, or its first pass plays nothing and does
        // not restart.
        isHelloPlaying = true;
        StartCoroutine(PlayHellos());
        yield return new WaitForSeconds(2f);
        if (!gm.test)
        {
            horrorAmbienceAfterHello.Play();
            roomDoor.doorCode = "DEADASS";
        }
        
        
        print("thud played");
    }

    /// <summary>
    /// Plays one sound for the highest flag that is on (slams, then knocks, then hellos). It waits
    /// 0.5 to 3 s after a slam or 4.5 to 10 s otherwise, then restarts if that flag matches
    /// _currentKnock. The chain ends at once if the creeper is inactive or chasing.
    /// </summary>
    IEnumerator PlayHellos()
    {
        knocksCoroutineRunning = true;
        if (creeperOnDoor.activeInHierarchy)
        {
            if (!hauting)
            {
                if (isBigSmashKnocks)
                {
                    creeperOnDoorAS.PlayOneShot(bigSmashKnocks[Random.Range(0, bigSmashKnocks.Length)]);
                    roomDoor.gameObject.GetComponent<Animation>().Play("BigDoorSlam");
                }
                else if (isKnocks)
                {
                    creeperOnDoorAS.PlayOneShot(knocks[Random.Range(0, knocks.Length)]);
                }
                else if (isHelloPlaying)
                {
                    creeperOnDoorAS.PlayOneShot(hellos[Random.Range(0, hellos.Length)]);
                }

                if (isBigSmashKnocks)
                {
                    yield return new WaitForSeconds(Random.Range(0.5f, 3f));
                }
                else if(isKnocks || isHelloPlaying)
                {
                    yield return new WaitForSeconds(Random.Range(4.5f, 10f));
                }

                // Checked after the wait, so flags changed during it decide the outcome. If
                // ConvoStarted clears them mid-wait, the chain ends here.
                if ((isHelloPlaying && _currentKnock == CurretKnock.hello)
                    || (isKnocks && _currentKnock == CurretKnock.knock)
                    || (isBigSmashKnocks && _currentKnock == CurretKnock.slams))
                {
                    StartCoroutine(PlayHellos());
                    yield break;
                }
            }
        }
        // This clears only when the chain ends, so while a wait is pending ConvoEnded sees the chain
        // running and does not start a second one.
        knocksCoroutineRunning = false;
    }

    /// <summary>
    /// Raises the slam flag and starts a chain directly. The chain goes on only if _currentKnock is
    /// slams; in any other stage it plays one slam and stops.
    /// </summary>
    public void StartBigSlams()
    {
        isBigSmashKnocks = true;
        StartCoroutine(PlayHellos());
        roomDoor.doorCode = "DEADASS SLAMS";
    }

    /// <summary>
    /// Silences the door sounds for a conversation. A running chain ends after its current wait
    /// because no flag matches.
    /// </summary>
    public void ConvoStarted()
    {
        isHelloPlaying = false;
        isKnocks = false;
        isBigSmashKnocks = false;
    }

    /// <summary>
    /// Resumes the sounds for the current stage. The slams stage also plays one slam right away,
    /// starts the melody and starts the door-break timer.
    /// </summary>
    public void ConvoEnded()
    {
        if(_currentKnock == CurretKnock.hello)
        {
            isHelloPlaying = true;
            isKnocks = false;
            isBigSmashKnocks = false;
        }
        else if(_currentKnock == CurretKnock.knock)
        {
            isHelloPlaying = false;
            isKnocks = true;
            isBigSmashKnocks = false;
        }
        else if(_currentKnock == CurretKnock.slams)
        {
            isBigSmashKnocks = true;
            isHelloPlaying = false;
            isKnocks = false;

            creeperOnDoorAS.PlayOneShot(bigSmashKnocks[Random.Range(0, bigSmashKnocks.Length)]);
            roomDoor.gameObject.GetComponent<Animation>().Play("BigDoorSlam");
            hauntingMelody.Play();
            roomDoor.doorCode = "DEADASS SLAMS";
            StartCoroutine(BreakOpenDoor());
        }

        if(!knocksCoroutineRunning)
        {
            StartCoroutine(PlayHellos());
        }
        
    }

    public void PlayDuringConvo()
    {
        StartCoroutine(ThudPlayWait());
    }



    /// <summary>
    /// Opens the door 12 s later (3 s in test mode) with every sound flag cleared, so the slam
    /// chain ends. Whether the player is hiding at that moment decides between a chase after 1 s
    /// and a search.
    /// </summary>
    IEnumerator BreakOpenDoor()
    {
        if(gm.test)
        {
            yield return new WaitForSeconds(3f);
        }
        else
        {
            yield return new WaitForSeconds(12f);
        }
        
        isHelloPlaying = false;
        isKnocks = false;
        isBigSmashKnocks = false;
        roomDoor.OpenDoor();

        isHelloPlaying = false;
        isKnocks = false;
        isBigSmashKnocks = false;

        if(!closetScript.isHiding)
        {
            StartCoroutine(RunJumpscareWait());
        }
        else
        {
            hauntingMelody.Stop();
            // searching is set before the 2 s delay, so a shout during the delay already ends the
            // search and starts a chase.
            searching = true;
            StartCoroutine(StartSearchWait());
        }
    }

    IEnumerator StartSearchWait()
    {
        yield return new WaitForSeconds(2f);

        // Skipped if the player was caught during the delay. Otherwise the first walk goes to
        // creeperLookHere1 at speed 1.
        if(searching)
        {
            assiliantNavMesh.speed = 1f;
            assiliantNavMesh.SetDestination(creeperLookHere1.position);
            lookPos = creeperLookHere1.position + creeperLookHere1.forward;
            creeperOnDoorAnimator.applyRootMotion = false;
            searchingGo = true;
            creeperOnDoorAnimator.SetInteger("anim", 0);
            creeperOnDoorAS.volume = 1f;
            creeperOnDoorAS.clip = walkClip;
            creeperOnDoorAS.Play();
        }        
    }

    /// <summary>
    /// Same chase start as RunJumpscareWait but after 0.1 s instead of 1 s. Speed 3 is a run,
    /// against speed 1 for the search walks. hauting is set last, so Update starts chasing only
    /// once the agent is set up.
    /// </summary>
    IEnumerator RunJumpscareNoWait()
    {
        hauntingMelody.Stop();
        runingCreeperRig.enabled = true;
        yield return new WaitForSeconds(0.1f);
        assiliantNavMesh.speed = 3f;
        creeperOnDoorAnimator.applyRootMotion = false;
        creeperOnDoorAnimator.SetInteger("anim", 8);
        hunt.Play();

        assiliantNavMesh.baseOffset = 0.1f;

       hauting = true;
       
    }

    IEnumerator RunJumpscareWait()
    {
        hauntingMelody.Stop();
        runingCreeperRig.enabled = true;
        yield return new WaitForSeconds(1f);
        assiliantNavMesh.speed = 3f;
        creeperOnDoorAnimator.applyRootMotion = false;
        creeperOnDoorAnimator.SetInteger("anim", 8);
        hunt.Play();

        assiliantNavMesh.baseOffset = 0.1f;
        

        hauting = true;
     
    }

    IEnumerator ThudPlayWait()
    {
        yield return new WaitForSeconds(1.2f);
        creeperOnDoorAS.PlayOneShot(lightThud);
    }
    

    /// <summary>
    /// Activates the creeper and walks it to atDoor with a looping walk sound at 0.85 volume.
    /// Setting go lets Update run the arrival steps once it is within 0.09 units. Test mode uses
    /// speed 10.
    /// </summary>
    public void Perform()
    {
        creeperOnDoor.SetActive(true);
        creeperOnDoorAS.loop = true;
        creeperOnDoorAS.volume = 0.85f;
        if(gm.test)
        {
            assiliantNavMesh.speed = 10;
        }
        assiliantNavMesh.SetDestination(atDoor.position);
        creeperOnDoorAnimator.SetInteger("anim", 0);
        go = true;
        creeperOnDoorAS.clip = walkClip;
        creeperOnDoorAS.Play();

    }

    /// <summary>
    /// Replaces the walking creeper with the jumpscare creeper, stops the door sounds and ambience,
    /// and removes goOutBarrier. It then arms readyForDoorJumpscare for Update and changes the door
    /// code 0.1 s later.
    /// </summary>
    public void DoorOpenedForJumpscare()
    {
        jumpcareCollider.SetActive(true);
        creeperOnDoor.SetActive(false);
        horrorAmbienceAfterHello.Stop();
        isHelloPlaying = false;
        isKnocks = false;
        isBigSmashKnocks = false;
        goOutBarrier.SetActive(false);
        
        onDoorJumpscareCreeper.SetActive(true);
        readyForDoorJumpscare = true;
        StartCoroutine(ChangeDeadDoorCode());
    }


    IEnumerator ChangeDeadDoorCode()
    {
        yield return new WaitForSeconds(0.1f);
        roomDoor.doorCode = "DEAD";
    }

    

    /// <summary>
    /// Death by the chasing creeper. After 0.1 s the Interior and Ambience groups drop to -80 dB,
    /// the mixer's floor. isDead is set, and escPhone is closed and disabled. After another 0.1 s
    /// the filters turn on, movement and mouse look stop, and Death starts.
    /// </summary>
    IEnumerator PerformJumpscareAtRun()
    {
        yield return new WaitForSeconds(0.1f);

        mixer.SetFloat("Interior", -80);
        mixer.SetFloat("Ambience", -80);

        // isDead also stops CreeperLookDone3Wait from sending the creeper on.
        gm.isDead = true;
        escPhone.ClosePhone();
        escPhone.enabled = false;

        creeperOnDoorAnimator.SetBool("Jumpscare", true);

        mainDoorCreeper.JumpscareMove();

        deathSound.PlayOneShot(girlscream, 1f);

        yield return new WaitForSeconds(0.1f);

        playerCamera.gameObject.GetComponent<CameraFilterPack_3D_Anomaly>().enabled = true;
        playerCamera.gameObject.GetComponent<CameraFilterPack_Blur_Focus>().enabled = true;
        playerCamera.gameObject.GetComponent<CameraFilterPack_Distortion_Dream>().enabled = true;
        playerCamera.gameObject.GetComponent<CameraFilterPack_Real_VHS>().enabled = true;
        playerCamera.gameObject.GetComponent<CameraFilterPack_Film_Grain>().enabled = true;
        playerCamera.GetComponent<CameraFilterPack_AAA_Blood_Hit>().enabled = false;

        player.GetComponent<FirstPersonController>().enabled = false;
        player.GetComponent<UnityStandardAssets.Characters.FirstPerson.MouseLook>().enabled = false;

        eerie.clip = glitchBeforeQuit;
        eerie.volume = 1f;
        eerie.Play();

        heartBeatAS.Play();

        StartCoroutine(Death());
    }

    /// <summary>
    /// Same death sequence for the door jumpscare, except the door light comes on first and
    /// deathSound plays its own clip instead of girlscream.
    /// </summary>
    IEnumerator PerformJumpscareAtDoor()
    {
        onDoorJumpscareLight.SetActive(true);
        yield return new WaitForSeconds(0.15f);

        mixer.SetFloat("Interior", -80);
        mixer.SetFloat("Ambience", -80);

        gm.isDead = true;
        escPhone.ClosePhone();
        escPhone.enabled = false;

        onDoorJumpscareCreeper.GetComponent<Animator>().SetBool("Jumpscare", true);

        doorCreeper.JumpscareMove();

        deathSound.Play();

        yield return new WaitForSeconds(0.1f);

        playerCamera.gameObject.GetComponent<CameraFilterPack_3D_Anomaly>().enabled = true;
        playerCamera.gameObject.GetComponent<CameraFilterPack_Blur_Focus>().enabled = true;
        playerCamera.gameObject.GetComponent<CameraFilterPack_Distortion_Dream>().enabled = true;
        playerCamera.gameObject.GetComponent<CameraFilterPack_Real_VHS>().enabled = true;
        playerCamera.gameObject.GetComponent<CameraFilterPack_Film_Grain>().enabled = true;
        playerCamera.GetComponent<CameraFilterPack_AAA_Blood_Hit>().enabled = false;

        player.GetComponent<FirstPersonController>().enabled = false;
        player.GetComponent<UnityStandardAssets.Characters.FirstPerson.MouseLook>().enabled = false;

        eerie.clip = glitchBeforeQuit;
        eerie.volume = 1f;
        eerie.Play();

        heartBeatAS.Play();

        StartCoroutine(Death());
    }

    /// <summary>
    /// Ends either death sequence by loading the main menu scene 10 s after the jumpscare.
    /// </summary>
    IEnumerator Death()
    {
        yield return new WaitForSeconds(10f);

        print("Game Crashed");
        SceneManager.LoadScene("main menu EP2");
    }
}
