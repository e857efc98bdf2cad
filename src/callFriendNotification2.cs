/*
 * Works like the first friend trigger but uses friendTexts2, which are hidden at start.
 * FriendNotification2 fires on each "Player" entry while FoodDone is 1. GetInt returns 0 for an
 * unset key, so nothing fires until FoodDone is saved.
 */
using UnityEngine;
using Steamworks;

public class callFriendNotification2 : MonoBehaviour
{
    notifCaller notifCallerScript;
    // Start is called before the first frame update
    void Start()
    {
        notifCallerScript = GameObject.FindGameObjectWithTag("GM").GetComponent<notifCaller>();
        foreach(GameObject g in notifCallerScript.friendTexts2){
            if(g.activeSelf){
                g.SetActive(false);
            }
        }
    }

    private void OnTriggerEnter(Collider other) {
        if(other.tag == "Player"){
            if(PlayerPrefs.GetInt("FoodDone") == 1){
                notifCallerScript.FriendNotification2();
            }
        }
    }
}
