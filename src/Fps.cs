/*
 * Shows a rough frame rate, sampled from a single frame's deltaTime about every 0.6 seconds, or
 * Pause when timeScale is not 1.
 */
using UnityEngine;  using System.Collections;  
 
public class Fps : MonoBehaviour  
{  
    string label = "";  
    float count;   
 
    IEnumerator Start()  
    {  
        GUI.depth = 2;  
        while(true)  
        {  
            if(Time.timeScale == 1)  
            {  
                yield return new WaitForSeconds(0.1f);  
                // Example: a deltaTime of 0.02 seconds gives 50, shown as FPS :50.
                count = (1 / Time.deltaTime);  
                label = "FPS :" + Mathf.Round (count);  
            }  
            else  
            {  
                label = "Pause";    
           }  
            yield return new WaitForSeconds(0.5f);  
        }  
}  
    void OnGUI()  
    {  
        GUI.Label(new Rect(5, 40, 100, 25), label);  
    }  
}
