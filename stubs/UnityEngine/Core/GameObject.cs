// Stand-in for UnityEngine's GameObject (active state, components, tags; Awake/OnEnable when it becomes active).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, live = true, keep;

        public GameObject(string name) : this(name, new Transform()) { }
        public GameObject(string name, params Type[] components)
            : this(name, components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform())
        {
            foreach (var t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }
        internal GameObject(string name, Transform t)
        {
            this.name = name;
            transform = t;
            t.gameObject = this;
            this.components.Add(t);
            all.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws when the tag is not defined in
        /// its tag manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => active;
        public bool activeInHierarchy => !dying && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Sync();
        }

        // Brings this subtree's behaviours in line with its active state (Awake, OnEnable, OnDisable).
        internal void Sync()
        {
            bool now = activeInHierarchy;
            if (now != live && !(live = now)) PlayerLoop.StopCoroutines(c => c.owner.gameObject == this);
            foreach (var c in components.ToArray()) (c as Behaviour)?.Refresh();
            foreach (var child in transform.children.ToArray()) child.gameObject.Sync();
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            (c as Behaviour)?.Refresh();
            return c;
        }

        /// <summary>
        /// A tag that is not defined finds nothing here; Unity throws for it, here and in
        /// FindGameObjectsWithTag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => all.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }
}
