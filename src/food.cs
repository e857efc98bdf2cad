/*
 * Food item that can be carried, thrown, set at a fixed spot and eaten in four bites from the
 * sofa. Clicking it within 2 units with a free hand parents it to the hand point and shows a
 * subtitle picked from the saved FoodDone flag and foodCooked. Pressing G then throws it using a
 * new Rigidbody. Once foodInSofa is set, clicks are raycast through the sofa camera instead. Each
 * bite taken with the TV on and the food cooked swaps the mesh, advances currentLCount and starts
 * a three-second cooldown. Whether the hand is free is shared with other scripts through
 * playerStats.handOccupied.
 */
using System.Collections;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.UI;
public class food : MonoBehaviour
{
    private float distance;

    Ray ray;
    Ray ray2;

    public GameObject player;
    public GameObject foodSound;
    public Transform foodParent;
    public Transform foodHere;

    public bool foodInHand;
    public bool foodInSofa;
    public bool foodCooked;

    public Mesh l1;
    public Mesh l2;
    public Mesh l3;
    public Mesh l_empty;

    public Camera sofaCamera;

    public AudioClip burp;
    public AudioClip plasticDrop;
    public AudioSource burpAS;
    
    /// <summary>
    /// Blocks a second throw until the food is picked up again; GetFoodInHand clears it.
    /// </summary>
    bool threw;
    /// <summary>
    /// Bite stage from 0 to 4: 0 is untouched, 1 to 3 show meshes l1 to l3, and 4 shows the empty
    /// mesh.
    /// </summary>
    int currentLCount;

    public TV_EP2 tv;
    showThisSub sub;
    gameManager gm;
    public bool throwable;

    /// <summary>
    /// True during FoodWait's three seconds; bites are ignored then unless gm.test is on.
    /// </summary>
    public bool wait;

    public GameObject grandpaWalkingUpParent;
    public GameObject workDeskDoor;
    public GameObject drawerB;
    public GameObject stareGranpa;
    public GameObject backDoor;
    playerStats playerInfo;
    private void Start()
    {
        crouchText = GameObject.FindGameObjectWithTag("CrouchUI").GetComponent<Text>();
        gm = GameObject.FindWithTag("GM").GetComponent<gameManager>();
        currentLCount = 0;
        playerInfo = player.GetComponent<playerStats>();
        sub = FindObjectOfType(typeof(showThisSub)) as showThisSub;
        if (grandpaWalkingUpParent != null)
        {
            grandpaWalkingUpParent.SetActive(false);
        }
    }

    Text crouchText;

