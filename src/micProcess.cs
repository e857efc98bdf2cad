/*
 * Converts the loudness read from micInput into decibels each frame, colors the fill image by
 * level, sets shouted when loud, and eases a slider toward the level.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
public class micProcess : MonoBehaviour
{
    public float db;    
	public Slider soundSlider;
    float silderValueFinal;
    float silderValueRaw;
    public Image fill;
    public float rr;
    public bool shouted;

    void Start()
	{    

	}


	void Update()
	{ 
        // 20 * log10 of the amplitude: 0.1 gives -20 dB (red, shouted), 0.01 gives -40 dB (yellow)
        // and 0.0001 gives -80 dB (white).
        db = 20f * Mathf.Log10(Mathf.Abs(micInput.MicLoudness));
        if (fill && fill.gameObject.activeInHierarchy)
        {
            if (db < 1 && db > -30)
            {
                fill.color = Color.red;
                shouted = true;
            }
            else if (db < -30 && db > -60)
            {
                fill.color = Color.yellow;
                shouted = false;
            }
            else
            {
                fill.color = Color.white;
                shouted = false;
            }
        }
  
        silderValueRaw = ExtensionMethods.Remap(db, -100, 0, 0, 1f);
		
			// MoveTowards limits the slider to rr units per second, so it lags behind sudden
			// changes.
			silderValueFinal = Mathf.MoveTowards(silderValueFinal, silderValueRaw, rr * Time.deltaTime);
			soundSlider.value = silderValueFinal;
    }
}
