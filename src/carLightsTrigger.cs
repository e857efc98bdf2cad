/*
 * The first time an object tagged "Car" enters this trigger, both lights are set to lightsState.
 * With flickerLights set, the lights toggle every flickerTime seconds until StopFlicker restores
 * lightsState after flickerStopTime and stops the looping spark audio; otherwise a single spark
 * click plays. The trigger does nothing after that first entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class carLightsTrigger : MonoBehaviour
{
    public bool lightsState;
    /// <summary>
    /// Makes the trigger fire once per component life.
    /// </summary>
    bool once;
    public Light light1;
    public Light light2;

    [Header("Spark Audio")]
    public AudioSource sparkAS;
    public AudioClip sparkClick;
    public AudioClip sparkContinous;


    [Header("LIGHT FLICKER")]
    public bool flickerLights;
    bool isFlickering;
    public float flickerTime = 0.1f;
    public float flickerStopTime = 3f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Car")
        {
            if (once == false)
            {
                light1.enabled = lightsState;
                light2.enabled = lightsState;

                if (flickerLights == true)
                {
                    StartCoroutine(LightToggle());
                    isFlickering = true;
                    StartCoroutine(StopFlicker());

                    if(sparkAS != null && sparkContinous != null)
                    {
                        sparkAS.clip = sparkContinous;
                        sparkAS.Play();
                    }      
                    
                }
                else
                {             
                    if(sparkAS != null && sparkClick != null)
                    {
                        sparkAS.clip = sparkClick;
                        sparkAS.Play();
                    }
                    
                    
                }

                once = true;
            }
        }
    }

    IEnumerator StopFlicker()
    {
        yield return new WaitForSeconds(flickerStopTime);
        // Sets the final state after the flicker, so an odd number of toggles cannot leave the
        // lights inverted.
        this.light1.enabled = lightsState;
        this.light2.enabled = lightsState;
        isFlickering = false;
        sparkAS.Stop();
    }

    /// <summary>
    /// Each call schedules the next, and the isFlickering check ends the chain. With the defaults
    /// of 0.1 s and 3 s there are about 30 toggles.
    /// </summary>
    IEnumerator LightToggle()
    {
        yield return new WaitForSeconds(flickerTime);
        if (isFlickering == true)
        {
            this.light1.enabled = !this.light1.enabled;
            this.light2.enabled = !this.light2.enabled;
            StartCoroutine(LightToggle());
        }
    }
}
