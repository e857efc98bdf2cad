/*
 * Tracks whether a collider tagged Player is inside this trigger; jumpscareCube reads
 * standingOnDoor as one of its firing conditions.
 */
using UnityEngine;

public class jumpscareTriggerHello : MonoBehaviour
{
    public bool standingOnDoor;
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            standingOnDoor = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            standingOnDoor = false;
        }
    }
}
