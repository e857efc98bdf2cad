/*
 * Handles the bed in the night scene. Clicking it from within 2.7 units while not in bed and not
 * paused runs fadeWait, which branches on PlayerPrefs keys and the gotUp flag. The first time, it
 * plays the horror sound, types a time, turns on the ambience and three bed-camera filters, shows
 * a subtitle, and finally enables the room door. Once "MomAlerted" is set, it swaps to the
 * under-bed player; otherwise it only shows a reminder. In a darkScene, Start runs that first
 * sequence normally, or applies its end state at once when gm.test is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Steamworks;

public class bedSwitchDark : MonoBehaviour
{
    float distance;
    public GameObject mainPlayer;
    public GameObject bedPlayer;
    public GameObject bedCamera;
    public GameObject underBedPlayer;
    public GameObject underBedCamera;
    private Ray ray;
    private showThisSub sub;
    public Camera playerCam;
    public Image blackPanel;
    public GameObject helloGranpa;
    public Door roomDoor;
    public dialogueType timeText;
    public AudioSource ambience;
    public AudioSource horrorBuilder;
    public bool darkScene;
    public float blackFadeTime = 1f;
    public bool skipIntro;
    public bool gotUp;
    public gameManager gm;
    public GameObject getupText;

    private escPhone escP;

     // Start is called before the first frame update
    void Start()
    {        
        sub = FindObjectOfType(typeof(showThisSub)) as showThisSub;
        helloGranpa.SetActive(false);

        // gm.test chooses the shortcut branch below instead of the timed sequence.
        if (darkScene && !gm.test)
        {
            StartCoroutine(fadeWait());
            blackPanel.CrossFadeAlpha(1f, blackFadeTime, true);
            blackPanel.gameObject.SetActive(true);
        }
        else if (darkScene && gm.test)
        {
            roomDoor.enabled = true;
            gotUp = true;
            horrorBuilder.Play();
            // The door is enabled, disabled, and enabled again at the end of this block, so it
            // finishes enabled.
            roomDoor.enabled = false;

            timeText.StartTyping(Defto.getText("1:16 AM"));
            mainPlayer.SetActive(false);
            bedPlayer.SetActive(true);
            ambience.Play();
            bedCamera.GetComponent<CameraFilterPack_Blur_BlurHole>().enabled = true;
            bedCamera.GetComponent<CameraFilterPack_Color_Chromatic_Plus>().enabled = true;
            bedCamera.GetComponent<CameraFilterPack_Distortion_Dream>().enabled = true;
            
            blackPanel.CrossFadeAlpha(0f, blackFadeTime, true);
            // InBed 1 keeps Update from starting fadeWait again on this path.
            PlayerPrefs.SetInt("InBed", 1);
            roomDoor.enabled = true;
        }

        escP = GameObject.FindGameObjectWithTag("GM").GetComponent<escPhone>();        
    }

    // Update is called once per frame
    void Update()
    {
        distance = Vector3.Distance(transform.position, mainPlayer.transform.position);
        ray = playerCam.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        // The InBed and pause checks come before the raycast here, and the distance limit is 2.7
        // rather than 2.
        if (Input.GetButtonDown("Fire1") && distance < 2.7 && PlayerPrefs.GetInt("InBed") == 0 && !escP.isPaused)
        {
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.gameObject == gameObject)
                {
                    StartCoroutine(fadeWait());
                }
            }
        }
    }

    IEnumerator fadeWait()
    {
        //first time getting up
        if (PlayerPrefs.GetInt("TalkedToMom") == 0 && !gotUp)
        {
            blackPanel.CrossFadeAlpha(1f, blackFadeTime, true);
            gotUp = true;
            horrorBuilder.Play();
            roomDoor.enabled = true;
            // Waits the fade time plus 0.5 s, then 3 s more (4.5 s with the default) before
            // typing, then 1 s before the ambience and filters start.
            yield return new WaitForSeconds(blackFadeTime + 0.5f);

            yield return new WaitForSeconds(3f);
            timeText.StartTyping(Defto.getText("1:16 AM"));
            yield return new WaitForSeconds(1f);
            
            ambience.Play();
            bedCamera.GetComponent<CameraFilterPack_Blur_BlurHole>().enabled = true;
            bedCamera.GetComponent<CameraFilterPack_Color_Chromatic_Plus>().enabled = true;
            bedCamera.GetComponent<CameraFilterPack_Distortion_Dream>().enabled = true;

            yield return new WaitForSeconds(1f);
            // With the default fade time, the screen starts clearing 6.5 s after the click.
            blackPanel.CrossFadeAlpha(0f, blackFadeTime, true);
            sub.ShowSub(Defto.getText("I got up to get some water"));

            // The subtitle stays up for 5 s and is then closed explicitly, at the same moment the
            // door is enabled.
            yield return new WaitForSeconds(5f);
            roomDoor.enabled = true;
            sub.CloseSub();
        }
        else if (PlayerPrefs.GetInt("MomAlerted") == 1)
        {
            blackPanel.CrossFadeAlpha(1f, blackFadeTime, true);
            yield return new WaitForSeconds(blackFadeTime + 0.5f);

            mainPlayer.SetActive(false);
            underBedPlayer.SetActive(true);
            blackPanel.CrossFadeAlpha(0f, blackFadeTime, true);

            // getupText is optional; when it is unassigned, this step is skipped.
            if (getupText)
            {
                getupText.SetActive(true);
            }
        }
        else if (gotUp)
        {            
            // This branch fades to black and back while showing a reminder, without changing any
            // state.
            blackPanel.CrossFadeAlpha(1f, blackFadeTime, true);
            yield return new WaitForSeconds(blackFadeTime + 0.5f);
            sub.ShowSubAndClose(Defto.getText("I had to get water"));
            blackPanel.CrossFadeAlpha(0f, blackFadeTime, true);
        }        
    }
}
