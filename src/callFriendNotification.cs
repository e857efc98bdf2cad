/*
 * At start, this finds the notifCaller on the "GM"-tagged object and deactivates its active
 * friendTexts. When a "Player" enters the trigger, it calls FriendNotification1, but only once the
 * FoodDone preference equals 1.
 */
using UnityEngine;
using Steamworks;

public class callFriendNotification : MonoBehaviour
{
    notifCaller notifCallerScript;
    // Start is called before the first frame update
    void Start()
    {
        notifCallerScript = GameObject.FindGameObjectWithTag("GM").GetComponent<notifCaller>();
        foreach(GameObject g in notifCallerScript.friendTexts){
            if(g.activeSelf){
                g.SetActive(false);
            }
        }
    }

    private void OnTriggerEnter(Collider other) {
        if(other.tag == "Player"){
            if(PlayerPrefs.GetInt("FoodDone") == 1){
                notifCallerScript.FriendNotification1();
            }
        }
    }
}