    public void GetFoodInHand()
    {
        // Any Rigidbody left from a throw is removed so the food follows the hand instead of
        // falling.
        if (this.GetComponent<Rigidbody>() != null)
        {
            Destroy(this.GetComponent<Rigidbody>());
        }


        playerInfo.handOccupied = true;

        threw = false;
        this.gameObject.transform.parent = foodParent;
        this.gameObject.transform.localPosition = new Vector3(0, 0, 0);
        this.gameObject.transform.localRotation = foodParent.localRotation;
        crouchText.text = Defto.getText("[G] to Throw");
        crouchText.enabled = true;

        foodInHand = true;
    }
    // Update is called once per frame
    void Update()
    {

        // Throwing needs the food in hand and not at the sofa; it is unparented, given a fresh
        // Rigidbody and pushed with force 200 along the player's forward.
        if (Input.GetKeyDown(KeyCode.G) && !threw && foodInHand && !foodInSofa)
        {
            this.gameObject.transform.parent = null;
            this.gameObject.AddComponent<Rigidbody>();

            this.gameObject.GetComponent<Rigidbody>().AddForce(player.transform.forward * 200);
            GetComponent<AudioSource>().PlayOneShot(plasticDrop);

            playerInfo.handOccupied = false;
            crouchText.enabled = false;

            threw = true;
            foodInHand = false;


        }
        distance = Vector3.Distance(transform.position, player.transform.position);
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (sofaCamera != null)
        {
            ray2 = sofaCamera.ScreenPointToRay(Input.mousePosition);
        }
        RaycastHit hit;

        // Pickup needs a click within 2 units and a main-camera raycast whose hit is this object's
        // own collider.
        if (Input.GetButtonDown("Fire1") && distance < 2)
        {

            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.gameObject == this.gameObject)
                {

                    if (!foodInSofa && !playerInfo.handOccupied)
                    {
                        GetFoodInHand();
                        // Subtitle order: a saved FoodDone wins, then uncooked food, otherwise the
                        // TV line.
                        if (PlayerPrefs.GetInt("FoodDone") == 1)
                        {
                            sub.ShowSubAndClose(Defto.getText("I ate the whole lasagna"));
                        }
                        else if (!foodCooked)
                        {
                            sub.ShowSubAndClose(Defto.getText("Food was cold"));

                        }
                        else
                        {
                            sub.ShowSubAndClose(Defto.getText("I liked watching TV while I ate"));

                        }

                    }
                }
            }
        }


        if (foodInSofa)
        {
            if (Input.GetButtonDown("Fire1"))
            {
                // At the sofa the ray comes from sofaCamera, and Update refreshes ray2 only when
                // sofaCamera is set.
                if (Physics.Raycast(ray2, out hit))
                {
                    if (hit.collider.gameObject == this.gameObject)
                    {

                        if (tv.on)
                        {

                            if (!foodCooked)
                            {
                                sub.ShowSubAndClose(Defto.getText("couldn't eat cold food"));

                            }

                            else if (currentLCount == 0)
                            {

                                // A stage advances only when the cooldown is over or test mode is
                                // on; a click during the cooldown does nothing, not even a
                                // subtitle.
                                if (!wait || gm.test)
                                {
                                    this.gameObject.GetComponent<MeshFilter>().mesh = l1;
                                    currentLCount = 1;
                                    foodSound.GetComponent<AudioSource>().Play();
                                    StartCoroutine(FoodWait());
                                }
                                

                            }
                            else if (currentLCount == 1)
                            {
                                if (!wait || gm.test)
                                {
                                    this.gameObject.GetComponent<MeshFilter>().mesh = l2;
                                    currentLCount = 2;

                                    // The second bite enables the walking-up object, sets the work
                                    // desk door, drawer B and back door to fixed poses, and
                                    // destroys the staring object; all of these must be assigned
                                    // for this step.
                                    grandpaWalkingUpParent.SetActive(true);
                                    workDeskDoor.transform.localRotation = Quaternion.Euler(0, 18, 0);
                                    drawerB.transform.localPosition = new Vector3(.3951f, drawerB.transform.localPosition.y, drawerB.transform.localPosition.z);
                                    backDoor.transform.localRotation = Quaternion.Euler(-90, 0, 30);
                                    Destroy(stareGranpa);
                                    StartCoroutine(FoodWait());


                                }

                            }
                            else if (currentLCount == 2)
                            {
                                if (!wait || gm.test)
                                {
                                    this.gameObject.GetComponent<MeshFilter>().mesh = l3;
                                    currentLCount = 3;
                                    StartCoroutine(FoodWait());

                                }


                            }
                            else if (currentLCount == 3)
                            {
                                if (!wait || gm.test)
                                {
                                    // The last bite saves FoodDone as 1, so later pickups show the
                                    // finished subtitle, and removes the food sound source at
                                    // once; FoodAte repeats that removal three seconds later.
                                    StartCoroutine(FoodAte());
                                    this.gameObject.GetComponent<MeshFilter>().mesh = l_empty;
                                    currentLCount = 4;
                                    StartCoroutine(FoodWait());
                                    sub.ShowSubAndClose(Defto.getText("I was already feeling very sleepy after eating the food"));

                                    Destroy(foodSound.GetComponent<AudioSource>());
                                    PlayerPrefs.SetInt("FoodDone", 1);
                                }
                                
                            }
                            else if (currentLCount == 4)
                            {
                                // Every click at stage 4 only plays a burp at 0.2 volume.
                                if (!wait || gm.test)
                                {
                                    Destroy(foodSound.GetComponent<AudioSource>());
                                    burpAS.PlayOneShot(burp, .2f);
                                }   
                            }

                        }
                        else
                        {
                            sub.ShowSubAndClose(Defto.getText("I liked watching TV while I ate"));

                        }

                    }
                }



            }
        }
    }

    /// <summary>
    /// Sets the food at foodHere and frees the hand; it neither adds a Rigidbody nor clears threw.
    /// </summary>
    public void FoodToSink()
    {
        playerInfo.handOccupied = false;
        this.gameObject.transform.parent = foodHere;
        this.gameObject.transform.localPosition = new Vector3(0, 0, 0);
        this.gameObject.transform.localRotation = foodHere.localRotation;
        foodInHand = false;
        crouchText.enabled = false;

    }

    IEnumerator FoodAte()
    {
        yield return new WaitForSeconds(3);
        Destroy(foodSound.GetComponent<AudioSource>());
    }

    IEnumerator FoodWait()
    {
        wait = true;
        yield return new WaitForSeconds(3);
        wait = false;
    }
}
