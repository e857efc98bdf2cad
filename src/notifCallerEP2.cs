using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Lean.Gui;
using UnityEngine.UI;

/// <summary>
/// Drives the phone chat notifications: each public entry shows a popup once, reveals that
/// contact's chat lines, and may set NotifCode so PhoneOpened knows which delayed replies to reveal
/// next.
/// </summary>
public class notifCallerEP2 : MonoBehaviour {
    //notif calling booleans to make sure (call only once)
    [HideInInspector] public bool aydanNotifCalled1;
    /// <summary>
    /// Each flag guards one notification so repeated trigger entries cannot replay its popup or its
    /// texts.
    /// </summary>
    [HideInInspector] public bool dadNotifCalled1, dadNotifCalled2, dadNotifCalled3;
    [HideInInspector] public bool momNotifCalled1, momNotifCalled2, momNotifCalled3;
    [HideInInspector] public bool burstNotifCalled;
    [HideInInspector] public bool dadIntoxicatedNotifCalled;

    /// <summary>
    /// One shared popup; each notification overwrites senderNameText and notificationText before
    /// pulsing it, so only the latest one is visible.
    /// </summary>
    public LeanPulse notif;

    //scene 1
    [Header("SCENE 1")] 
    public GameObject[] aydanTexts1;
    public GameObject[] dadTexts1;
    public GameObject[] dadReply1;
    public GameObject[] dadReply2;
    public GameObject[] dadTexts2;
    public GameObject[] dadTexts3;
    public GameObject[] dadReply3;
    public GameObject[] momTexts1;
    public GameObject[] momReply1;
    public GameObject[] momTexts2;
    public GameObject[] momTexts3;

    //scene 2
    [Header("SCENE 2")]
    public GameObject[] aydanBurstText;
    public GameObject[] momBurstText;
    public GameObject[] dadBurstText;
    public GameObject[] dadIntoxicatedNotifTexts;
    public GameObject[] intoxicatedRemoveTexts;

    public Text senderNameText, notificationText;
    public GameObject escInfoText;

    public GameObject momPanel;
    public bool dontHideMomPanel;

    private escPhone escPhoneScript;

    //notif call codes for phone (for the player checking the phone)
    [HideInInspector] public int NotifCode;

    //scripts to set last sibling to do graphics right on phone
    public setAsLastSibling momPanelLastSiblingScript, dadPanelLastSiblingScript;
    public setAsLastSibling aydanPanelLastSiblingScript;
    public setAsLastSibling blurPanelLastSiblightScript;
    /// <summary>
    /// Every array element must be assigned, because a null entry throws inside these loops and the
    /// arrays after it stay visible.
    /// </summary>
    void Start(){
        //hide texts at start
        if(escInfoText != null){
            escInfoText.SetActive(false);
        }

        //get escphone
        escPhoneScript = GetComponent<escPhone>();

        //hide the mom panel until the mom notification comes
        if(!dontHideMomPanel){
            // momPanel is used without a null check here and in MomNotification1, so it must be
            // assigned unless dontHideMomPanel is set.
            momPanel.SetActive(false);
        }
        
        //hide all texts in scene before notifs get called
        foreach (GameObject text in aydanTexts1) {
            if(text.activeSelf){
                text.SetActive(false);
            }
        }
        foreach (GameObject text in dadTexts1) {
            if(text.activeSelf){
                text.SetActive(false);
            }
        }
        foreach (GameObject text in dadReply1) {
            if(text.activeSelf){
                text.SetActive(false);
            }
        }
        foreach (GameObject text in dadReply2) {
            if(text.activeSelf){
                text.SetActive(false);
            }
        }
        foreach (GameObject text in dadTexts2) {
            if(text.activeSelf){
                text.SetActive(false);
            }
        }
        foreach (GameObject text in dadTexts3) {
            if(text.activeSelf){
                text.SetActive(false);
            }
        }
        foreach (GameObject text in dadReply3) {
            if(text.activeSelf){
                text.SetActive(false);
            }
        }
        foreach (GameObject text in momTexts1) {
            if(text.activeSelf){
                text.SetActive(false);
            }
        }
        foreach (GameObject text in momReply1) {
            if(text.activeSelf){
                text.SetActive(false);
            }
        }
        foreach (GameObject text in momTexts2) {
            if(text.activeSelf){
                text.SetActive(false);
            }
        }
        foreach (GameObject text in momTexts3) {
            if(text.activeSelf){
                text.SetActive(false);
            }
        }
        foreach (GameObject text in aydanBurstText) {
            if(text.activeSelf){
                text.SetActive(false);
            }
        }
        foreach (GameObject text in momBurstText) {
            if(text.activeSelf){
                text.SetActive(false);
            }
        }
        foreach (GameObject text in dadBurstText) {
            if(text.activeSelf){
                text.SetActive(false);
            }
        }
        foreach (GameObject text in dadIntoxicatedNotifTexts) {
            if(text.activeSelf){
                text.SetActive(false);
            }
        }
    }

