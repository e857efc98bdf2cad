/*
 * Shows a two-part subtitle the first time an object tagged "Car" enters this trigger and records
 * that event by setting PlayerPrefs "LogsNoticed" to 1. Start resets that key to 0 each time the
 * scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class barrierNoticeTrigger : MonoBehaviour
{
    private bool once;
    private showThisSub sub;

    // Start is called before the first frame update
    void Start()
    {
        sub = FindObjectOfType(typeof(showThisSub)) as showThisSub;

        PlayerPrefs.SetInt("LogsNoticed", 0);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Car" && !once)
        {
            StartCoroutine(BarrierNoticeSubs());
            PlayerPrefs.SetInt("LogsNoticed", 1);
            // Later entries are ignored once this is set.
            once = true;
        }
    }

    IEnumerator BarrierNoticeSubs()
    {
        sub.ShowSub(CYDARIALocalizedText.GetLocalizedText("ep2_subs","BarrierNotice1"));
        // The second line replaces the first after 4 seconds and is given 5 as its close time.
        yield return new WaitForSeconds(4f);
        sub.ShowSubAndClose(CYDARIALocalizedText.GetLocalizedText("ep2_subs","BarrierNotice2"), 5f);
    }
}
