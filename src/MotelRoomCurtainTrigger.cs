/*
 * Swaps the room's curtain and blinds visuals when the player crosses this trigger, and opens or
 * closes the linked door when an object tagged Tommy crosses it. The inside flag sets the
 * direction: an inside trigger shows the blinds and opens the door, and any other trigger shows
 * the curtain and closes the door.
 */
using UnityEngine;

public class MotelRoomCurtainTrigger : MonoBehaviour
{
    public bool inside;
    public GameObject curtainObject;
    public GameObject blindsObject;
    public GameObject blindLight;
    public MotelMainDoor door;
    public bool scene2;

    void Update()
    {
        
    }


    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            if (inside)
            {
                PlayerInside();
            }
            else if(inside == false)
            {
                PlayerOutside();
            }
        }
        else if(other.tag == "Tommy")
        {
            if (inside)
            {
                // The door is opened only if it reports closed and closed only if it reports
                // opened, so repeated entries don't call the door again.
                if (door.opened == false)
                {
                    door.OpenDoor();
                }
            }
            else if (inside == false)
            {
                if (door.opened == true)
                {
                    door.CloseDoor();
                }
            }
        }
    }


    private void PlayerOutside()
    {
            curtainObject.SetActive(true);
            blindsObject.SetActive(false);
        // blindLight is optional; an unassigned reference tests false here, so the curtain and
        // blinds swap still runs without it.
        if (blindLight)
        {
            blindLight.SetActive(false);
        }
    }

    private void PlayerInside()
    {
            curtainObject.SetActive(false);
            blindsObject.SetActive(true);
        if (blindLight)
        {
            blindLight.SetActive(true);
        }
    }
}
