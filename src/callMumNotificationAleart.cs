/*
 * At start, this resets the MomAlerted flag to 0 and hides active momTextsAleart entries. A
 * "Player" entering after DrankWater is 1 calls MumAleart, shows helloGrandpa and sets MomAlerted
 * to 1.
 */
using UnityEngine;
using Steamworks;

public class callMumNotificationAleart : MonoBehaviour
{
    notifCaller notifCallerScript;
    public GameObject helloGrandpa;
    // Start is called before the first frame update
    void Start()
    {
        notifCallerScript = GameObject.FindGameObjectWithTag("GM").GetComponent<notifCaller>();
        PlayerPrefs.SetInt("MomAlerted",0);
        foreach(GameObject g in notifCallerScript.momTextsAleart){
            if(g.activeSelf){
                g.SetActive(false);
            }
        }
    }

    private void OnTriggerEnter(Collider other) {
        if(other.tag == "Player"){
            if(PlayerPrefs.GetInt("DrankWater") == 1){
                notifCallerScript.MumAleart();
                helloGrandpa.SetActive(true);
                // callMumNotificationAlert2 checks this flag before it calls MumAlert2.
                PlayerPrefs.SetInt("MomAlerted",1);
            }
        }
    }
}
