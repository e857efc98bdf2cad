using UnityEngine;

/// <summary>
/// Joe in the dark motel: after the phone call he walks to his spot, and he answers the room door
/// when it opens.
/// </summary>
public class JoeDarkScene : MonoBehaviour
{
    Animator joeAnimator;
    AudioSource joeAS;
    public Transform target;
    public float walkSpeed = 1f;
    public Transform door;
    public AudioClip doorLine;
    bool walking;

    void Start()
    {
        joeAnimator = GetComponent<Animator>();
        joeAS = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (walking)
        {
            // Straight toward the spot at walkSpeed units per second, as the bear walks.
            transform.position = Vector3.MoveTowards(transform.position, target.position, Time.deltaTime * walkSpeed);
            if (Vector3.Distance(transform.position, target.position) < 0.1f)
            {
                joeAnimator.SetBool("walk", false);
                walking = false;
            }
        }
    }

    public void JoeMove()
    {
        joeAnimator.SetBool("walk", true);
        walking = true;
    }

    public void DoorOpened()
    {
        // Turns only around Y, toward the door at his own height.
        transform.LookAt(new Vector3(door.position.x, transform.position.y, door.position.z));
        joeAS.PlayOneShot(doorLine);
    }
}
