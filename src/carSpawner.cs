/*
 * Spawns a copy of one of two car prefabs at random intervals between minTime and maxTime,
 * parented to this object. Each copy gets a random speed for its carScript and starts its audio.
 * Start and each spawn schedule the next SpawnAgain, so the spawns form one chain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class carSpawner : MonoBehaviour
{
    public GameObject car1;
    public GameObject car2;

    public float minSpeed = 3f;
    public float maxSpeed = 8f;
    float speed;
    public float minTime = 5f;
    public float maxTime = 10f;

    GameObject currentCar;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(SpawnAgain());
    }

    public void SpawnCar()
    {
        // The integer Random.Range(0, 2) returns 0 or 1, an even pick between the prefabs.
        int i = Random.Range(0, 2);
        // Both prefabs take car1's local rotation.
        Quaternion carRot = car1.transform.localRotation;
        if (i == 0)
        {
            // Parenting to the spawner places each copy in its hierarchy.
            currentCar = Instantiate(car1, this.gameObject.transform.position, carRot, this.gameObject.transform);
        }
        else if(i == 1)
        {
            currentCar = Instantiate(car2, this.gameObject.transform.position, carRot, this.gameObject.transform);
        }

        speed = Random.Range(minSpeed, maxSpeed);

        currentCar.GetComponent<carScript>().speed = speed;
        currentCar.GetComponent<carScript>().StartCar();

        StartCoroutine(SpawnAgain());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator SpawnAgain()
    {
        yield return new WaitForSeconds(Random.Range(this.minTime, this.maxTime));
        SpawnCar();
    }
}
