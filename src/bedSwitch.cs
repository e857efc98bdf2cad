/*
 * Lets the player click the bed from within 2 units to go to bed, gated by the "InBed" PlayerPrefs
 * flag, the pause state and the room door. fadeWait branches on "HomeworkDone" and "FoodDone".
 * Before either is done, it fades to black and swaps the walking player for the bed player with
 * the camera filters off. After homework, it saves object transforms through beforeLoadingNewScene
 * and loads "Scene 1 Dark". After eating but before homework, it only shows a reminder. In a
 * darkScene, Start runs fadeWait at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class bedSwitch : MonoBehaviour
{
    float distance;
    public GameObject mainPlayer;
    public GameObject bedPlayer;
    public GameObject bedCamera;
    private Ray ray;
    private showThisSub sub;
    public Camera playerCam;
    public Image blackPanel;
    public GameObject helloGranpa;
    public Door roomDoor;
    public dialogueType timeText;

    public bool darkScene;
    public float blackFadeTime = 1f;

    public beforeLoadingNewScene b4LoadingNewScene;
    private escPhone escP;
    
    // Start is called before the first frame update
    void Start()
    {
        sub = FindObjectOfType(typeof(showThisSub)) as showThisSub;
        helloGranpa.SetActive(false);

        if (darkScene)
        {
            StartCoroutine(fadeWait());
            blackPanel.CrossFadeAlpha(1f, blackFadeTime, true);
        }

        // Update reads isPaused from this escPhone component on the GM-tagged object.
        escP = GameObject.FindGameObjectWithTag("GM").GetComponent<escPhone>();    
    }

    // Update is called once per frame
    void Update()
    {
        distance = Vector3.Distance(transform.position, mainPlayer.transform.position);
        ray = playerCam.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        // GetButtonDown is true only on the press frame, so each click is tested once; distance is
        // measured between this object's pivot and the main player's pivot.
        if (Input.GetButtonDown("Fire1") && distance < 2.0f)
        {
            if (Physics.Raycast(ray, out hit))
            {
                // InBed 0 means the player is not yet in bed; fadeWait's first branch sets it to
                // 1, so later clicks are ignored.
                if (hit.collider.gameObject == gameObject && PlayerPrefs.GetInt("InBed") == 0 && !escP.isPaused)
                {
                    // Only a closed door lets the player go to bed; an open door just shows a
                    // subtitle.
                    if (roomDoor.opened == false)
                    {
                        StartCoroutine(fadeWait());
                    }
                    else if (roomDoor.opened == true)
                    {
                        sub.ShowSubAndClose(Defto.getText("I always closed my door before going to bed"));
                    }
                }
            }
        }
    }

    IEnumerator fadeWait()
    {
        //before homework scene with editable homework
        if (PlayerPrefs.GetInt("HomeworkDone") == 0 && PlayerPrefs.GetInt("FoodDone") == 0)
        {
            blackPanel.CrossFadeAlpha(1f, blackFadeTime, true);
            // Waits the fade time plus 0.5 seconds (1.5 s with the default of 1) so that the
            // player swap happens while the screen is fully black.
            yield return new WaitForSeconds(blackFadeTime + 0.5f);
            blackPanel.CrossFadeAlpha(0f, blackFadeTime, true);
            mainPlayer.SetActive(false);
            bedPlayer.SetActive(true);
            // The bed camera's three filters are turned off here; bedSwitchDark turns the same
            // three on.
            bedCamera.GetComponent<CameraFilterPack_Blur_BlurHole>().enabled = false;
            bedCamera.GetComponent<CameraFilterPack_Color_Chromatic_Plus>().enabled = false;
            bedCamera.GetComponent<CameraFilterPack_Distortion_Dream>().enabled = false;
            sub.ShowSubAndClose(Defto.getText("I went to bed again..."), 1f);
            PlayerPrefs.SetInt("InBed", 1);
        }
        //after hw, going to Scene1Dark
        else if (PlayerPrefs.GetInt("HomeworkDone") == 1)
        {
            blackPanel.CrossFadeAlpha(1f, blackFadeTime, true);
            yield return new WaitForSeconds(blackFadeTime + 0.5f);
            // PlayerPrefs keeps this flag across the scene load; the transforms saved next are
            // read back by beforeLoadingNewScene in a darkScene.
            PlayerPrefs.SetInt("RemoveInvader", 1);
            //Save the game object before leaving the scene
            b4LoadingNewScene.DoBeforeLoadingNewScene();

            //load the next Scene            
            SceneManager.LoadScene("Scene 1 Dark");
        }
        //finished eating but homework not done
        else if (PlayerPrefs.GetInt("HomeworkDone") == 0 && PlayerPrefs.GetInt("FoodDone") == 1)
        {
            // This branch has no fade and no wait, so the coroutine finishes in the same frame.
            sub.ShowSubAndClose(Defto.getText("I remember I had homework to do before going to bed again"));
        }
    }
}
