// Stand-in for UnityEngine.UI's Graphic (a color and a canvas alpha that CrossFadeAlpha fades; nothing is drawn).
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>();

        // Fades the canvas alpha over duration seconds (unscaled when ignoreTimeScale); at once on an inactive object.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) =>
            canvasRenderer.Fade(alpha, gameObject.activeInHierarchy ? duration : 0f, ignoreTimeScale);

        // A fade runs on its object, so deactivating the object stops it where it is.
        void OnDisable()
        {
            var r = GetComponent<CanvasRenderer>();
            if (r != null && !gameObject.activeInHierarchy) r.SetAlpha(r.GetAlpha());
        }
    }
}
