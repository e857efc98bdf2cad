using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A phone that either rings with a stalker sequence when the scene starts, or starts already
/// answered in the normal motel scene.
/// </summary>
public class PhoneAtMotel : MonoBehaviour
{
    public AudioSource AS;
    private AudioSource creeperFootstepsAS;
    private gameManager gm;
    public AudioClip phoneRing;
    public AudioClip phoneStatic;
    public AudioClip pickupAndPutBack;
    public GameObject creeperFootsteps;
    public GameObject creeperFootstepsToPos;
    public GameObject creeperSneaky;
    private bool moveFootsteps;
    public MotelRoomCloset closet;
    float distance;
    public GameObject player;
    Ray ray;
    private bool pickedup;
    private bool clickCoolDown;
    public GameObject joe;
    private JoeDarkScene joeScript;
    private Animator joeAnimator;
    public bool normalMotelScene;

    // Start is called before the first frame update
    void Start()
    {
        // joe, creeperFootsteps and creeperSneaky are optional, but the ring sequence and the
        // first pickup use them without checks.
        if (joe)
        {
            joeScript = joe.GetComponent<JoeDarkScene>();
            joeAnimator = joe.GetComponent<Animator>();
        }
        if (creeperFootsteps)
        {
            creeperFootstepsAS = creeperFootsteps.GetComponent<AudioSource>();
        }
        gm = GameObject.FindGameObjectWithTag("GM").GetComponent<gameManager>();
        if (creeperSneaky)
        {
            creeperSneaky.SetActive(false);
        }
        // In test mode the source stays muted until the scene start or the first pickup.
        if(gm.test == false)
        {
            AS.mute = false;
        }
        if(normalMotelScene == true)//if the phonecall happens at the start, no animation or sounds.
        {
            // Marking it picked up skips the static and Joe movement, so clicks only play the
            // handset click.
            pickedup = true;
        }
    }

    private void OnEnable()
    {
        // The subscription is dropped in OnDisable so a disabled or destroyed phone is not called
        // when the scene starts.
        gameManager.sceneStarted += SceneHasStarted;
    }

    private void OnDisable()
    {
        gameManager.sceneStarted -= SceneHasStarted;
    }

    private void SceneHasStarted()//if this is NOT the normal motel scene, begin the phone/footstep sequence and make the audiosource heard
    {
        if(normalMotelScene == false)
        {
            AS.clip = phoneRing;
            AS.Play();
            StartCoroutine(Wait());
            AS.mute = false;
        }

    }

    //this is the coroutine for the phone/footstep sequence.
    IEnumerator Wait()
    {
        // Timeline from the ring: footsteps at 2s, creeper shown at 4s, closet closes at 5.8s,
        // creeper destroyed at 6.8s.
        yield return new WaitForSeconds(2f);
        creeperFootstepsAS.Play();
        moveFootsteps = true;
        yield return new WaitForSeconds(2f);
        creeperSneaky.SetActive(true);
        yield return new WaitForSeconds(1.8f);
        closet.CloseDoor();
        yield return new WaitForSeconds(1f);
        Destroy(creeperSneaky);
    }

    // Update is called once per frame
    void Update()
    {
        if (moveFootsteps)//makes the footsteps move to the designated object
        {
            // Lerping by 0.5*deltaTime covers a fixed share of the remaining gap each frame, so it
            // slows near the target; the 0.1 cutoff ends the motion.
            creeperFootsteps.transform.position = Vector3.Lerp(creeperFootsteps.transform.position, creeperFootstepsToPos.transform.position, 0.5f * Time.deltaTime);

            if (Vector3.Distance(creeperFootsteps.transform.position, creeperFootstepsToPos.transform.position) < 0.1f)
            {
                moveFootsteps = false;
            }
        }


        ray = Camera.main.ScreenPointToRay(Input.mousePosition);//make raycast
        RaycastHit hit;//make the raycast hit possibilities


        distance = Vector3.Distance(transform.position, player.transform.position);
        if (Input.GetButtonDown("Fire1") && distance < 2f)//if the user clicks the mouse
        {
            if (Physics.Raycast(ray, out hit) && hit.collider.gameObject == this.gameObject)
            {
                if(pickedup == false)//if this is the first time the player has "picked up" phone, play static sounds and move Joe.
                {
                    AS.clip = phoneStatic;
                    AS.loop = false;
                    AS.Play();
                    pickedup = true;
                    if(gm.test == false)
                    {
                        // In normal play Joe moves only after the static clip ends; in test mode
                        // he moves at once.
                        StartCoroutine(JoeWait());
                    }
                    else
                    {
                        joeScript.JoeMove();
                    }
                    AS.mute = false;
                }
                else if(clickCoolDown == false)//if the player has picked up phone before, play putting down/picking up click
                {
                    AS.clip = pickupAndPutBack;
                    AS.loop = false;
                    AS.Play();
                    // Blocks further clicks until the click clip has played through.
                    clickCoolDown = true;
                    StartCoroutine(CoolDown());
                }
            }
        }
    }

    IEnumerator JoeWait()
    {
        yield return new WaitForSeconds(phoneStatic.length);
        joeScript.JoeMove();
    }

    IEnumerator CoolDown()
    {
        yield return new WaitForSeconds(pickupAndPutBack.length);
        clickCoolDown = false;
    }
}
