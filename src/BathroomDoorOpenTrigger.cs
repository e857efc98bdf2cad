using UnityEngine;

public class BathroomDoorOpenTrigger : MonoBehaviour
{
    public MotelMainDoor bathroomDoor;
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
        if(other.tag == "Creeper" || other.tag == "Tommy")
        {
            // Only a closed door is opened, so repeated entries by either tag leave an open door
            // alone.
            if (!bathroomDoor.opened)
            {
                bathroomDoor.OpenDoor();
            }
        }
    }
}