    public void HideEscInfo(){
        escInfoText.SetActive(false);
    }

    /// <summary>
    /// The hint shows 1s after the first notification and hides itself 4.8s later, about 5.8s in
    /// total, unless HideEscInfo already hid it.
    /// </summary>
    IEnumerator ShowEscInfo(){
        yield return new WaitForSeconds(1f);
        escInfoText.SetActive(true);
        yield return new WaitForSeconds(4.8f);
        if(escInfoText.activeInHierarchy){
            escInfoText.SetActive(false);
        }
    }

    /// <summary>
    /// Only this notification shows the Esc hint, so it is the one that introduces the phone.
    /// </summary>
    public void AydanNotification1(){
        if(!aydanNotifCalled1){
            //play last sibling method to show text right
            aydanPanelLastSiblingScript.LastSibling();
            //call escinfo text
            StartCoroutine(ShowEscInfo());
            //sender name
            senderNameText.text = Defto.getText("Aydan Williams");
            //notification text
            notificationText.text = Defto.getText("1 Text Messages");
            //play popup 
            notif.Pulse();
            //call bool
            aydanNotifCalled1 = true;
            //activate all chat texts
            foreach(GameObject text in aydanTexts1){
                text.SetActive(true);
            }
        }
    }
    public void DadNotification1(){
        if(!dadNotifCalled1){
            //play last sibling method to show text right
            dadPanelLastSiblingScript.LastSibling();
            //sender name
            senderNameText.text = Defto.getText("Dad");
            //notification text
            notificationText.text = Defto.getText("1 Text Messages");
            //play popup 
            notif.Pulse();
            //call bool
            dadNotifCalled1 = true;
            //activate all chat texts
            foreach(GameObject text in dadTexts1){
                text.SetActive(true);
            }
            //give notif code so if the player opens the phone it will start displaying dad replies
            NotifCode = 1;
        }
    }
    public void DadNotification2(){
        if(!dadNotifCalled2){
            //play last sibling method to show text right
            dadPanelLastSiblingScript.LastSibling();
            //sender name
            senderNameText.text = Defto.getText("Dad");
            //notification text
            notificationText.text = Defto.getText("1 Text Messages");
            //play popup 
            notif.Pulse();
            //call bool
            dadNotifCalled2 = true;
            //activate all chat texts
            foreach(GameObject text in dadTexts2){
                text.SetActive(true);
            }
        }
    }
    public void DadNotification3(){
        if(!dadNotifCalled3){
            //play last sibling method to show text right
            dadPanelLastSiblingScript.LastSibling();
            //sender name
            senderNameText.text = Defto.getText("Dad");
            //notification text
            notificationText.text = Defto.getText("1 Text Messages");
            //play popup 
            notif.Pulse();
            //call bool
            dadNotifCalled3 = true;
            //activate all chat texts
            foreach(GameObject text in dadTexts3){
                text.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Unlike the other mom notifications, this one also makes the mom panel visible, so it has to
    /// fire before MomNotification2 and MomNotification3.
    /// </summary>
    public void MomNotification1(){
        if(!momNotifCalled1){
            //make mom panel appear
            momPanel.SetActive(true);
            //play last sibling method to show text right
            momPanelLastSiblingScript.LastSibling();
            //sender name
            senderNameText.text = Defto.getText("Mom");
            //notification text
            notificationText.text = Defto.getText("1 Text Messages");
            //play popup 
            notif.Pulse();
            //call bool
            momNotifCalled1 = true;
            //activate all chat texts
            foreach(GameObject text in momTexts1){
                text.SetActive(true);
            }
            // The third dad reply is revealed here, in the dad chat, at the moment the mom thread
            // opens.
            foreach(GameObject text in dadReply3){
                text.SetActive(true);
            }
            //give notif code so if the player opens the phone it will start displaying mom replies
            NotifCode = 2;
        }
    }
    public void MomNotification2(){
        if(!momNotifCalled2){
            //sender name
            senderNameText.text = Defto.getText("Mom");
            //notification text
            notificationText.text = Defto.getText("3 Text Messages");
            //play popup 
            notif.Pulse();
            //call bool
            momNotifCalled2 = true;
            //activate all chat texts
            foreach(GameObject text in momTexts2){
                text.SetActive(true);
            }
            //give notif code so if the player opens the phone it will start displaying mom replies
            NotifCode = 3;
        }
    }
    public void MomNotification3(){
        if(!momNotifCalled3){
            //sender name
            senderNameText.text = Defto.getText("Mom");
            //notification text
            notificationText.text = Defto.getText("1 Text Messages");
            //play popup 
            notif.Pulse();
            //call bool
            momNotifCalled3 = true;
            //activate all chat texts
            foreach(GameObject text in momTexts3){
                text.SetActive(true);
            }
    
        }
    }

    /// <summary>
    /// The flag is set right away, so a second trigger entry during the coroutine's waits cannot
    /// start another burst.
    /// </summary>
    public void BurstNotificationAtMotel(){
        if(!burstNotifCalled){
            StartCoroutine(burstNotification());
            burstNotifCalled = true;
        }
    }

    /// <summary>
    /// The old lines are hidden before the new ones are shown, so the chat never shows both
    /// versions at once.
    /// </summary>
    public void DadNotifWhenIntoxicated(){
        if(!dadIntoxicatedNotifCalled){
            //sender name
            senderNameText.text = Defto.getText("Dad");
            //notification text
            notificationText.text = Defto.getText("1 Text Messages");
            //play popup 
            notif.Pulse();
            //call bool
            dadIntoxicatedNotifCalled = true;

            //before activating new texts make sure to remove old ones
            foreach (GameObject text in intoxicatedRemoveTexts) {
                text.SetActive(false);
            }
  
            foreach(GameObject text in dadIntoxicatedNotifTexts){
                text.SetActive(true);
            }

            //make sure the messages based on sober, mid, or drunk appear first part of line
            if(blurPanelLastSiblightScript){
                blurPanelLastSiblightScript.LastSibling();
            }
        }
    }

    /// <summary>
    /// Codes: 1 dad reply chain, 2 mom reply, 3 mom reply shown at once, 4 signal loss after the
    /// motel burst; 0 or any other value does nothing.
    /// </summary>
    public void PhoneOpened(){
        //start showing replies sent while the player was away from the phone
        if(NotifCode == 1){ //dad1
            StartCoroutine(loadDadReply1());
        }else if(NotifCode == 2){ //mom1
            StartCoroutine(loadMomReply1());
        }else if(NotifCode == 3){ //mom2
            foreach(GameObject text in momReply1){
                text.SetActive(true);
            }
        }else if(NotifCode == 4){ //burst at the motel
            StartCoroutine(NoSignalWait());
        }

        //for the next time the phone gets opened
        NotifCode = 0;
    }

    IEnumerator NoSignalWait(){
        yield return new WaitForSeconds(2f);
        escPhoneScript.networkStatus = escPhone.NetworkStatus.NoService;
        escPhoneScript.SetNetworkStatus();
    }

    /// <summary>
    /// Three popups arrive 1s, 1.5s and 2.9s after the trigger; each replaces the previous popup's
    /// sender and text.
    /// </summary>
    IEnumerator burstNotification(){
        //dad notif
        yield return new WaitForSeconds(1f);
        senderNameText.text = Defto.getText("Dad");
        notificationText.text = CYDARIALocalizedText.GetLocalizedText("ep2_chats_dad", "Wdym Reroute");
        notif.Pulse();
        foreach(GameObject text in dadBurstText){
            text.SetActive(true);
        }
        //mom notif
        yield return new WaitForSeconds(0.5f);
        senderNameText.text = Defto.getText("Mom");
        notificationText.text = CYDARIALocalizedText.GetLocalizedText("ep2_chats_dad", "Holly?"); //had to use the same ID as duplicated IDs are overriden
        notif.Pulse();
        foreach(GameObject text in momBurstText){
            text.SetActive(true);
        }
        //aydan notif
        yield return new WaitForSeconds(1.4f);
        senderNameText.text = Defto.getText("Aydan Williams");
        notificationText.text = CYDARIALocalizedText.GetLocalizedText("ep2_chats_aydan", "where you at");
        notif.Pulse();
        foreach(GameObject text in aydanBurstText){
            text.SetActive(true);
        }
    }

    IEnumerator loadDadReply1(){
        yield return new WaitForSeconds(1.5f);
        dadPanelLastSiblingScript.LastSibling();
        foreach(GameObject text in dadReply1){
            text.SetActive(true);
        }
        // The scroll is reset after each reveal so the newly activated lines come into view.
        escPhoneScript.ResetScroll();
        //load the next reply right after to show it later
        StartCoroutine(loadDadReply2());
    }

    IEnumerator loadDadReply2(){
        yield return new WaitForSeconds(0.5f);
        foreach(GameObject text in dadReply2){
            text.SetActive(true);
        }
        escPhoneScript.ResetScroll();
    }

    IEnumerator loadMomReply1(){
        yield return new WaitForSeconds(1.2f);
        momPanelLastSiblingScript.LastSibling();
        foreach(GameObject text in momReply1){
            text.SetActive(true);
        }
    }
}
