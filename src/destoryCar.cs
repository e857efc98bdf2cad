using UnityEngine;

/// <summary>
/// Destroys anything that enters this trigger, with no tag check.
/// </summary>
public class destoryCar : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        Destroy(other.gameObject);
    }
}
