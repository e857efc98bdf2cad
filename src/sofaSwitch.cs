/*
 * Moves the player between walking and sitting on the sofa. Clicking the sofa from within 3 units
 * while not paused runs SitOnSofa, and pressing Space while seated runs GetUpFromSofa. Each one
 * fades to black, swaps which player object is active and fades back. Food held in hand is moved
 * to the sofa, with its light on, while sitting, and back to the player's hand when getting up.
 * The crouch text is hidden or set to the throw hint to match.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class sofaSwitch : MonoBehaviour {

    float distance;
    public GameObject mainPlayer, sofaPlayer;
    public GameObject food;
    public GameObject foodLight;
    Ray ray;
    showThisSub sub;
    public Camera playerCam;
    public Image blackPanel;
    public float blackFadeTime = 1f;
    public bool sitBool;
    // Set while a sit-down or stand-up fade runs, so clicks and Space wait for it to finish.
    bool switching;
    public Transform sofaFoodParent, playerFoodParent;
    public GameObject getUpText;
    escPhone escP;

    Text crouchText;

    // Start is called before the first frame update
    void Start() {
        sub = FindObjectOfType(typeof(showThisSub)) as showThisSub;

        foodLight.SetActive(false);

        escP = GameObject.FindGameObjectWithTag("GM").GetComponent<escPhone>();
        crouchText = GameObject.FindGameObjectWithTag("CrouchUI").GetComponent<Text>();
    }

    // Update is called once per frame
    void Update() {
        distance = Vector3.Distance(transform.position, mainPlayer.transform.position);
        ray = playerCam.ScreenPointToRay(Input.mousePosition);
        RaycastHit raycastHit;

        // The ray comes from playerCam rather than Camera.main, so it tracks the walking player's
        // camera.
        if (Input.GetButtonDown("Fire1") && distance < 3f
            && Physics.Raycast(ray, out raycastHit) && raycastHit.collider.gameObject == gameObject
            && !escP.isPaused
            && !sitBool && !switching) {
            StartCoroutine(SitOnSofa());
        }

        // sitBool only becomes true after the fade ends, so Space is ignored while sitting down.
        if (Input.GetKeyDown(KeyCode.Space) && !escP.isPaused && sitBool && !switching) {
            StartCoroutine(GetUpFromSofa());
            // The food becomes throwable as soon as the get-up starts, before its fade ends,
            // whenever "FoodDone" is 1.
            if (PlayerPrefs.GetInt("FoodDone") == 1) {
                food.GetComponent<food>().throwable = true;
            }
        }
    }

    IEnumerator SitOnSofa() {
        switching = true;
        blackPanel.CrossFadeAlpha(1, blackFadeTime, true);
        // The swap waits the fade time plus half a second so that it happens under a fully black
        // panel.
        yield return new WaitForSeconds(blackFadeTime + 0.5f);
        getUpText.SetActive(true);
        blackPanel.CrossFadeAlpha(0, blackFadeTime, true);
        // The foodInSofa check stops the food from being placed on the sofa twice; getting up
        // clears the flag again.
        if (food != null && food.GetComponent<food>().foodInHand && !food.GetComponent<food>().foodInSofa) {
            food.transform.parent = sofaFoodParent;
            food.transform.localPosition = Vector3.zero;
            food.transform.localRotation = Quaternion.Euler(0, 0, 0);
            foodLight.SetActive(true);
            food.GetComponent<food>().foodInSofa = true;
            crouchText.enabled = false; //food has been put on sofa, it can't be thrown while sitting
            // Clears the wait flag on the food script once the food has been set down on the sofa.
            food.GetComponent<food>().wait = false;
        }
        mainPlayer.SetActive(false);
        sofaPlayer.SetActive(true);
        sitBool = true;
        switching = false;
    }

    IEnumerator GetUpFromSofa() {
        switching = true;
        blackPanel.CrossFadeAlpha(1, blackFadeTime, true);
        yield return new WaitForSeconds(blackFadeTime + 0.5f);
        getUpText.SetActive(false);
        blackPanel.CrossFadeAlpha(0, blackFadeTime, true);
        if (food != null && food.GetComponent<food>().foodInHand) {
            food.transform.parent = playerFoodParent;
            food.transform.localPosition = Vector3.zero;
            // Uses the parent's own local rotation as the food's local rotation, rather than the
            // zero rotation used on the sofa.
            food.transform.localRotation = playerFoodParent.localRotation;
            food.GetComponent<food>().foodInSofa = false;
            print("got up from sofa w food");
            crouchText.enabled = true;
            crouchText.text = Defto.getText("[G] to Throw"); //enable the throw hint after getting up from sofa
        }
        mainPlayer.SetActive(true);
        sofaPlayer.SetActive(false);
        // The food light turns off on every get-up, whether or not food was carried.
        foodLight.SetActive(false);

        print("got up from sofa");
        // sitBool and switching are cleared only at the end, so clicks and Space are ignored until
        // the fade has finished.
        sitBool = false;
        switching = false;
    }
}
