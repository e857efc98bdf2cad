/*
 * Drives waking up in bed. Clicking the alarm clock within 10 units stops its ring and plays the
 * off sound. The first click outside a dark scene also shows a subtitle and the get-up hint. After
 * that click, or at any time in a dark scene, pressing Space while not paused fades to black,
 * swaps the bed player for the main player and sets PlayerPrefs "InBed" back to 0; Start sets it
 * to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class sleepCamRaycast : MonoBehaviour {

    public GameObject alarmClock;
    public AudioClip alarmOffSound;
    showThisSub sub;
    public GameObject bedPlayer, mainPlayer;
    public GameObject getUpText;
    public bool clicked, gotUpOnce;
    public Image blackPanel;
    public float blackFadeTime = 1f;
    public bool darkScene;
    escPhone escP;

    // Start is called before the first frame update
    void Start() {
        sub = FindObjectOfType(typeof(showThisSub)) as showThisSub;
        PlayerPrefs.SetInt("InBed", 1);
        if (getUpText) getUpText.SetActive(false);
        escP = GameObject.FindGameObjectWithTag("GM").GetComponent<escPhone>();
    }

    // Update is called once per frame
    void Update() {

        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit raycastHit;

        if (Physics.Raycast(ray, out raycastHit, 10f)) {
            Debug.DrawLine(ray.origin, raycastHit.point, Color.red);
            if(Input.GetButtonDown("Fire1")) {
                if (raycastHit.collider.gameObject == alarmClock) {
                    alarmClock.GetComponent<AudioSource>().Stop();
                    alarmClock.GetComponent<AudioSource>().PlayOneShot(alarmOffSound, 0.5f);
                    AlarmClockPressed();
                }
            }
        }
        else {
            Debug.DrawLine(ray.origin, ray.origin + ray.direction * 100, Color.green);
        }

        if((clicked || darkScene) && Input.GetKeyDown(KeyCode.Space)
            && !escP.isPaused) {
            StartCoroutine(fadeWait());
        }

    }

    IEnumerator fadeWait() {
        blackPanel.CrossFadeAlpha(1, blackFadeTime, true);
        // The swap happens under a fully black panel. With blackFadeTime 1, it comes 1.5 seconds
        // after the press.
        yield return new WaitForSeconds(blackFadeTime + 0.5f);
        if (getUpText) getUpText.SetActive(false);
        // The controller is unpaused only if the pause menu was not opened during the wait.
        if (!escP.isPaused) {
            mainPlayer.GetComponent<FirstPersonAIO>().ControllerUnpause();
        }
        blackPanel.CrossFadeAlpha(0, blackFadeTime, true);
        mainPlayer.SetActive(true);
        bedPlayer.SetActive(false);
        PlayerPrefs.SetInt("InBed", 0);
        // The first get-up shows no subtitle and sets gotUpOnce. Each later get-up outside a dark
        // scene shows a one-second subtitle.
        if (gotUpOnce && !darkScene) sub.ShowSubAndClose(Defto.getText("and got up again..."), 1f);
        gotUpOnce = true;
    }

    public void AlarmClockPressed() {
        // Limits the wake-up subtitle and the hint to the first click, and never shows them in a
        // dark scene.
        if (!clicked && !darkScene) {
            
            sub.ShowSubAndClose(Defto.getText("i woke up at around 8 after a nap that evening"), 5f);
            if (getUpText) getUpText.SetActive(true);
            clicked = true;
        }
    }
}
