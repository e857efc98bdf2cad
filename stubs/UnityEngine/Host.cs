// The host that plays the engine's part for tests and the example: steps frames, sets input, keeps records.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        public static float FrameDelta = 0.02f;
        public static readonly List<string> OpenedUrls = new List<string>();
        public static readonly List<string> LoadedScenes = new List<string>();
        public static bool Quit;
        public static Vector3 MousePosition { get => Input.mousePosition; set => Input.mousePosition = value; }

        public static void Press(KeyCode key) => Input.keys.Press(key);
        public static void Release(KeyCode key) => Input.keys.Release(key);
        public static void Press(string button) => Input.buttons.Press(button);
        public static void Release(string button) => Input.buttons.Release(button);
        public static void SetAxis(string axis, float v) => Input.axes[axis] = v;

        // A fresh world: no objects, time 0, no input, no records.
        public static void Reset()
        {
            // The old world is unloaded as a scene is, so that its scripts' OnDisable unhooks their events.
            foreach (var go in GameObject.all.Where(g => g.transform.parent == null).ToArray()) PlayerLoop.DestroyNow(go);
            foreach (var go in GameObject.all) { go.destroyed = go.dying = true; go.components.ForEach(c => c.destroyed = c.dying = true); }
            GameObject.all.Clear();
            PlayerLoop.coroutines.Clear(); PlayerLoop.invokes.Clear(); PlayerLoop.destroys.Clear();
            PlayerLoop.sceneLoad = false; PlayerLoop.fixedTime = 0;
            Physics.touching.Clear();
            Time.timeD = Time.unscaledD = 0; Time.frameCount = 0; Time.timeScale = 1f; Time.fixedDeltaTime = 0.02f;
            FrameDelta = 0.02f; Time.deltaTime = Time.unscaledDeltaTime = FrameDelta;
            Input.Clear(); Cursor.visible = true; Cursor.lockState = CursorLockMode.None;
            PlayerPrefs.prefs.Clear();
            OpenedUrls.Clear(); LoadedScenes.Clear(); Quit = false;
            // Other stand-ins' global state:
            MediaReset.All(); Steamworks.SteamClient.ResetState(); UnityEngine.Localization.Settings.LocalizationSettings.ResetState(); ES3.ResetState();
        }

        // One frame: time, fixed steps (FixedUpdate, physics, WaitForFixedUpdate), Start, Update, coroutines,
        // Invoke, LateUpdate, OnGUI, then the frame's destroys and scene load.
        public static void Frame()
        {
            Input.NextFrame();
            Time.frameCount++;
            Time.unscaledDeltaTime = FrameDelta;
            Time.unscaledD += FrameDelta;
            float dt = Time.deltaTime = FrameDelta * Time.timeScale;
            Time.timeD += dt;
            PlayerLoop.Starts();
            // No cap on the number of fixed steps here: a long frame runs as many as fit, while
            // Unity stops at its maximum allowed timestep.
            for (PlayerLoop.fixedTime += dt; PlayerLoop.fixedTime >= Time.fixedDeltaTime - 1e-5; PlayerLoop.fixedTime -= Time.fixedDeltaTime)
            {
                Time.deltaTime = Time.fixedDeltaTime;
                PlayerLoop.Call("FixedUpdate");
                Physics.Step();
                PlayerLoop.Resume(true);
                Time.deltaTime = dt;
            }
            PlayerLoop.Starts();
            PlayerLoop.Call("Update");
            PlayerLoop.Resume(false);
            PlayerLoop.RunInvokes();
            PlayerLoop.Call("LateUpdate");
            // OnGUI runs once a frame here; Unity may call it several times a frame, once for each
            // GUI event such as layout and repaint.
            PlayerLoop.Call("OnGUI");
            PlayerLoop.EndOfFrame();
        }

        public static void Run(float seconds)
        {
            for (double end = Time.unscaledD + seconds - 1e-6; Time.unscaledD < end;) Frame();
        }
    }

    static class PlayerLoop
    {
        internal class Invocation { internal MonoBehaviour owner; internal string method; internal double due; internal float rate; internal bool cancelled; }

        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        internal static bool sceneLoad;
        internal static double fixedTime;

        static Behaviour[] Running() =>
            GameObject.all.Where(g => g.live).SelectMany(g => g.components).OfType<Behaviour>().Where(b => b.on).ToArray();

        internal static void Call(string message)
        {
            foreach (var b in Running()) if (b.on && b.started) Messages.Send(b, message);
        }

        internal static void Starts()
        {
            foreach (var b in Running())
            {
                if (b.started || !b.on) continue;
                b.started = true;
                if (Messages.Send(b, "Start") is IEnumerator e && b is MonoBehaviour m) m.StartCoroutine(e);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.live) return null;
            var c = new Coroutine { owner = owner, root = routine };
            c.stack.Push(routine);
            coroutines.Add(c);
            c.Step();
            return c;
        }

        internal static void StopCoroutines(Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines) if (which(c)) c.done = true;
        }

        internal static void Resume(bool fixedStep)
        {
            foreach (var c in coroutines.ToArray()) if (c.Ready(fixedStep)) c.Step();
            coroutines.RemoveAll(c => c.done);
        }

        internal static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
                while (!i.cancelled && i.due <= Time.timeD + 1e-5)
                {
                    if (!i.owner) { i.cancelled = true; break; }
                    i.due += Math.Max(i.rate, 1e-4);
                    Messages.Send(i.owner, i.method);
                }
            invokes.RemoveAll(i => i.cancelled);
        }

        internal static void EndOfFrame()
        {
            foreach (var d in destroys.Where(d => d.due <= Time.timeD + 1e-5).ToArray()) { destroys.Remove(d); DestroyNow(d.obj); }
            if (sceneLoad)
            {
                sceneLoad = false;
                foreach (var go in GameObject.all.Where(g => g.transform.parent == null && !g.keep).ToArray()) DestroyNow(go);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                go.dying = true;
                go.Sync();
                go.transform.Attach(null);
                Forget(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                c.dying = true;
                if (c is Behaviour b) { b.Refresh(); if (b.awoken) Messages.Send(b, "OnDestroy"); }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                StopCoroutines(x => x.owner == c);
            }
        }

        static void Forget(GameObject go)
        {
            foreach (var c in go.components.ToArray()) if (c is Behaviour b && b.awoken) Messages.Send(b, "OnDestroy");
            foreach (var c in go.components) c.destroyed = c.dying = true;
            go.destroyed = go.dying = true;
            GameObject.all.Remove(go);
            foreach (var child in go.transform.children.ToArray()) Forget(child.gameObject);
        }
    }
}
