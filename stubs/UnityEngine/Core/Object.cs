// Stand-in for UnityEngine.Object: fake null, Destroy at the end of the frame, Instantiate as a deep clone, Find.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed, dying;
        string objName;
        public virtual string name { get => objName; set => objName = value; }

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = !a, bn = !b;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        /// <summary>
        /// Plain reference equality here, so a destroyed object does not equal null, while Unity's
        /// Equals compares as its == does.
        /// </summary>
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Only the name here; Unity also appends the type name in parentheses.
        /// </summary>
        public override string ToString() => name;

        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj) PlayerLoop.destroys.Add((obj, Time.timeD + t));
        }
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            go.transform.root.gameObject.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            Clone(original, original as GameObject ?? ((Component)(Object)original).gameObject, parent, position, rotation);

        // Copies the hierarchy and its components, points references into the original hierarchy at the copies,
        // then wakes the copy as the original's active state says.
        static T Clone<T>(T original, GameObject src, Transform parent, Vector3 pos, Quaternion rot) where T : Object
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var root = CopyTree(src, map);
            root.name = src.name + "(Clone)";
            foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform))) Remap(c, map);
            root.transform.Attach(parent);
            root.transform.position = pos; root.transform.rotation = rot;
            root.Sync();
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var t = (Transform)src.transform.MemberwiseClone();
            t.OnCloned();
            var go = new GameObject(src.name, t) { tag = src.tag };
            go.active = src.active;
            go.live = false;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (var c in src.components.Skip(1))
            {
                // MemberwiseClone copies every field, including private unserialized ones, while
                // Unity's Instantiate copies serialized fields and leaves the rest at their
                // initial values.
                var copy = (Component)c.MemberwiseClone();
                copy.gameObject = go;
                copy.OnCloned();
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in src.transform.children)
                CopyTree(child.gameObject, map).transform.Attach(go.transform);
            return go;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out var m)) f.SetValue(c, m);
                    else if (v is Array a)
                    {
                        a = (Array)a.Clone();
                        for (int i = 0; i < a.Length; i++)
                            if (a.GetValue(i) is Object e && map.TryGetValue(e, out var me)) a.SetValue(me, i);
                        f.SetValue(c, a);
                    }
                }
        }
    }
}
