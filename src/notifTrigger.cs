/*
 * A trigger that fires when a car or the player enters. It calls the notification method named in
 * notifFunction on the notifCallerEP2 found on the GM-tagged object. For the motel burst it also
 * prepares the phone's network change.
 */
using UnityEngine;

public class notifTrigger : MonoBehaviour {
    private notifCallerEP2 notifCallerScript;
    public string notifFunction = "AydanNotification1";
    private escPhone escPhoneScript;
    /// <summary>
    /// Ensures Bar1 and code 4 are set only on the first entry; PhoneOpened later turns code 4 into
    /// a switch to NoService.
    /// </summary>
    private bool once;
    private void Start(){
        notifCallerScript = GameObject.FindGameObjectWithTag("GM").GetComponent<notifCallerEP2>();
        escPhoneScript = GameObject.FindGameObjectWithTag("GM").GetComponent<escPhone>();
    }

    private void OnTriggerEnter(Collider other) {
        if(other.tag == "Car" || other.tag == "Player"){
            if(notifCallerScript){
                notifCallerScript.SendMessage(notifFunction);
                //set network status to bar 1 before burst at motel
                if(notifFunction == "BurstNotificationAtMotel" && !once){
                    escPhoneScript.networkStatus = escPhone.NetworkStatus.Bar1; //for first time call
                    notifCallerScript.NotifCode = 4; //for just after the car stops
                    once = true;
                }
            }
        }
    }
}
