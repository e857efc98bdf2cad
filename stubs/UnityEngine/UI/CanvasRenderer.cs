// Stand-in for UnityEngine's CanvasRenderer: holds a UI element's alpha, which a fade moves over time.
namespace UnityEngine
{
    public sealed class CanvasRenderer : Component
    {
        float from = 1f, to = 1f, duration, start;
        bool unscaled;

        float Now => unscaled ? Time.unscaledTime : Time.time;

        // During a fade the alpha is worked out from the time elapsed since it began.
        public float GetAlpha() => duration <= 0f ? to : Mathf.Lerp(from, to, (Now - start) / duration);
        public void SetAlpha(float alpha) { from = to = alpha; duration = 0f; }

        internal void Fade(float alpha, float duration, bool ignoreTimeScale)
        {
            from = GetAlpha();
            to = alpha;
            unscaled = ignoreTimeScale;
            start = Now;
            this.duration = duration;
        }
    }
}
