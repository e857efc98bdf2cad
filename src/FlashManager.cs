/*
 * Plays a one-time flash scare: once flashReady is set and the view trigger reports on screen,
 * Update starts the flash sound and footsteps, and FlashOff pulses the light, switches to the
 * whisper, waits, then calls horrorManager.Perform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FlashManager : MonoBehaviour
{
	private gameManager gm;
	public bool flashReady;
	
	bool once;

	public ViewTrigger flashViewTrigger;
	public GameObject flashLight;
	AudioSource flashAS;
	Light flashLightComp;

	public AudioClip footsteps;
	public AudioClip whisper;

	public AudioSource woodenfootsteps;

	FinalHorrorManagerEP2 horrorManager;

	void Start()
	{
		horrorManager = GetComponent<FinalHorrorManagerEP2>();
		flashAS = flashLight.GetComponent<AudioSource>();
		flashLightComp = flashLight.GetComponent<Light>();
		gm = GetComponent<gameManager>();
		flashLight.SetActive(true);
		// The light object stays active, but its Light stays off until FlashOff turns it on for
		// 0.2 seconds.
		flashLightComp.enabled = false;
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.F) && gm.test)
		{
			flashReady = true;
		}
		
		if (!once && flashReady && flashViewTrigger.onScreen)
		{
			print("flashing now");
			flashAS.Play();
			StartCoroutine(FlashOff());
			woodenfootsteps.clip = footsteps;
			woodenfootsteps.Play();
			// Without this flag the sequence would restart every frame while flashReady and
			// onScreen both hold.
			once = true;
		}
	}
	
	IEnumerator FlashOff()
	{
		yield return new WaitForSeconds(0.4f);
		flashLightComp.enabled = true;
		yield return new WaitForSeconds(0.2f);
		flashLightComp.enabled = false;
		yield return new WaitForSeconds(2f);
		woodenfootsteps.Stop();
		woodenfootsteps.clip = whisper;
		woodenfootsteps.Play();
		
		if (gm.test)
		{
			yield return new WaitForSeconds(0.1f);

		}
		else
		{
			yield return new WaitForSeconds(8f);

		}
		
		horrorManager.Perform();
	}
}
