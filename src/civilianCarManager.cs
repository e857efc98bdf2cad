using UnityEngine;
using PathCreation;

/// <summary>
/// The civilian car stays hidden until CallCivilianCar, then follows the path at a constant speed
/// and is destroyed at its end.
/// </summary>
public class civilianCarManager : MonoBehaviour
{
    public PathCreator pathCreator;
    public EndOfPathInstruction end;
    public GameObject civilianCar;
    public float speed;
    float dstTravelled;

    bool triggered;

    void Start()
    {
        civilianCar.SetActive(false);
    }

    public void CallCivilianCar()
    {
        civilianCar.SetActive(true);
        triggered = true;
    }

    void Update()
    {
        if (triggered)
        {
            dstTravelled += speed * Time.deltaTime;
            civilianCar.transform.position = pathCreator.path.GetPointAtDistance(dstTravelled, end);
            civilianCar.transform.rotation = pathCreator.path.GetRotationAtDistance(dstTravelled, end);
            if (dstTravelled >= pathCreator.path.length)
            {
                Destroy(civilianCar);
                triggered = false;
            }
        }
    }
}
