// Stand-in for UnityEngine's Input, KeyCode and Cursor (state set by the Host between frames).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        // Held keys or buttons; Down/Up hold for the one frame after a press/release.
        internal class Switches<T>
        {
            internal readonly HashSet<T> held = new HashSet<T>();
            internal HashSet<T> down = new HashSet<T>(), up = new HashSet<T>(), nextDown = new HashSet<T>(), nextUp = new HashSet<T>();
            internal void Press(T k) { if (held.Add(k)) nextDown.Add(k); }
            internal void Release(T k) { if (held.Remove(k)) nextUp.Add(k); }
            internal void NextFrame() { (down, nextDown) = (nextDown, down); (up, nextUp) = (nextUp, up); nextDown.Clear(); nextUp.Clear(); }
            internal void Clear() { held.Clear(); down.Clear(); up.Clear(); nextDown.Clear(); nextUp.Clear(); }
        }

        internal static readonly Switches<KeyCode> keys = new Switches<KeyCode>();
        internal static readonly Switches<string> buttons = new Switches<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly Vector3 center = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);

        public static Vector3 mousePosition { get; internal set; } = center;
        public static bool GetKey(KeyCode key) => keys.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keys.down.Contains(key);
        /// <summary>
        /// Any name works here; Unity throws for a button that is not set up.
        /// </summary>
        public static bool GetButton(string name) => buttons.held.Contains(name);
        public static bool GetButtonDown(string name) => buttons.down.Contains(name);
        public static bool GetButtonUp(string name) => buttons.up.Contains(name);
        /// <summary>
        /// An axis the Host never set reads 0, while Unity throws for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0f;
        public static bool anyKey => keys.held.Count > 0 || buttons.held.Count > 0;

        internal static void NextFrame() { keys.NextFrame(); buttons.NextFrame(); }
        internal static void Clear() { keys.Clear(); buttons.Clear(); axes.Clear(); mousePosition = center; }
    }

    public enum KeyCode
    {
        Escape, Space,
        C, E, F, G, J, K, L, T, V, W,
        LeftShift
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }
}
