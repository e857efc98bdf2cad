// Stand-in for UnityEngine's Component, Behaviour and MonoBehaviour (messages found by name, coroutines, InvokeRepeating).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        /// <summary>
        /// A message that no Behaviour handles is dropped silently here; Unity's default
        /// RequireReceiver option logs an error instead.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var b in gameObject.components.OfType<Behaviour>().ToArray())
                Messages.Send(b, methodName, value == null ? Array.Empty<object>() : new[] { value });
        }
        internal virtual void OnCloned() { }
    }

    public class Behaviour : Component
    {
        bool en = true;
        internal bool awoken, started, on;
        public bool enabled { get => en; set { if (en != value) { en = value; Refresh(); } } }
        public bool isActiveAndEnabled => on;

        internal void Refresh()
        {
            if (!awoken && gameObject.live && !dying) { awoken = true; Messages.Send(this, "Awake"); }
            bool want = en && awoken && gameObject.live && !dying;
            if (want == on) return;
            on = want;
            Messages.Send(this, want ? "OnEnable" : "OnDisable");
        }
        internal override void OnCloned() => awoken = started = on = false;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => PlayerLoop.StartCoroutine(this, routine);
        public void StopCoroutine(IEnumerator routine) => PlayerLoop.StopCoroutines(c => c.owner == this && c.root == routine);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            PlayerLoop.invokes.Add(new PlayerLoop.Invocation { owner = this, method = methodName, due = Time.timeD + time, rate = repeatRate });
        public void CancelInvoke(string methodName) => PlayerLoop.invokes.ForEach(i => i.cancelled |= i.owner == this && i.method == methodName);

        public static void print(object message) => Debug.Log(message);
    }

    // Calls a message (Awake, Update, OnTriggerEnter, ...) by name on any Behaviour, public or private, if it has one.
    static class Messages
    {
        static readonly ConcurrentDictionary<(Type, string), MethodInfo> cache = new ConcurrentDictionary<(Type, string), MethodInfo>();

        internal static object Send(Behaviour target, string name, params object[] args)
        {
            var m = cache.GetOrAdd((target.GetType(), name), k => Find(k.Item1, k.Item2));
            if (m == null) return null;
            return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
        }

        static MethodInfo Find(Type type, string name)
        {
            for (var t = type; t != null && t != typeof(Behaviour); t = t.BaseType)
            {
                var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                if (m != null) return m;
            }
            return null;
        }
    }
}
