using UnityEngine;

public class networkTrigger : MonoBehaviour
{
    escPhone escPhoneScript;
    public escPhone.NetworkStatus _networkStatus;
    // Start is called before the first frame update
    void Start()
    {
        escPhoneScript = GameObject.FindGameObjectWithTag("GM").GetComponent<escPhone>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The phone status is set on entry by the player or the car, and nothing resets it on exit, so
    /// the last trigger crossed decides it.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" || other.tag == "Car")
        {
            escPhoneScript.networkStatus = _networkStatus;
        }
    }
}
