/*
 * Hides any already-active objects in aydanTexts1, taken from the notifCallerEP2 on the
 * "GM"-tagged object, when the scene starts. It then calls DadNotification1 each time an object
 * tagged "Car" enters this trigger.
 */
using UnityEngine;

public class callDadNotif1 : MonoBehaviour
{
    notifCallerEP2 notifCallerScript;
    // Start is called before the first frame update
    void Start()
    {
        notifCallerScript = GameObject.FindGameObjectWithTag("GM").GetComponent<notifCallerEP2>();
        foreach(GameObject g in notifCallerScript.aydanTexts1){
            if(g.activeSelf){
                g.SetActive(false);
            }
        }
    }

    private void OnTriggerEnter(Collider other) {
        if(other.tag == "Car"){
            notifCallerScript.DadNotification1();
        }
    }
}
