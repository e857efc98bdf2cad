/*
 * Hides the van on enable and shows it when an object tagged "Car" enters the trigger. After that,
 * each frame moves and turns the van along the path at speed units per second, and destroys it at
 * the path's end.
 */
using UnityEngine;
using PathCreation;

public class spawnTraffic : MonoBehaviour {
    public PathCreator pathCreator;
    public EndOfPathInstruction end;
    public GameObject van;
    public float speed;
    float dstTravelled;

    bool triggered;

    void OnEnable() {
        van.SetActive(false);
    }

    void OnTriggerEnter(Collider other) {
        // After the van has been destroyed, this null check stops later car entries from reviving
        // it.
        if (other.tag == "Car" && van != null) {
            van.SetActive(true);
            triggered = true;
        }
    }

    // Update is called once per frame
    void Update() {
        if (triggered && van.activeInHierarchy && pathCreator.isActiveAndEnabled) { // triggered
            dstTravelled += speed * Time.deltaTime;
            van.transform.position = pathCreator.path.GetPointAtDistance(dstTravelled, end);
            van.transform.rotation = pathCreator.path.GetRotationAtDistance(dstTravelled, end);
            // For example, at speed 10 a 50-unit path ends the drive after about 5 seconds.
            if (dstTravelled >= pathCreator.path.length) {
                Destroy(van);
                triggered = false;
            }
        }
    }
}
