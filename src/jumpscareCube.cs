/*
 * Stages a one-shot scare. The scare can fire only after DoorOpened has been called and
 * jumpscareWaitTime seconds have passed. It then fires on the first frame where the player stands
 * inside the jumpscareTriggerHello volume and this object is within the camera's view. Firing
 * shows and animates grandpa, then Delay adds the sound, camera filters and frozen player, and
 * quits the application 11 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class jumpscareCube : MonoBehaviour
{
    Vector3 screenPoint;
    public Camera playerCamera;
    public bool onScreen;
    public AudioSource[] audios;
    public AudioSource audioSource;
    public AudioSource eerie;
    public jumpscareTriggerHello jumpscareTrigger;
    public AudioClip jumpscareSound1;
    public AudioClip jumpscareSound2;
    public AudioClip glitchBeforeQuit;
    public GameObject grandpa;
    public GameObject jumpscareLight;
    public GameObject playerCam;
    /// <summary>
    /// Set only by the jumpscare coroutine, so it stays false until DoorOpened has been called and
    /// the wait has passed.
    /// </summary>
    bool jumpscareReady;
    /// <summary>
    /// Latches true on the firing frame so Update starts Delay at most once.
    /// </summary>
    bool jumpGo;
    public float jumpscareWaitTime = 1f;
    public FirstPersonAIO playerScript;
    escPhone escPhone;
    // Start is called before the first frame update
    void Start()
    {
        // Replaces any Inspector value with this object's own AudioSource, which Delay uses for
        // the scare sound.
        audioSource = GetComponent<AudioSource>();
        // Start hides the light, grandpa and every camera filter so that Delay can switch them on
        // together.
        jumpscareLight.SetActive(false);
        escPhone = GameObject.FindGameObjectWithTag("GM").GetComponent<escPhone>();
        grandpa.SetActive(false);
        playerCamera.gameObject.GetComponent<CameraFilterPack_3D_Ghost>().enabled = false;
        playerCamera.gameObject.GetComponent<CameraFilterPack_3D_Anomaly>().enabled = false;
        playerCamera.gameObject.GetComponent<CameraFilterPack_Blur_Focus>().enabled = false;
        playerCamera.gameObject.GetComponent<CameraFilterPack_Distortion_Dream>().enabled = false;
        playerCamera.gameObject.GetComponent<CameraFilterPack_Real_VHS>().enabled = false;
        playerCamera.gameObject.GetComponent<CameraFilterPack_Film_Grain>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Viewport coordinates run 0..1 across the view, with z as the distance in front of the
        // camera. For example, (0.5, 0.5, 3) is centered ahead, while a negative z is behind the
        // camera and counts as off screen.
        screenPoint = playerCamera.WorldToViewportPoint(transform.gameObject.transform.position);
        onScreen = screenPoint.z > 0 && screenPoint.x > 0 && screenPoint.x < 1 && screenPoint.y > 0 && screenPoint.y < 1;
        if (jumpscareReady == true && jumpscareTrigger.standingOnDoor == true && onScreen == true && jumpGo == false)
        {
            print("jumpscare");
            grandpa.SetActive(true);
            grandpa.GetComponent<Animator>().SetBool("kill", true);
            StartCoroutine(Delay());
            jumpGo = true;
        }
    }

    public void DoorOpened()
    {
       foreach(AudioSource a in audios)
        {
            a.Stop();
        }
       StartCoroutine(jumpscare());
    }

    IEnumerator Delay()
    {
        yield return new WaitForSeconds(0.2f);
        audioSource.clip = jumpscareSound1;
        audioSource.Play();
        escPhone.enabled = false;
        playerCamera.gameObject.GetComponent<CameraFilterPack_3D_Ghost>().enabled = true;
        playerCamera.gameObject.GetComponent<CameraFilterPack_3D_Anomaly>().enabled = true;
        playerCamera.gameObject.GetComponent<CameraFilterPack_Blur_Focus>().enabled = true;
        playerCamera.gameObject.GetComponent<CameraFilterPack_Distortion_Dream>().enabled = true;
        playerCamera.gameObject.GetComponent<CameraFilterPack_Real_VHS>().enabled = true;
        playerCamera.gameObject.GetComponent<CameraFilterPack_Film_Grain>().enabled = true;
        eerie.clip = glitchBeforeQuit;
        eerie.Play();
        playerScript.gameObject.GetComponent<Rigidbody>().isKinematic = true;
        // A kinematic body is no longer moved by physics, and the disabled controller takes no
        // input, so the player stays fixed until the quit.
        playerScript.enabled = false;
        jumpscareLight.SetActive(true);
        yield return new WaitForSeconds(11f);
        print("Game Crashed");
        Application.Quit();

    }
    IEnumerator jumpscare()
    {
        yield return new WaitForSeconds(jumpscareWaitTime);
        jumpscareReady = true;
    }
}
