// Stand-in for UnityEngine's AudioSource (sound is recorded, not played).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        bool playing;
        float endTime;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool mute { get; set; }
        public bool loop { get; set; }
        // Record: every clip that Play or PlayOneShot started, in order.
        public List<AudioClip> played { get; private set; } = new List<AudioClip>();

        // Audio runs in real time: until Stop, or until the clip's length (at the pitch of Play) has passed unless looping.
        public bool isPlaying => playing && (loop || Time.unscaledTime < endTime);

        public void Play()
        {
            if (!isActiveAndEnabled || clip == null) return;
            playing = true;
            endTime = Time.unscaledTime + clip.length / Mathf.Abs(pitch);
            played.Add(clip);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (isActiveAndEnabled && clip != null) played.Add(clip);
        }

        public void Stop() => playing = false;

        void OnDisable() => playing = false;

        internal override void OnCloned()
        {
            base.OnCloned();
            playing = false;
            played = new List<AudioClip>();
        }
    }
}
