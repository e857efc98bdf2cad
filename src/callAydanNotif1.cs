/*
 * Hides any active entries of aydanTexts1 on the GM object's notifCallerEP2 at Start. It then
 * calls AydanNotification1 on every entry by an object tagged "Car".
 */
using UnityEngine;

public class callAydanNotif1 : MonoBehaviour
{
    notifCallerEP2 notifCallerScript;
    // Start is called before the first frame update
    void Start()
    {
        notifCallerScript = GameObject.FindGameObjectWithTag("GM").GetComponent<notifCallerEP2>();
        foreach (GameObject text in notifCallerScript.aydanTexts1)
        {
            if (text.activeSelf)
            {
                text.SetActive(false);
            }
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Car")
        {
            notifCallerScript.AydanNotification1();
        }
    }
}
