using UnityEngine;

/// <summary>
/// Starts the trucker dialogues when the pickup truck object enters this trigger.
/// </summary>
public class DriverConversationTrigger : MonoBehaviour
{
    public GameObject pickupTruck;
    public truckerDialoguesInside truckerDialogues;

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
        // Only the assigned truck counts; the player or other colliders entering do nothing.
        if(other.gameObject == pickupTruck)
        {
            truckerDialogues.StartDialogues();
        }
    }

}
