/*
 * Slides a drawer open or shut when the player clicks it from close range, switching an optional
 * light and playing the open or close clip. A click sets a target position along world X and
 * raises a flag. Update then eases the drawer toward that target over later frames. Clicks are
 * ignored until the move settles, so each click is one full stroke.
 */
using UnityEngine;

public class DrawerAtMotel : MonoBehaviour
{
    private float distance;
    public GameObject player;
    public GameObject drawerLight;
    private Ray ray;
    private bool opened;
    private bool lerping;

    private Vector3 toPos;
    /// <summary>
    /// World X distance of one stroke. Opening adds it to the current position and closing
    /// subtracts it.
    /// </summary>
    private float openUnit = 0.3f;
    public AudioClip drawerOpen;
    public AudioClip drawerClose;

    private AudioSource AS;

    void Start()
    {
        if(drawerLight)
        {
            drawerLight.SetActive(false);
        }
        AS = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        distance = Vector3.Distance(transform.position, player.transform.position);
        // The player must be within 2 units, and the mouse ray must hit this object's own
        // collider; a child's collider does not count.
        if (Input.GetButtonDown("Fire1") && distance < 2)
        {
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.gameObject == gameObject)
                {
                    
                    // Ignoring clicks mid-slide keeps toPos fixed. A new offset is never worked
                    // out from a half-moved position.
                    if (!lerping)
                    {
                        if (!opened)
                        {
                            toPos = new Vector3(transform.position.x + openUnit, transform.position.y, transform.position.z);
                            lerping = true;
                            opened = true;
                            if (drawerLight)
                            {
                                drawerLight.SetActive(true);
                            }
                            AS.PlayOneShot(drawerOpen);
                        }
                        else
                        {
                            toPos = new Vector3(transform.position.x - openUnit, transform.position.y, transform.position.z);
                            lerping = true;
                            opened = false;
                            if (drawerLight)
                            {
                                drawerLight.SetActive(false);
                            }
                            AS.PlayOneShot(drawerClose);
                        }
                    }    
                    
                }
            }
        }

        //lerping
        if (lerping)
        {
            // The eased approach never lands exactly on toPos, so motion stops once it is within
            // 0.01 units. The drawer is left there, not snapped.
            if (Vector3.Distance(transform.position, toPos) > 0.01f)
            {
                // Each frame covers 5 * deltaTime of the remaining gap, so the drawer slows as it
                // arrives. At 60 fps that is about 8% of the gap per frame.
                transform.position = Vector3.Lerp(transform.position, toPos, 5 * Time.deltaTime);
            }
            else
            {
                lerping = false;
            }
        }

    }

}
