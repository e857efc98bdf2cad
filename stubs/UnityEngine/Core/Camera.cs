// Stand-in for UnityEngine's Camera and Screen (a pinhole projection on a fixed 1920x1080 screen; nothing is drawn).
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;

        public static Camera main => GameObject.all.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<Camera>()).FirstOrDefault(c => c.enabled);

        float HalfHeight => MathF.Tan(fieldOfView * MathF.PI / 360f);
        static float Aspect => (float)Screen.width / Screen.height;

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float h = HalfHeight;
            var dir = new Vector3((pos.x / Screen.width * 2f - 1f) * h * Aspect, (pos.y / Screen.height * 2f - 1f) * h, 1f);
            // The ray starts at the camera's position, whereas Unity's starts on the near clip
            // plane.
            return new Ray(transform.position, transform.rotation * dir);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeight;
            return new Vector3(p.x / (p.z * h * Aspect) * 0.5f + 0.5f, p.y / (p.z * h) * 0.5f + 0.5f, p.z);
        }
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }
}
