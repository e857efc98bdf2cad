/*
 * Sets playerHere while a collider tagged "Player" is inside this trigger, and clears it when that
 * collider leaves.
 */
using UnityEngine;

public class isPlayerHere : MonoBehaviour
{
    public bool playerHere;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            playerHere = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            playerHere = false;
        }
    }
}
