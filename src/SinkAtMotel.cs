using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//this script controls the sink objects in the motel bathroom. Players can use the sink to run the tap or take the med, which later readies the flash.
public class SinkAtMotel : MonoBehaviour
{
    float distance;
    Ray ray;
    public GameObject mainPlayer;
    private Image blackPanel;
    private AudioSource AS;
    public AudioClip tapWater;
    public AudioClip medSeq;
    public bool medTaken;
    public GameObject med3D;//the 3D med object allowing for the player to take the med
    public GameObject phoneBlur;
    public GameObject playerCamera;
    public FlashManager flashManager;
    public MotelMainDoor roomDoor;//if the door is open when trying to use the sink, send player a sub.
    private float blackFadeTime = 1.0f;
    private showThisSub sub;

    void Start()
    {
        blackPanel = GameObject.FindGameObjectWithTag("BlackPanel").GetComponent<Image>();
        sub = FindObjectOfType(typeof(showThisSub)) as showThisSub;
        AS = GetComponent<AudioSource>();
    }

    void Update()
    {


        ray = Camera.main.ScreenPointToRay(Input.mousePosition);//make raycast
        RaycastHit hit;//make the raycast hit possibilities
        distance = Vector3.Distance(transform.position, mainPlayer.transform.position);

        if (Input.GetButtonDown("Fire1") && distance < 1.5)//if the user clicks the mouse
        {
            if (Physics.Raycast(ray, out hit) && hit.collider.gameObject == this.gameObject)
            {
                // The door must be closed to use the sink; otherwise only a subtitle is shown.
                if (roomDoor.opened == true)
                {
                    sub.ShowSubAndClose(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "doorWasOpen"));
                }
                else
                {
                    // The medicine is taken once, only if the GotMed preference is 1; every other
                    // click runs the tap.
                    if (PlayerPrefs.GetInt("GotMed") == 1 && medTaken == false)
                    {
                        StartCoroutine(Wait(medSeq, true));
                        // Set at once rather than after the fade, so a second click during the
                        // sequence runs the tap instead.
                        medTaken = true;
                    }
                    else
                    {
                        StartCoroutine(Wait(tapWater, false));
                    }
                }
            }
        }
    }

    IEnumerator Wait(AudioClip AC, bool isMed)
    {
        blackPanel.CrossFadeAlpha(1, blackFadeTime, true);
        // Waits 0.5s past the fade so the sound starts on a fully black screen.
        yield return new WaitForSeconds(blackFadeTime + 0.5f);
        AS.clip = AC;
        AS.Play();

        if (isMed)
        {
            med3D.SetActive(false);
            phoneBlur.SetActive(false);
            playerCamera.GetComponent<CameraFilterPack_AAA_Blood_Hit>().enabled = false;
            // Taking the medicine locks the room door and changes its door code.
            roomDoor.notOpenable = true;
            roomDoor.doorCode = "MAIN ROOM DOOR DARK";
        }

        // Black screen holds for the clip length, so a 6s clip keeps it black for 6s plus the 1.5s
        // wait.
        yield return new WaitForSeconds(AC.length);

        blackPanel.CrossFadeAlpha(0, blackFadeTime, true);

        if (isMed)
        {
            // The flash becomes ready 12 seconds after the screen begins fading back.
            yield return new WaitForSeconds(12);
            flashManager.flashReady = true;
        }
    }
}
