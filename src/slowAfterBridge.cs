/*
 * When an object tagged "Car" enters the trigger, sets the car's motorForce to afterSpeed one
 * time, then destroys this trigger object.
 */
using UnityEngine;

public class slowAfterBridge : MonoBehaviour {
    public carEP2 car;
    showThisSub sub;
    public float afterSpeed = 10;
    bool once;
    void Start() {
        sub = (showThisSub)FindObjectOfType(typeof(showThisSub));
    }

    void Update() {

    }

    private void OnTriggerEnter(Collider other) {
        if (other.tag == "Car" && !once) {
            car.motorForce = afterSpeed;
            once = true;
            Destroy(gameObject);
        }
    }
}
