/*
 * Ends the run when a Player-tagged or Car-tagged collider enters this trigger. It marks the game
 * manager dead, silences the listed audio, blocks the phone menu, hides the van path, turns on
 * camera filter effects, freezes control and plays the death sounds. Ten seconds later it loads
 * the "main menu EP2" scene. The once flag lets the sequence run a single time, whichever tag
 * arrives first. escPhone and gameManager both come from the GM-tagged object in Start, so that
 * object must carry both.
 */
using System.Collections;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine;
using UnityEngine.SceneManagement;

public class crashOnCollision : MonoBehaviour
{
    /// <summary>
    /// Every source in this array is stopped at the moment of the crash, so sounds that must keep
    /// playing should not be listed here.
    /// </summary>
    public AudioSource[] audios;
    public AudioClip glitchBeforeQuit;
    public AudioSource eerie;
    public AudioSource deathSound;
    public AudioSource heartBeatAS;
    public AudioSource thud;

    public GameObject player;

    public GameObject playerCamera;
    public GameObject vanPath;

    public GameObject carCam1;
    public GameObject carCam2;

    escPhone escPhone;
    /// <summary>
    /// Set at the end of either branch; both branches check it, so a later Player or Car entry does
    /// nothing.
    /// </summary>
    bool once;
    gameManager gm;

    public GameObject crashLight;
    // Start is called before the first frame update
    void Start()
    {
        escPhone = GameObject.FindGameObjectWithTag("GM").GetComponent<escPhone>();
        gm = GameObject.FindGameObjectWithTag("GM").GetComponent<gameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            if (!once)
            {
                gm.isDead = true;
                foreach (AudioSource asAll in audios)
                {
                    asAll.Stop();
                }
                // Disabling escPhone stops its Update, so Escape can no longer open the phone
                // during the death sequence.
                escPhone.enabled = false;
                vanPath.SetActive(false);
                // playerCamera must carry all five filter components, since each GetComponent
                // result is used without a null check.
                playerCamera.gameObject.GetComponent<CameraFilterPack_3D_Anomaly>().enabled = true;
                playerCamera.gameObject.GetComponent<CameraFilterPack_Blur_Focus>().enabled = true;
                playerCamera.gameObject.GetComponent<CameraFilterPack_Distortion_Dream>().enabled = true;
                playerCamera.gameObject.GetComponent<CameraFilterPack_Real_VHS>().enabled = true;
                playerCamera.gameObject.GetComponent<CameraFilterPack_Film_Grain>().enabled = true;

                player.GetComponent<FirstPersonController>().enabled = false;
                player.GetComponent<MouseLook>().enabled = false;
                eerie.clip = glitchBeforeQuit;
                eerie.Play();

                thud.volume = 1;
                thud.Play();
                deathSound.Play();
                heartBeatAS.Play();
                // The crash light is optional and only used in the on-foot branch.
                if (crashLight)
                {
                    crashLight.SetActive(true);
                }

                
                StartCoroutine(Death());
                once = true;
            }
        } else if(other.gameObject.tag == "Car")
        {
            if (!once)
            {
                gm.isDead = true;
                foreach (AudioSource asAll in audios)
                {
                    asAll.Stop();
                }
                escPhone.enabled = false;
                vanPath.SetActive(false);
                // In the car branch the filters go on carCam1 and carCam2 instead; carCam2 gets
                // four of them, without the anomaly filter.
                carCam1.gameObject.GetComponent<CameraFilterPack_3D_Anomaly>().enabled = true;
                carCam1.gameObject.GetComponent<CameraFilterPack_Blur_Focus>().enabled = true;
                carCam1.gameObject.GetComponent<CameraFilterPack_Distortion_Dream>().enabled = true;
                carCam1.gameObject.GetComponent<CameraFilterPack_Real_VHS>().enabled = true;
                carCam1.gameObject.GetComponent<CameraFilterPack_Film_Grain>().enabled = true;

                carCam2.gameObject.GetComponent<CameraFilterPack_Blur_Focus>().enabled = true;
                carCam2.gameObject.GetComponent<CameraFilterPack_Distortion_Dream>().enabled = true;
                carCam2.gameObject.GetComponent<CameraFilterPack_Real_VHS>().enabled = true;
                carCam2.gameObject.GetComponent<CameraFilterPack_Film_Grain>().enabled = true;
                carCam1.GetComponent<idleCam>().enabled = false;

                // Looks the car up by tag rather than using other, so carEP2 is disabled on
                // whichever Car-tagged object the search returns.
                GameObject.FindGameObjectWithTag("Car").GetComponent<carEP2>().enabled = false;

                eerie.clip = glitchBeforeQuit;
                eerie.Play();

                thud.volume = 1;
                thud.Play();
                deathSound.Play();
                heartBeatAS.Play();
                

            StartCoroutine(Death());
                once = true;
            }
        }
    }

    /// <summary>
    /// Waits ten seconds of scaled time so the effects and sounds play out, logs a message, then
    /// loads the menu scene.
    /// </summary>
    IEnumerator Death()
    {
        yield return new WaitForSeconds(10);
        print("Game Crashed");
        SceneManager.LoadScene("main menu EP2");
    }


}
