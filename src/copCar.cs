using UnityEngine;

public class copCar : MonoBehaviour
{
    public float speed = 1f;
    public GameObject copCarStopper;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
    }

    void OnTriggerStay(Collider other) { 
        if (other.gameObject == copCarStopper && speed > 0) { 
            // Applied once per physics step while inside the stopper, so the slowdown ignores
            // deltaTime.
            speed = Mathf.Max(0, speed - 0.1f);
        }
    }

    void OnTriggerEnter(Collider other) {
        if (other.gameObject == copCarStopper) {
            // Needs an object tagged "GM" that has a horrorEventsHandler.
            GameObject.FindGameObjectWithTag("GM").GetComponent<horrorEventsHandler>().Ending();
        }
    }
}
