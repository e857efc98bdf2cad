/*
 * After lowFuelTrigger marks the car low on fuel, the car's first entry here cuts motorForce to
 * 0.9 and shows a subtitle four seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class lowFuelStop : MonoBehaviour {
    public carEP2 car;
    showThisSub sub;
    bool once;
    // Start is called before the first frame update
    void Start()
    {
        sub = (showThisSub)FindObjectOfType(typeof(showThisSub));
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Car" && once == false)
        {
            if (car.lowFuel == true)
            {
                car.motorForce = 0.9f;
                StartCoroutine(lowFuelStopSub());
                // The latch is set only when fuel was low, so entries before that leave this
                // trigger armed.
                once = true;
            }
        }
    }

    IEnumerator lowFuelStopSub()
    {
        yield return new WaitForSeconds(4);
        sub.ShowSubAndClose(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "lowGasStop"));

    }
}
