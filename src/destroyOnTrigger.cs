/*
 * When the assigned object enters this trigger, both it and this trigger's own object are
 * destroyed; anything else is ignored.
 */
using UnityEngine;

public class destroyOnTrigger : MonoBehaviour
{
    public GameObject toDestroyOnTrigger;

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject == toDestroyOnTrigger)
        {
            Destroy(toDestroyOnTrigger);
            Destroy(this.gameObject);
        }
    }
}
