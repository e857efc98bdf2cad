using UnityEngine;

//this script plays the "StillNoFuel" sub from the "ep2_subs" table
public class NoGasAlertTrigger : MonoBehaviour
{
    private bool triggered;
    private showThisSub sub;
    public carEP2 car;
    // Start is called before the first frame update
    void Start()
    {
        sub = FindObjectOfType(typeof(showThisSub)) as showThisSub;
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    //if the car drives past the collider while the car is low on fuel, then display sub
    private void OnTriggerEnter(Collider other)
    {
        // Fires once per trigger, and only while the car reports low fuel; passing with fuel left
        // does not use up the one showing.
        if(other.tag == "Car" && triggered == false && car.lowFuel == true)
        {
            // Shown for 6 seconds.
            sub.ShowSubAndClose(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "StillNoFuel"), 6);
            triggered = true;
        }
    }
}
