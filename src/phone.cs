/*
 * Handles a click on the phone from within two units. Depending on PlayerPrefs it either fades to
 * black and starts the mom conversation, or fades out, shows a nothing-to-do subtitle and fades
 * back in. It also fades the black panel out when gameManager raises sceneStarted.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class phone : MonoBehaviour
{
    public bool nothingToDoWithPhone;
    private Ray ray;
    private float distance;
    public GameObject mainPlayer;
    public Camera playerCam;
    public Image blackPanel;
    public introSubChain momConvoText;
    public GameObject convoCanvas;
    private showThisSub sub;
    private bool dontAgain;

    void Start(){
        sub = FindObjectOfType(typeof(showThisSub)) as showThisSub;

        // Reset on each start, so TalkedToMom is 1 only after the mom call in this session.
        PlayerPrefs.SetInt("TalkedToMom", 0);
    }

    void Update(){

        distance = Vector3.Distance(transform.position, mainPlayer.transform.position);

        ray = playerCam.ScreenPointToRay(Input.mousePosition);

        if(Input.GetButtonDown("Fire1") && distance < 2){
            RaycastHit hit;
            if(Physics.Raycast(ray, out hit)){
                // nothingToDoWithPhone is checked first, so it blocks the mom call even when
                // HelloGrandpaSorted is 1.
                if(hit.collider.gameObject == gameObject && nothingToDoWithPhone){
                    StartCoroutine(phoneNoUse());
                }else if(hit.collider.gameObject == gameObject && PlayerPrefs.GetInt("HelloGrandpaSorted") == 1){
                    StartCoroutine(MomConvo());
                    PlayerPrefs.SetInt("TalkedToMom", 1);
                    convoCanvas.SetActive(true);
                }else if(hit.collider.gameObject == gameObject){
                    StartCoroutine(phoneNoUse());
                }
            }
        }
    }

    IEnumerator MomConvo(){
        // Passing true makes the fade ignore Time.timeScale.
        blackPanel.CrossFadeAlpha(1, 1.0f, true);
        yield return new WaitForSeconds(1.5f);
        momConvoText.ShowText();
        yield return new WaitForSeconds(2f);
    }

    private void OnEnable() {
        // Subscribing to the static event here and removing it in OnDisable keeps a disabled or
        // destroyed phone from being called.
        gameManager.sceneStarted += FadeOutBlack;
    }
    private void OnDisable() {
        gameManager.sceneStarted -= FadeOutBlack;
    }

    void FadeOutBlack(){
        blackPanel.CrossFadeAlpha(0, 1.0f, true);
    }

    IEnumerator phoneNoUse(){
        blackPanel.CrossFadeAlpha(1, 1.0f, true);
        yield return new WaitForSeconds(1.5f);
        sub.ShowSub(Defto.getText("I had nothing to do with the phone"));
        yield return new WaitForSeconds(2);
        sub.ShowSub("");
        blackPanel.CrossFadeAlpha(0, 1.0f, true);
        // The longer explanation about the mom's calls plays only on the first refusal; later
        // clicks get just the short line.
        if(!dontAgain){ //explain how I usually use my phone
            dontAgain = true;
            yield return new WaitForSeconds(2);
            sub.ShowSub(Defto.getText("though my mom usually called me by evening to ask me things like"));
            yield return new WaitForSeconds(4);
            sub.ShowSub(Defto.getText("if I have eaten anything and if I have fixed my schedule back to normal"));
            yield return new WaitForSeconds(5);
            sub.CloseSub();
        }
    }
}
