using UnityEngine;

public class carScript : MonoBehaviour
{
    public float speed;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Moves along local down, so the car model must be oriented with its forward direction
        // along its -Y axis.
        this.transform.Translate(Vector3.down * speed * Time.deltaTime);
    }

    public void StartCar()
    {
        this.GetComponent<AudioSource>().Play();
    }
}
