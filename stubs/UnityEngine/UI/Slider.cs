// Stand-in for UnityEngine.UI's Slider and Scrollbar (a value kept within 0..1).
namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        float v;
        public float value { get => v; set => v = Mathf.Clamp01(value); }
    }

    public class Scrollbar : MonoBehaviour
    {
        float v;
        public float value { get => v; set => v = Mathf.Clamp01(value); }
    }
}
