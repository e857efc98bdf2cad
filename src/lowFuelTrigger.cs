/*
 * On the first entry of a Car-tagged collider, shows and sounds the low fuel indicator, drops the
 * car's motorForce to 9 and sets lowFuel, which lowFuelStop checks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class lowFuelTrigger : MonoBehaviour {

    public GameObject lowFuelIndicator;
    public carEP2 car;
    showThisSub sub;
    /// <summary>
    /// Set on the first entry so later entries do nothing.
    /// </summary>
    bool once;
    // Start is called before the first frame update
    void Start()
    {
        lowFuelIndicator.SetActive(false);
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
            lowFuelIndicator.SetActive(true);
            car.motorForce = 9f;
            car.lowFuel = true;
            lowFuelIndicator.GetComponent<AudioSource>().Play();
            StartCoroutine(LowGasSubShow());
            once = true;
        }
    }

    IEnumerator LowGasSubShow()
    {
       
        // The subtitle waits 3.5 seconds after the indicator starts.
        yield return new WaitForSeconds(3.5f);
        sub.ShowSubAndClose(CYDARIALocalizedText.GetLocalizedText("ep2_subs","LowGas"),7);
    }

}
