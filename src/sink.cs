/*
 * Lets the player click the sink from within 2.5 units to wash up. When PlayerPrefs "FoodDone" is
 * 1 and the food is in hand, it shows a subtitle, passes the food to FoodToSink on the food script
 * and plays clip1. When "FoodDone" is 0 it only shows a subtitle.
 */
using UnityEngine;

public class sink : MonoBehaviour {

    float distance;
    Ray ray;
    public AudioClip clip1;
    AudioSource audioSource;
    public GameObject player, food;
    food foodScript;
    showThisSub sub;
    gameManager gm;
    bool once;
    // Start is called before the first frame update
    void Start() {
        audioSource = gameObject.GetComponent<AudioSource>();
        foodScript = food.GetComponent<food>();
        sub = FindObjectOfType(typeof(showThisSub)) as showThisSub;
        gm = GameObject.FindWithTag("GM").GetComponent<gameManager>();
    }

    // Update is called once per frame
    void Update() {
        distance = Vector3.Distance(transform.position, player.transform.position);

        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit raycastHit;

        // The click, the distance and a mouse ray that hits this object's own collider must all
        // happen in the same frame.
        if (Input.GetButtonDown("Fire1") && distance < 2.5f && Physics.Raycast(ray, out raycastHit) && raycastHit.collider.gameObject == gameObject) {
            // If "FoodDone" is 1 but the food is not in hand, neither branch runs and the click
            // does nothing.
            if (PlayerPrefs.GetInt("FoodDone") == 1 && foodScript.foodInHand) {
                sub.ShowSubAndClose(Defto.getText("I remembered I had to finish up on my homework"));
                foodScript.FoodToSink();
                audioSource.clip = clip1;
                audioSource.Play();
            }
            else if (PlayerPrefs.GetInt("FoodDone") == 0) {
               sub.ShowSubAndClose(Defto.getText("didn't have dishes to wash"));
            }

        }
    }
}
