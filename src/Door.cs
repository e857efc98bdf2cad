/*
 * Lets the player open and close this door by clicking it while within 2 units, with an animation
 * and a sound for each change and the state kept in opened. Each frame Update measures the
 * player's distance and casts a ray from the camera through the mouse, acting only on the frame a
 * button is pressed and only when the ray hits this door's own collider. An exit door never opens
 * from a click. OpenDoor and CloseDoor switch the state from other code with a different pair of
 * animations.
 */
using UnityEngine;

public class Door : MonoBehaviour {

	private float distance;
	public GameObject player;
	Ray ray;

	showThisSub sub;

	AudioSource doorSource;
	public AudioClip doorOpen;
	public AudioClip doorClose;

	public bool opened;

	public bool thisIsAnExitDoor;

	audioList theAudioList;
			
	void Start () {
		opened = false;
		doorSource = gameObject.GetComponent<AudioSource>();
		theAudioList = GameObject.FindGameObjectWithTag("GM").GetComponent<audioList>();
		// Starting far away keeps every distance < 2 check false until a player is assigned and
		// measured.
		distance = 100.0f;
	}

	public void OpenDoor(){
		gameObject.GetComponent<Animation>().Play("DoorOpenInv");
		opened = true;
		doorSource.PlayOneShot(doorOpen);
	}

	public void CloseDoor(){
		gameObject.GetComponent<Animation>().Play("DoorCloseInv");
		opened = false;
		doorSource.PlayOneShot(doorClose);
	}

	void Update () {

		if(opened == false){

			if(player != null){
				distance = Vector3.Distance(transform.position, player.transform.position);
			}
			
			ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit Hit;

			if (Input.GetButtonDown ("Fire1") && distance < 2 && Physics.Raycast (ray, out Hit) && Hit.collider.gameObject == gameObject && !thisIsAnExitDoor) {

				gameObject.GetComponent<Animation>().Play("MotelMainDoorOpen");
				opened = true;
				doorSource.PlayOneShot(doorOpen);
				
			}
			else if (Input.GetButtonDown ("Fire1") && distance < 2 && Physics.Raycast (ray, out Hit) && Hit.collider.gameObject == gameObject && thisIsAnExitDoor && ((PlayerPrefs.GetInt("InvaderSeen1") != 1) || PlayerPrefs.GetInt("Invader1Sorted") != 0)) {
					
				// This branch runs when InvaderSeen1 is not 1 or Invader1Sorted is not 0;
				// otherwise clicking the exit door does nothing.
				sub = FindObjectOfType(typeof(showThisSub)) as showThisSub;
				sub.ShowSubAndClose(Defto.getText("I didn't wanna go out that night"));
				player.GetComponent<AudioSource>().PlayOneShot(theAudioList.getHesitation(), 0.3f);
			}
		} else {

			if(player != null){
				distance = Vector3.Distance(transform.position, player.transform.position);
			}
			ray = Camera.main.ScreenPointToRay (Input.mousePosition);

			// Closing also accepts the F key, while opening needs Fire1.
			if(Input.GetButtonDown("Fire1") || Input.GetKeyDown(KeyCode.F)){
				RaycastHit Hit;
			
				if (distance < 2 && Physics.Raycast (ray, out Hit) && Hit.collider.gameObject == gameObject) {
						gameObject.GetComponent<Animation>().Play("MotelMainDoorClose");
						opened = false;
						doorSource.PlayOneShot(doorClose);
					}
			}
		}
	}
}
