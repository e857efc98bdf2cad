/*
 * Plays a blackout followed by an intoxication sequence when Intoxicated is called. The front-desk
 * object is hidden at once, and the screen goes black while the master mixer is silenced. After
 * four seconds, the camera filters, blur and notifier object switch on and a psychedelic track
 * fades in. After five more seconds, sound and picture return. Start hides the blur and notifier
 * so they appear only through this sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class SedateManager : MonoBehaviour
{
    public GameObject playerCamera;
    private Image blackPanel;
    public GameObject horrorAmbienceMixer;
    public AudioSource psychedelicAS;
    public AudioMixer mixerMain;

    public GameObject intoxicatedBlur;
    public GameObject dadIntoxicatedNotifCaller;
    public GameObject joeFrontDesk;

    // Start is called before the first frame update
    void Start()
    {
        blackPanel = GameObject.FindGameObjectWithTag("BlackPanel").GetComponent<Image>();
        intoxicatedBlur.SetActive(false);
        dadIntoxicatedNotifCaller.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Intoxicated()
    {
        StartCoroutine(Wait());
        joeFrontDesk.SetActive(false);
    }

    //this coroutine has a lot of camera effect stuff which make the player control experience difficult and disorienting
    IEnumerator Wait()
    {
        // A 0.01 second fade makes the black panel effectively instant, and the final argument
        // makes it ignore Time.timeScale.
        blackPanel.CrossFadeAlpha(1, 0.01f, true);
        // -80 dB is the mixer's floor, so the whole mix stays silent until the exposed Master
        // parameter is set back to 0.
        mixerMain.SetFloat("Master", -80);
        yield return new WaitForSeconds(4f);
        psychedelicAS.Play();
        // Volume is zeroed right after Play so the fade-in starts from silence.
        psychedelicAS.volume = 0;
        if (playerCamera)
        {
            playerCamera.gameObject.GetComponent<CameraFilterPack_3D_Anomaly>().enabled = true;
            playerCamera.gameObject.GetComponent<CameraFilterPack_Blur_Focus>().enabled = true;
            playerCamera.gameObject.GetComponent<CameraFilterPack_Distortion_Dream>().enabled = true;
            playerCamera.gameObject.GetComponent<CameraFilterPack_Real_VHS>().enabled = true;
            playerCamera.gameObject.GetComponent<CameraFilterPack_Film_Grain>().enabled = true;
            playerCamera.gameObject.GetComponent<CameraFilterPack_Color_RGB>().enabled = true;
        }
        intoxicatedBlur.SetActive(true);
        dadIntoxicatedNotifCaller.SetActive(true);
        StartCoroutine(FadeAudioSource.StartFade(psychedelicAS, 3, 0.4f));
        yield return new WaitForSeconds(5f);
        mixerMain.SetFloat("Master", 0);
        blackPanel.CrossFadeAlpha(0, 0.01f, true);
    }
}
