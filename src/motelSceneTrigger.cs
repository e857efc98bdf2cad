using UnityEngine;
using UnityEngine.SceneManagement;
public class motelSceneTrigger : MonoBehaviour
{
    public GameObject pickupTruck;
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
        // Only the assigned pickupTruck object matches. A collider on a child of the truck reports
        // that child's GameObject and does not load the scene.
        if(other.gameObject == pickupTruck)
        {
            SceneManager.LoadScene("EP2 Motel Scene");
        }
    }
}
