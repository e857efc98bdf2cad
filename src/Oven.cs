/*
 * Runs the food-heating interaction. A click within 2.5 units whose ray lands on the oven either
 * puts held, uncooked food inside and starts a timer, or shows a subtitle explaining why it can't.
 * The timer coroutine marks the food cooked after 24 seconds, or after 2 when the game manager's
 * test flag is set, and plays a ding. Update then hands the food back once it is cooked and the
 * oven's isPlayerHere check reports the player there, and foodTaken limits that hand-back to a
 * single time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Oven : MonoBehaviour
{
    float distance;
    Ray ray;
    public AudioClip clip1;
    public AudioClip ovenDing;
    public AudioClip ovenStart;
    public AudioClip ovenTake;
    public GameObject ovenLight;
    private AudioSource audioSource;
    private AudioSource clickSource;
    public GameObject player;
    public GameObject food;
    private food foodScript;
    private showThisSub sub;
    private gameManager gm;
    private bool cooking;
    private Text crouchText;
    public isPlayerHere ovenPlayerHere;
    private bool foodTaken;

    //on Start
    void Start()
    {
        clickSource = transform.GetChild(0).GetComponent<AudioSource>();
        audioSource = gameObject.GetComponent<AudioSource>();
        foodScript = food.GetComponent<food>();
        ovenLight.SetActive(false);
        sub = FindObjectOfType(typeof(showThisSub)) as showThisSub;
        gm = GameObject.FindWithTag("GM").GetComponent<gameManager>();

        crouchText = GameObject.FindGameObjectWithTag("CrouchUI").GetComponent<Text>();
    }//Update is called once per frame
    void Update()
    {
        distance = Vector3.Distance(transform.position, player.transform.position);//get the distance between the object and the player
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);//make raycast
        RaycastHit hit;
        // The distance test comes first, so clicks from farther away never cast a ray.
        if (Input.GetButtonDown("Fire1") && distance < 2.5)
        {
            if (Physics.Raycast(ray, out hit) && hit.collider.gameObject == this.gameObject)
            {
                if (foodScript.foodInHand == true && cooking == false && foodScript.foodCooked == false)
                {
                    ovenLight.SetActive(true);
                    // Parenting the food to the oven with a zero local position puts it at the
                    // oven's origin and keeps it moving with the oven.
                    food.transform.parent = gameObject.transform;
                    food.transform.localPosition = Vector3.zero;
                    foodScript.foodInHand = true;
                    audioSource.clip = clip1;
                    audioSource.Play();
                    cooking = true;
                    foodScript.foodInHand = false;
                    StartCoroutine(FoodCooked());
                    clickSource.clip = ovenStart;
                    clickSource.Play();

                    // The crouch text is hidden while cooking and is reused for the throw prompt
                    // when the food comes out.
                    crouchText.enabled = false;
                }
                else if(foodScript.foodInHand == true && cooking == false && foodScript.foodCooked == true)
                {
                    sub.ShowSubAndClose(Defto.getText("Food was already warm"));
                }
                else if(cooking == true)
                {
                    sub.ShowSubAndClose(Defto.getText("Food was heating up"));
                }
                else if(foodScript.foodInHand == false && cooking == false && foodScript.foodCooked == false)
                {
                    sub.ShowSubAndClose(Defto.getText("I needed to warm the food up"));
                }
            }
        }

        // This check runs every frame, whether or not there was a click; after the timer ends, the
        // player only has to be inside the isPlayerHere area.
        if(foodScript.foodCooked == true && ovenPlayerHere.playerHere == true && foodTaken == false)
        {
            foodScript.foodInHand = true;
            foodScript.GetFoodInHand();
            ovenLight.SetActive(false);
            cooking = false;
            sub.ShowSubAndClose(Defto.getText("Food was nice and hot, I liked watching TV while I ate"), 5);
            print("food should be in hand");
            crouchText.text = Defto.getText("[G] to Throw");
            crouchText.enabled = true;

            clickSource.clip = ovenTake;
            clickSource.Play();

            foodTaken = true;
        }
    }

    IEnumerator FoodCooked()
    {
        if (gm.test == false)
        {
            yield return new WaitForSeconds(24);
        }
        else if(gm.test == true)
        {
            yield return new WaitForSeconds(2);
        }
        foodScript.foodCooked = true;
        clickSource.clip = ovenDing;
        clickSource.Play();
    }

}
