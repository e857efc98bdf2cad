using UnityEngine;

public class destroyStareGranpa : MonoBehaviour
{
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
            // Removes any "Clickable" object entering the trigger, not one specific object.
            if (other.gameObject.tag == "Clickable")
            {
                Destroy(other.gameObject);
        }

        
    }
}
