using UnityEngine;

/// <summary>
/// The bad guy runs straight to the van; the van's trigger calls Fleeing and removes him.
/// </summary>
public class GasStationBadGuy : MonoBehaviour
{
    public Transform van;
    public float runSpeed = 3f;
    AudioSource runAS;

    void Start()
    {
        runAS = GetComponent<AudioSource>();
        runAS.Play();
    }

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, van.position, Time.deltaTime * runSpeed);
    }

    public void Fleeing()
    {
        runAS.Stop();
    }
}
