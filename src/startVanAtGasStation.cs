/*
 * Drives a van along a path once an object tagged "BadGuy" reaches the trigger. That object gets
 * Fleeing() and is destroyed, a sound plays, and the van speeds up to the inspector speed while
 * following the path to its end, where it is destroyed. Movement halts while isDead is true. The
 * headlights switch off 11 seconds after the trigger, and the V key resets the van to the path
 * start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathCreation;

public class startVanAtGasStation : MonoBehaviour {
    public PathCreator pathCreator;
    public EndOfPathInstruction end;
    public GameObject van;
    public GameObject headLights;
    public float speed;
    float iSpeed, dstTravelled;
    bool triggered;
    gameManager gm;
    public AudioSource eerirAS;
    public AudioClip eerieSound;

    void Start() {
        // The inspector speed is kept as the target, and the van starts at 0 so that it builds up
        // speed.
        iSpeed = speed;
        speed = 0f;

        van.transform.position = pathCreator.path.GetPoint(0);
        gm = GameObject.FindGameObjectWithTag("GM").GetComponent<gameManager>();
    }

    void OnEnable() {
    }

    public void SetVanPos() {
        van.GetComponent<Animation>().enabled = false;
        van.transform.position = pathCreator.path.GetPoint(0);
        headLights.SetActive(true);
    }

    void OnTriggerEnter(Collider other) {
        if (other.tag == "BadGuy") {
            other.gameObject.GetComponent<GasStationBadGuy>().Fleeing();
            Destroy(other.gameObject);
            triggered = true;
            GetComponent<AudioSource>().Play();
            StartCoroutine(LightsOff());
        }
    }

    IEnumerator LightsOff() {
        yield return new WaitForSeconds(2);
        yield return new WaitForSeconds(9);
        headLights.SetActive(false);
    }

    // Update is called once per frame
    void Update() {
        if (Input.GetKeyDown(KeyCode.V)) {
            SetVanPos();
        }

        if (triggered && van.activeInHierarchy && pathCreator.isActiveAndEnabled && !gm.isDead) {
            // Speed rises by 5 per second until it passes iSpeed. With a speed of 10 this takes
            // about 2 seconds, and the speed can overshoot by one frame's step.
            if (speed <= iSpeed) {
                speed += Time.deltaTime * 5f;
            }

            dstTravelled += speed * Time.deltaTime;
            van.transform.position = pathCreator.path.GetPointAtDistance(dstTravelled, end);
            van.transform.rotation = pathCreator.path.GetRotationAtDistance(dstTravelled, end);

            if (dstTravelled >= pathCreator.path.length) {
                Destroy(van);
                triggered = false;
            }
        }
    }
}
