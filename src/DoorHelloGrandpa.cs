/*
 * Runs a clickable door that also drives a scripted scare. Clicking it within 2 units while it is
 * closed hides helloGrandpaOBJ, plays the open animation and sound, and calls DoorOpened on
 * jumpscareCube. While the door is open, helloGrandpaOBJ is set inactive again every frame, and
 * the door closes on Fire1 or F only while canClose is true. As an exit door it stays shut and
 * instead shows a subtitle and a hesitation sound when the stored invader flags allow it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoorHelloGrandpa : MonoBehaviour {

	private float distance;
	public GameObject player;
	Ray ray;

	showThisSub sub;

	AudioSource doorSource;
	public AudioClip doorOpen;
	public AudioClip doorClose;

	public bool opened;

	public bool thisIsAnExitDoor;
	public bool invDoor = true;

	audioList theAudioList;

	bool doorHasOpended;
	public openBlinds helloGranpaBlinds;

	public GameObject helloGrandpaOBJ;

	public GameObject helloGrandpaJumpscare;
	public jumpscareCube jumpscareCube;
	bool canClose;
			
	void Start () {
		opened = false;
		doorSource = gameObject.GetComponent<AudioSource>();
		theAudioList = GameObject.FindGameObjectWithTag("GM").GetComponent<audioList>();
		distance = 100.0f;
		// Looked up once here, so the exit-door branch can show its subtitle without searching on
		// each click.
		sub = FindObjectOfType(typeof(showThisSub)) as showThisSub;
		canClose = true;
	}

	/// <summary>
	/// Both coroutines set HelloGrandpaSorted to 1 in PlayerPrefs at once, then wait 2 seconds with
	/// nothing after the wait.
	/// </summary>
	IEnumerator GoesOutAfterSeeing(){
		PlayerPrefs.SetInt("HelloGrandpaSorted", 1);
		yield return new WaitForSeconds(2f);
	}

	IEnumerator GoesOutNoSeeing(){
		PlayerPrefs.SetInt("HelloGrandpaSorted", 1);
		yield return new WaitForSeconds(2f);
	}

	void Update () {

		if(opened == false){

			if(player != null){
				distance = Vector3.Distance(transform.position, player.transform.position);
			}
			
			ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit Hit;

			if (Input.GetButtonDown ("Fire1") && distance < 2 && Physics.Raycast (ray, out Hit) && Hit.collider.gameObject == gameObject && !thisIsAnExitDoor) {

				helloGrandpaOBJ.SetActive(false);
				gameObject.GetComponent<Animation>().Play("DoorOpenInv");
				opened = true;
				doorSource.PlayOneShot(doorOpen);
				jumpscareCube.DoorOpened();

			}

			else if (Input.GetButtonDown ("Fire1") && distance < 2 && Physics.Raycast (ray, out Hit) && Hit.collider.gameObject == gameObject && thisIsAnExitDoor && ((PlayerPrefs.GetInt("InvaderSeen1") != 1) || PlayerPrefs.GetInt("Invader1Sorted") != 0)) {
					
				sub.ShowSubAndClose(Defto.getText("I didn't wanna go out that night"));
				player.GetComponent<AudioSource>().PlayOneShot(theAudioList.getHesitation(), 0.3f);
			}
		} else {

			// Because this runs on every open frame, the object stays hidden even if something
			// else turns it back on.
			helloGrandpaOBJ.SetActive(false);
		

			if(canClose){
			// Unlike the closed branch, this reads player without a null check, so player must be
			// assigned before the door is opened.
			distance = Vector3.Distance(transform.position, player.transform.position);
			ray = Camera.main.ScreenPointToRay (Input.mousePosition);

				if(Input.GetButtonDown("Fire1") || Input.GetKeyDown(KeyCode.F)){
					RaycastHit Hit;
				
					if (distance < 2 && Physics.Raycast (ray, out Hit) && Hit.collider.gameObject == gameObject) {
							gameObject.GetComponent<Animation>().Play("DoorCloseInv");
							opened = false;
							doorSource.PlayOneShot(doorClose);
						}
				}
			}
		}
	}
}
