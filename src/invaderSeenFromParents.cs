/*
 * Makes the figure react once the player has kept it in view from the parents' bedroom for three
 * seconds. Each frame it tests whether this object's position is on screen, and when it is, it
 * starts a coroutine that checks again three seconds later. That coroutine sets the InvaderSeen1
 * PlayerPrefs flag, which is reset in Start and serves as the shared once-only latch, then turns
 * the figure toward lookatT and later lookatT2 while the walk animation and audio play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class invaderSeenFromParents : MonoBehaviour
{
    Ray ray;
    showThisSub sub;
    AudioSource audioS;

    gameManager gm;
    

    public SkinnedMeshRenderer invader;
    public bool invaderOnSight;
    Vector3 screenPoint;
    public Camera playerCamera;
    public bool onScreen;
    public isPlayerHere parentsBedroomPlayerHere;
    

    Animator animator;

    public Transform lookatT;
    public Transform lookatT2;

    bool rotateGrandpa;
    Quaternion toRotation;
    
    void Start()
    {
        animator = GetComponent<Animator>();
        sub = FindObjectOfType(typeof(showThisSub)) as showThisSub;
        audioS = gameObject.GetComponent<AudioSource>(); 
        gm= GameObject.FindGameObjectWithTag("GM").GetComponent<gameManager>();

        PlayerPrefs.SetInt("InvaderSeen1", 0);
        PlayerPrefs.SetInt("Invader1Sorted", 0);
        // Hides the mesh at start; this class never shows it again.
        invader.enabled = false;
    }
 
    void Update()
    {
        
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        screenPoint = playerCamera.WorldToViewportPoint(gameObject.transform.position);
        // On screen means viewport x and y strictly between 0 and 1 with z > 0 (in front).
        // Example: (0.5, 0.5, 4) passes; (0.5, 0.5, -4) is behind the camera. Only the pivot is
        // tested, not the bounds or occlusion.
        onScreen = screenPoint.z > 0 && screenPoint.x > 0 && screenPoint.x < 1 && screenPoint.y > 0 && screenPoint.y < 1;

        // A new coroutine starts every frame this holds, until one of them sets InvaderSeen1 three
        // seconds later; only that first one acts.
        if (onScreen == true && PlayerPrefs.GetInt("InvaderSeen1") == 0 && parentsBedroomPlayerHere.playerHere == true)
        {
            StartCoroutine(StillLooking());
        }


        if(rotateGrandpa)
        {
            // Eases a share of the remaining angle each frame toward whichever target toRotation
            // holds at the time.
            transform.rotation = Quaternion.Lerp(transform.rotation, toRotation, Time.deltaTime);
        }
        
    }

    IEnumerator StillLooking()
    {
        yield return new WaitForSeconds(3f);
        // The recheck needs the figure on screen but no longer needs the player in the bedroom.
        if(onScreen == true && PlayerPrefs.GetInt("InvaderSeen1") == 0)
        {
            PlayerPrefs.SetInt("InvaderSeen1", 1);


            Vector3 direction = lookatT.position - transform.position;
            toRotation = Quaternion.LookRotation(direction);
            rotateGrandpa = true;
            animator.SetBool("Walk", true);
            audioS.Play();
            // After three seconds the target switches, and the Update lerp turns the figure toward
            // lookatT2.
            yield return new WaitForSeconds(3f);
            direction = lookatT2.position - transform.position;
            toRotation = Quaternion.LookRotation(direction);
        }
    }
}
