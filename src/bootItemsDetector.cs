/*
 * Collects every object tagged "BootItem" at Start. confirmBootItems reports whether each of those
 * objects, other than this one, has its pivot inside this object's collider bounds.
 * RemoveHoodItemsRB removes their Rigidbodies and parents them to this object. The list is a
 * snapshot, so GetBootItems must be called again to include objects tagged later.
 */
using UnityEngine;

public class bootItemsDetector : MonoBehaviour
{
    public GameObject[] bootItems;
    Collider m_Collider;
    Vector3 m_Point;
    bool check;
    
    // Start is called before the first frame update
    void Start()
    {
        m_Collider = GetComponent<Collider>();
        GetBootItems();
    }

    // Update is called once per frame
    void Update()
    {
        
    } 

    public void GetBootItems()
    {
        bootItems = GameObject.FindGameObjectsWithTag("BootItem");
    }

    public bool confirmBootItems()
    {
        // Starts as true, so an empty list returns true; any item outside turns it false, and the
        // loop continues without exiting early.
        check = true;
        foreach (GameObject item in bootItems)
        {
            if (item != gameObject)
            {
                m_Point = item.transform.position;
                // Bounds is the axis-aligned world box, and only the item's pivot point is tested,
                // not its full size.
                if (!m_Collider.bounds.Contains(m_Point))
                {
                    check = false;
                }
            }
        }
        return check;
    }

    public void RemoveHoodItemsRB()
    {
        foreach (GameObject item in bootItems)
        {
            // Items without a Rigidbody are neither changed nor parented here.
            if (item.GetComponent<Rigidbody>() != null)
            {
                Destroy(item.GetComponent<Rigidbody>());

                //parent all of the boot items to this object
                item.transform.parent = gameObject.transform;
            }
        }
    }
}
