using UnityEngine;

/// <summary>
/// Records the default microphone; MicLoudness is the peak of its latest samples, read each frame.
/// </summary>
public class micInput : MonoBehaviour
{
    public static float MicLoudness;
    AudioClip clipRecord;
    float[] samples = new float[128];

    void Start()
    {
        // A looping one-second clip that the microphone keeps writing over.
        clipRecord = Microphone.Start(null, true, 1, 44100);
    }

    void Update()
    {
        int position = Microphone.GetPosition(null) - samples.Length;
        // Until the first samples are recorded the level stays as it was.
        if (position < 0)
            return;
        clipRecord.GetData(samples, position);
        float peak = 0;
        foreach (float sample in samples)
            peak = Mathf.Max(peak, Mathf.Abs(sample));
        MicLoudness = peak;
    }
}
