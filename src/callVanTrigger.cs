/*
 * Keeps the assigned van hidden until the first object tagged "Car" enters the trigger, then
 * activates it. The once flag makes any later entry do nothing.
 */
using UnityEngine;

public class callVanTrigger : MonoBehaviour
{
    public GameObject van;

    bool once;
    // Start is called before the first frame update
    void Start()
    {
        if(van){
            van.SetActive(false);
        }
    }

    private void OnTriggerEnter(Collider other) {
        if(other.tag == "Car"){
            if(!once){
            van.SetActive(true);
            print("van Called");
            once = true;
            }
        }
    }

}
