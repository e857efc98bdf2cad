/*
 * Plays the footsteps sound the first time a Player-tagged collider enters; later entries are
 * ignored.
 */
using UnityEngine;

public class footstepsTrigger : MonoBehaviour
{
    bool triggered;
    public AudioSource footstepsAS;

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player" && !triggered)
        {
            footstepsAS.Play();
            triggered = true;
        }
    }
}
