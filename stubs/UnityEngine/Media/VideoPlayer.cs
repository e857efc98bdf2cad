// Stand-in for UnityEngine.Video's VideoPlayer (playing or not; no frames).
namespace UnityEngine.Video
{
    public sealed class VideoPlayer : Behaviour
    {
        bool playing;
        public bool isPlaying => playing;

        // A disabled or inactive player does not play, and stops when it is disabled.
        public void Play() { if (isActiveAndEnabled) playing = true; }
        public void Stop() => playing = false;
        void OnDisable() => playing = false;
    }
}
