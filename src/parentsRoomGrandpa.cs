/*
 * Runs a chasing figure that turns toward the player's foot and plays its run animation once
 * isHunting is set. When it touches the player it runs a death sequence: camera filters, sounds
 * and frozen controls, then the application quits after six seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class parentsRoomGrandpa : MonoBehaviour {
    public bool isHunting;
    private bool once;
    public AudioSource[] audios;
    public AudioClip glitchBeforeQuit;
    public AudioSource eerie, deathSound;
    public GameObject player, playerCamera;
    public Transform playerFoot;
    private FirstPersonAIO playerScript;
    private horrorEventsHandler horrorEventsHandler;
    private escPhone escPhone;

    private void Start(){
        horrorEventsHandler = GameObject.FindGameObjectWithTag("GM").GetComponent<horrorEventsHandler>();
        playerScript = player.GetComponent<FirstPersonAIO>();
        escPhone = GameObject.FindGameObjectWithTag("GM").GetComponent<escPhone>();
    }

	void Update () {
		if(isHunting == true){
            transform.LookAt(playerFoot);
            GetComponent<Animator>().SetBool("run", true);
            // Its own audio starts and the listed sources stop only on the first hunting frame;
            // later frames only keep facing and running.
            if(once == false){
                GetComponent<AudioSource>().Play();
                foreach (AudioSource audio in audios) {
                    audio.Stop();
                }
                once = true;
            }
        }
	}

    void OnCollisionEnter(Collision collision) {
        if(collision.gameObject.tag == "Player"){
            // Marks the player dead for the horror events handler and disables the phone script on
            // the GM.
            horrorEventsHandler.playerDead = true;
            escPhone.enabled = false;
            playerCamera.gameObject.GetComponent<CameraFilterPack_3D_Ghost>().enabled = true;
            playerCamera.gameObject.GetComponent<CameraFilterPack_3D_Anomaly>().enabled = true;
            playerCamera.gameObject.GetComponent<CameraFilterPack_Blur_Focus>().enabled = true;
            playerCamera.gameObject.GetComponent<CameraFilterPack_Distortion_Dream>().enabled = true;
            playerCamera.gameObject.GetComponent<CameraFilterPack_Real_VHS>().enabled = true;
            playerCamera.gameObject.GetComponent<CameraFilterPack_Film_Grain>().enabled = true;
            eerie.clip = glitchBeforeQuit;
            eerie.Play();
            deathSound.Play();
            // Making the body kinematic and disabling FirstPersonAIO stops both physics and input
            // from moving the player.
            playerScript.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            playerScript.enabled = false;
            StartCoroutine(Death());
        }
    }

    IEnumerator Death(){
        yield return new WaitForSeconds(6f);
        print("Game Crashed");
        // Application.Quit has no effect in the editor, so there only the message appears.
        Application.Quit();
    }
}
