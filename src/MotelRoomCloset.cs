using UnityEngine;

/// <summary>
/// Closet door that a click within reach opens and closes; the player hides while inside its
/// trigger with the door closed.
/// </summary>
public class MotelRoomCloset : MonoBehaviour
{
    private float distance;
    public float openableDistance = 2.5f;
    public GameObject player;
    Ray ray;

    private AudioSource doorSource;
    public AudioClip doorOpen;
    public AudioClip doorClose;
    public string openAnim;
    public string closeAnim;

    public bool opened;
    // Cleared once the closet may no longer be used; clicks are then ignored.
    public bool active = true;
    // The closet's trigger zone (an isPlayerHere on the same object) knows whether the player is inside.
    public bool isHiding => GetComponent<isPlayerHere>().playerHere && !opened;

    void Start()
    {
        doorSource = gameObject.GetComponent<AudioSource>();
    }

    public void OpenDoor()
    {
        gameObject.GetComponent<Animation>().Play(openAnim);
        opened = true;
        doorSource.PlayOneShot(doorOpen);
    }

    public void CloseDoor()
    {
        gameObject.GetComponent<Animation>().Play(closeAnim);
        opened = false;
        doorSource.PlayOneShot(doorClose);
    }

    void Update()
    {
        distance = Vector3.Distance(transform.position, player.transform.position);
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Input.GetButtonDown("Fire1") && active && distance < openableDistance)
        {
            if (Physics.Raycast(ray, out RaycastHit hit) && hit.collider.gameObject == gameObject)
            {
                if (opened)
                    CloseDoor();
                else
                    OpenDoor();
            }
        }
    }
}
