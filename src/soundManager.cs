/*
 * Sets the ambience and crickets volumes at start, then fades them between their initial and max
 * levels on request. Each fade is a 0.2-second FadeAudioSource.StartFade coroutine, and any source
 * left unassigned is skipped. The bool overloads also fade the idle car sound, to
 * carIdleHighVolume or carIdleLowVolume, but only when passed true.
 */
using UnityEngine;

public class soundManager : MonoBehaviour {
    public AudioSource ambienceSound;
    public AudioSource circketsSound;
    public AudioSource idleCarSound;

    /// <summary>
    /// With the defaults, ambience stays at 0.5 for both levels, so only the crickets change, from
    /// 0.5 to 0.9.
    /// </summary>
    public float initaialVolume = 0.5f, maxVolume = 0.5f, circketsInitialVolume = 0.5f,
        circketsMaxVolume = 0.9f, carIdleLowVolume = 0.2f, carIdleHighVolume = 1f;

    // Start is called before the first frame update
    void Start() {
        // The idle car volume is not set here, so it keeps its inspector value until a bool
        // overload fades it.
        if (ambienceSound) ambienceSound.volume = initaialVolume;
        if (circketsSound) circketsSound.volume = circketsInitialVolume;
    }

    public void MaxVol() {
        if (ambienceSound) {
            StartCoroutine(FadeAudioSource.StartFade(ambienceSound, 0.2f, maxVolume));
        }
        if (circketsSound) {
            StartCoroutine(FadeAudioSource.StartFade(circketsSound, 0.2f, circketsMaxVolume));
        }
    }

    /// <summary>
    /// Passing false makes this behave the same as MaxVol().
    /// </summary>
    public void MaxVol(bool notCar) {
        if (ambienceSound) {
            StartCoroutine(FadeAudioSource.StartFade(ambienceSound, 0.2f, maxVolume));
        }
        if (circketsSound) {
            StartCoroutine(FadeAudioSource.StartFade(circketsSound, 0.2f, circketsMaxVolume));
        }
        if (notCar && idleCarSound) {
            StartCoroutine(FadeAudioSource.StartFade(idleCarSound, 0.2f, carIdleHighVolume));
        }
    }

    public void InitialVol() {

        if (ambienceSound) {
            StartCoroutine(FadeAudioSource.StartFade(ambienceSound, 0.2f, initaialVolume));
        }
        if (circketsSound) {
            StartCoroutine(FadeAudioSource.StartFade(circketsSound, 0.2f, circketsInitialVolume));
        }
    }

    public void InitialVol(bool notCar) {

        if (ambienceSound) {
            StartCoroutine(FadeAudioSource.StartFade(ambienceSound, 0.2f, initaialVolume));
        }
        if (circketsSound) {
            StartCoroutine(FadeAudioSource.StartFade(circketsSound, 0.2f, circketsInitialVolume));
        }
        if (notCar && idleCarSound) {
            StartCoroutine(FadeAudioSource.StartFade(idleCarSound, 0.2f, carIdleLowVolume));
        }
    }

    // Update is called once per frame
    void Update() {

    }
}
