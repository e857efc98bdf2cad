using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the crosshair dot when the cursor ray hits a collider with one of the listed tags closer
/// than 4 units to the camera.
/// </summary>
public class interactableObjectUI : MonoBehaviour
{
    Ray ray;
    Image dot;
    [Header("INTERACTABLE TAGS")]
    public string[] interactableTags;
    
    // Start is called before the first frame update
    void Start()
    {
        dot = GetComponent<Image>();

        dot.enabled = false;
        
    }

    // Update is called once per frame
    void Update()
    {
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit))
        {
            Debug.DrawRay(Camera.main.transform.position, ray.direction);
            
        }
        // With no tags set, or when the ray hits nothing, the dot is off.
        if (Physics.Raycast(ray,out hit) && interactableTags.Length !=0)
        {
            
            foreach (string t in interactableTags)
            {
                // Distance is measured to the collider's transform origin, not to the hit point.
                if(hit.collider.tag == t && (Vector3.Distance(hit.collider.transform.position, Camera.main.transform.position) < 4f))
                {
                    dot.enabled = true;
                    return;
                }
                else
                {
                    // Turned off on each tag that fails, but a later match still turns it on and
                    // returns.
                    dot.enabled = false;
                }
                
            }
            
        }
        else
        {
            dot.enabled = false;
        }
    }
}
