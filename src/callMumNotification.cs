/*
 * Deactivates any active momTexts1 entries from the notifCaller on the "GM"-tagged object at
 * start. It then calls MumNotification1 every time a "Player" enters the trigger, with no other
 * condition.
 */
using UnityEngine;
using Steamworks;

public class callMumNotification : MonoBehaviour
{
    notifCaller notifCallerScript;
    // Start is called before the first frame update
    void Start()
    {
        notifCallerScript = GameObject.FindGameObjectWithTag("GM").GetComponent<notifCaller>();
        foreach(GameObject g in notifCallerScript.momTexts1){
            if(g.activeSelf){
                g.SetActive(false);
            }
        }
    }

    private void OnTriggerEnter(Collider other) {
        if(other.tag == "Player"){
            notifCallerScript.MumNotification1();
        }
    }
}
