/*
 * Once JumpscareMove is called, this object slides each frame toward a point 0.7 units in front of
 * the player at up to 6.5 units per second and turns to face the player. The flag is private and
 * nothing here clears it, so the chase lasts for the object's lifetime.
 */
using UnityEngine;

public class OnDoorCreeper : MonoBehaviour
{
    private bool perform;
    public Transform playerT;
    private Vector3 playerforwardPos;
    private float yPos;

    // Start is called before the first frame update
    void Start()
    {
        yPos = gameObject.transform.position.y;
    }

    // Update is called once per frame
    void Update()
    {
        if (perform == true)
        {
            playerforwardPos = playerT.position + playerT.forward * 0.7f;
            gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, playerforwardPos, 6.5f * Time.deltaTime);
            // Height is pinned to the value read in Start, so the object moves only horizontally
            // even when the target point sits higher or lower.
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, yPos, gameObject.transform.position.z);
            FaceTarget(playerT.position);
        }
    }

    public void JumpscareMove()
    {
        perform = true;
    }


    void FaceTarget(Vector3 destination)
    {
        Vector3 lookPos = destination - transform.position;
        lookPos.y = 0;
        var rotation = Quaternion.LookRotation(lookPos);
        transform.rotation = Quaternion.RotateTowards(transform.rotation, rotation, 500 * Time.deltaTime);
    }
}
