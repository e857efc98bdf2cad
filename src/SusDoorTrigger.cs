/*
 * When the player first enters, waits two seconds, then plays the suspicious door's close
 * animation and sound and cuts the TV volume to a third; later player entries do nothing. When the
 * creeper object enters, the door opens and closes two seconds later, and once is set so a later
 * player entry no longer starts the closing sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SusDoorTrigger : MonoBehaviour
{
    public Animation susDoorAnimation;
    public AudioSource tvAS;
    public GameObject creeper;
    private bool once;
    public MotelMainDoor susDoor;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            if(once == false)
            {
                StartCoroutine(Wait());
                once = true;
            }
        }
        else if(other.gameObject == creeper)
        {
            StartCoroutine(CreeperEnter());
        }
    }


    IEnumerator Wait()
    {
        yield return new WaitForSeconds(2);
        susDoorAnimation.Play("SusDoorClose");
        susDoorAnimation.gameObject.GetComponent<AudioSource>().PlayOneShot(susDoorAnimation.gameObject.GetComponent<MotelMainDoor>().doorClose);
        tvAS.volume = tvAS.volume / 3;
    }

    IEnumerator CreeperEnter()
    {
        susDoor.OpenDoor();
        yield return new WaitForSeconds(2);
        susDoor.CloseDoor();
        once = true;
    }
}
