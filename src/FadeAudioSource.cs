/*
 * Coroutines that ramp a volume linearly from its current value to a target over a duration. One
 * works on an AudioSource; the other works on an exposed AudioMixer parameter named by its string.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public static class FadeAudioSource
{
    public static IEnumerator StartFade(AudioSource audioSource, float duration, float targetVolume)
    {
        float currentTime = 0;
        float start = audioSource.volume;

        while (currentTime < duration)
        {
            currentTime += Time.deltaTime;
            // Mathf.Lerp clamps t at 1, so a last frame that overshoots duration still ends
            // exactly on targetVolume.
            audioSource.volume = Mathf.Lerp(start, targetVolume, currentTime / duration);
            yield return null;
        }
        yield break;
    }

    public static IEnumerator StartFadeMixer(AudioMixer _mixer, string name, float duration, float targetVolume)
    {
        float currentTime = 0;
        float start;
        _mixer.GetFloat(name, out start);

        while (currentTime < duration)
        {
            currentTime += Time.deltaTime;
            _mixer.SetFloat(name, Mathf.Lerp(start, targetVolume, currentTime / duration));
            yield return null;
        }
        yield break;
    }
}
