/*
 * Tags the listed items "StoreItem" at Start and hides any active entries of notifCallerEP2's
 * aydanTexts1. Whenever a Car or Player enters this trigger while PlayerPrefs "NorwoodAlert" is 1,
 * it calls MomNotification2 and retags the items "BuyItem". This happens again on every qualifying
 * entry.
 */
using UnityEngine;

public class calMomNotif2 : MonoBehaviour
{  
    notifCallerEP2 notifCallerScript;
    public GameObject[] buyItems;
    // Start is called before the first frame update
    void Start()
    {
        foreach(GameObject item in buyItems)
        {
            item.tag = "StoreItem";
        }
        
        // The notification script is taken from the object tagged "GM".
        notifCallerScript = GameObject.FindGameObjectWithTag("GM").GetComponent<notifCallerEP2>();
        
        foreach (GameObject text in notifCallerScript.aydanTexts1)
        {
            if (text.activeSelf)
            {
                text.SetActive(false);
            }
        }

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Car" || other.tag == "Player")
        {
            if (PlayerPrefs.GetInt("NorwoodAlert") == 1)
            {
                notifCallerScript.MomNotification2();

                foreach (GameObject item in buyItems)
                {
                    item.tag = "BuyItem";
                }
            }
        }
    }
}
