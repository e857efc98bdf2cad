using UnityEngine;

/// <summary>
/// This script helps check if only the dropoff item is in the dropoff area.
/// It gets a reference of all the items needing to be all in the area, then iterates
/// through to see which ones are NOT in the area
/// </summary>
public class RoomItemChecker : MonoBehaviour
{
    public GameObject[] bootItems;
    Collider m_Collider;
    Vector3 m_Point;
    private bool check;

    void Start()
    {
        m_Collider = GetComponent<Collider>();
        GetBootItems();
    }

    public void GetBootItems()
    {
        // Picks up only objects tagged BootItem that are active when this runs; call again after
        // spawning more.
        bootItems = GameObject.FindGameObjectsWithTag("BootItem");
    }

    void Update()
    {
        
    }

    //this is the method that iterates through the bootItems array
    public bool confirmBootItems()
    {
        // With no items the check passes as true.
        check = true;

        foreach(GameObject item in bootItems)
        {
            // This object itself is skipped in case it carries the tag too.
            if (item != gameObject)
            {
                m_Point = item.transform.position;
                // Only each item's pivot position is tested against the bounding box, not its
                // whole shape.
                if (!m_Collider.bounds.Contains(m_Point))
                {
                    check = false;
                }
            }
        }
        return check;
    }

    //this is used to remove the rigidbody for the dropped items in the dropoff area, and parent them to the room
    public void RemoveHoodItemsRB()
    {
        foreach(GameObject item in bootItems)
        {
            if(item.GetComponent<Rigidbody>() != null)
            {
                Destroy(item.GetComponent<Rigidbody>());

                // Parenting happens only for items that still had a Rigidbody, so items already
                // processed are not re-parented.
                item.transform.parent = gameObject.transform;
            }
        }
    }

    //this is used to destroy the dropped items in the area
    public void DestoryHoodItems()
    {
        foreach(GameObject item in bootItems)
        {
            // Destroyed items stay in the array as destroyed references until GetBootItems runs
            // again.
            Destroy(item);
        }
    }
}
