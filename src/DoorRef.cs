using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoorRef : MonoBehaviour {

	private float distance;
	public GameObject player;
	Ray ray;

	showThisSub sub;

	AudioSource doorSource;
	public AudioClip doorOpen;
	public AudioClip doorClose;

	bool opened;
	public GameObject[] refrigLights;

	audioList theAudioList;
	IEnumerator inst; // Hang on, I need to explain this bit down below!!

	void Start () {
		opened = false;
		doorSource = gameObject.GetComponent<AudioSource>();
		theAudioList = GameObject.FindGameObjectWithTag("GM").GetComponent<audioList>();
		sub = FindObjectOfType(typeof(showThisSub)) as showThisSub;

		// Lights start off to match the closed state set above.
		foreach (GameObject refLight in refrigLights) {
			refLight.SetActive(false);
		}
	}

	void Update () {

		if(opened == false){

			if(player != null){
				distance = Vector3.Distance(transform.position, player.transform.position);
			}
			
			ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit Hit;

			// Opening takes only Fire1 on this object's collider; closing also accepts E and F.
			if (Input.GetButtonDown ("Fire1") && distance < 2 && Physics.Raycast (ray, out Hit) && Hit.collider.gameObject == gameObject) {
				gameObject.GetComponent<Animation>().Play("ref open");
				opened = true;
				doorSource.PlayOneShot(doorOpen);
				if(inst != null){
					StopCoroutine(inst); // If a light coroutine is still running we stop it first, so we dont have to wait for it to finish to begin a new coroutine.
				}
				// So after that assigns the values
				inst = openLights();
				// and then starts the coroutine
				StartCoroutine(inst);
				PlayerPrefs.SetInt("RefDoorOpen", 1);
				
				
			}

		} else {

			distance = Vector3.Distance(transform.position, player.transform.position);
			ray = Camera.main.ScreenPointToRay (Input.mousePosition);

			if(Input.GetButtonDown("Fire1") || Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.F)){
				RaycastHit Hit;
			
				if (distance < 2 && Physics.Raycast (ray, out Hit) && Hit.collider.gameObject == gameObject) {
					gameObject.GetComponent<Animation>().Play("ref close");
					opened = false;
					doorSource.PlayOneShot(doorClose);

					// Closing within 0.2 s of opening stops the pending openLights, so the
					// interior cannot light up after the door has shut.
					if(inst != null){
					StopCoroutine(inst); // Do the same thing here
					}
					inst = closeLights(); // Assign
					StartCoroutine(inst); // Start
					PlayerPrefs.SetInt("RefDoorOpen", 0);
				}
			}
		}
	}
	IEnumerator closeLights(){
			// Lights go out 0.55 s after closing, versus 0.2 s to come on.
			yield return new WaitForSeconds(0.55f);
			foreach (GameObject refLight in refrigLights) {
				refLight.SetActive(false);
				// Checked inside the loop but reset on the first pass, so the subtitle shows at
				// most once; with an empty refrigLights it never shows.
				if(PlayerPrefs.GetInt("RefDoorOpenAlert") == 1){
					sub.ShowSubAndClose(Defto.getText("and so I did"));
					PlayerPrefs.SetInt("RefDoorOpenAlert", 0);
				}
			}
	}
	IEnumerator openLights(){
		yield return new WaitForSeconds(0.2f);
		foreach (GameObject refLight in refrigLights) {
			refLight.SetActive(true);
		}
	}
}
