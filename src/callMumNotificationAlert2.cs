/*
 * Hides active momTextsAlert2 entries and clears MomAlerted2 at start. A "Player" entering calls
 * MumAlert2 only while MomAlerted is 1, which is set by the MumAleart trigger.
 */
using UnityEngine;
using Steamworks;

public class callMumNotificationAlert2 : MonoBehaviour
{
    notifCaller notifCallerScript;

    // Start is called before the first frame update
    void Start()
    {
        notifCallerScript = GameObject.FindGameObjectWithTag("GM").GetComponent<notifCaller>();
        foreach(GameObject g in notifCallerScript.momTextsAlert2){
            if(g.activeSelf){
                g.SetActive(false);
            }
        }
        PlayerPrefs.SetInt("MomAlerted2",0);
    }

    private void OnTriggerEnter(Collider other) {
        if(other.tag == "Player"){
            // callMumNotificationAleart resets MomAlerted to 0 in its Start, so a value saved by
            // an earlier run does not pass this check while that object is in the scene.
            if(PlayerPrefs.GetInt("MomAlerted") == 1){
                notifCallerScript.MumAlert2();
            }
        }
    }
}
