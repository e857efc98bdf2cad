/*
 * Hides active momTexts2 entries at start and calls MumNotification2 when a "Player" enters, gated
 * on HomeworkDone being 1. An unset key reads as 0, so the call is skipped until that key is
 * saved.
 */
using UnityEngine;
using Steamworks;
public class callMumNotification2 : MonoBehaviour
{
    notifCaller notifCallerScript;
    // Start is called before the first frame update
    void Start()
    {
        notifCallerScript = GameObject.FindGameObjectWithTag("GM").GetComponent<notifCaller>();
        foreach(GameObject g in notifCallerScript.momTexts2){
            if(g.activeSelf){
                g.SetActive(false);
            }
        }
    }

    private void OnTriggerEnter(Collider other) {
        if(other.tag == "Player"){
            if(PlayerPrefs.GetInt("HomeworkDone") == 1){
                notifCallerScript.MumNotification2();
            }
        }
    }
}
