// Stand-in for the Unity engine: Object identity, GameObject hierarchy, cloning and destruction.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool kDead;
        public virtual string name { get; set; }

        // Unity rule: a destroyed object equals null
        public static bool operator ==(Object a, Object b)
        {
            bool an = !a, bn = !b;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.kDead;
        public override bool Equals(object o) => o is null ? kDead : ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static Object Instantiate(Object original)
        {
            var map = new Dictionary<Object, Object>();
            var src = original as GameObject ?? ((Component)original).kGo;
            var root = Copy(src, null, map);
            root.name = src.name + "(Clone)";
            object M(object v) => v is Object o && map.TryGetValue(o, out var n) ? n : v;
            // re-point fields that refer into the original hierarchy
            foreach (var c in map.Values)
                if (c is Component k && !(k is Transform))
                    for (var t = k.GetType(); t != typeof(Object); t = t.BaseType)
                        foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            var v = f.GetValue(k);
                            if (v is Object[] a)
                            {
                                a = (Object[])a.Clone();
                                for (int i = 0; i < a.Length; i++)
                                    a[i] = (Object)M(a[i]);
                                v = a;
                            }
                            else if (v is System.Collections.IList l && v.GetType().IsGenericType)
                            {
                                // each clone holds its own list
                                var n = (System.Collections.IList)Activator.CreateInstance(v.GetType());
                                foreach (var e in l)
                                    n.Add(M(e));
                                v = n;
                            }
                            f.SetValue(k, M(v));
                        }
            root.Wake();
            return map[original];
        }

        static GameObject Copy(GameObject s, Transform p, Dictionary<Object, Object> map)
        {
            var g = new GameObject(s.name) { on = s.on, layer = s.layer };
            Transform a = s.t, b = g.t;
            b.parent = p;
            b.localPosition = a.localPosition;
            b.localEulerAngles = a.localEulerAngles;
            b.localScale = a.localScale;
            b.localRotation = a.localRotation;
            map[s] = g;
            map[a] = b;
            foreach (var c in s.comps)
                if (!(c is Transform))
                {
                    // MemberwiseClone copies every field, private and non-serialized ones
                    // included, whereas Unity's Instantiate copies only serialized fields and
                    // leaves the rest at their initial values.
                    var k = (Component)c.MemberwiseClone();
                    k.kGo = g;
                    g.comps.Add(k);
                    k.KInit();
                    map[c] = k;
                }
            foreach (var ch in a.kids)
                Copy(ch.kGo, b, map);
            return g;
        }

        /// <summary>
        /// Destruction takes effect at once and no OnDestroy is called, unlike Unity, which defers
        /// destruction to the end of the current frame and calls OnDestroy on the behaviours.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject g)
            {
                g.t.parent = null;
                Kill(g);
            }
            else if (obj is Component c)
            {
                c.kGo?.comps.Remove(c);
                c.kDead = true;
            }
        }

        static void Kill(GameObject g)
        {
            g.kDead = true;
            foreach (var c in g.comps)
                c.kDead = true;
            foreach (var k in g.t.kids)
                Kill(k.kGo);
        }
    }

    public sealed class GameObject : Object
    {
        internal bool on = true, scene = true;
        internal List<Component> comps = new List<Component>();
        internal Transform t;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            t = new Transform { kGo = this };
            comps.Add(t);
        }

        public Transform transform => t;
        public GameObject gameObject => this;
        public int layer { get; set; }
        public bool activeSelf => on;
        public bool activeInHierarchy => on && (t.p is null || t.p.kGo.activeInHierarchy);

        public void SetActive(bool value)
        {
            on = value;
            if (value)
                Wake();
        }

        // Awake for behaviours that just became live
        internal void Wake()
        {
            foreach (var b in GetComponentsInChildren<MonoBehaviour>())
                b.KWake();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.kGo = this;
            comps.Add(c);
            c.KInit();
            (c as MonoBehaviour)?.KWake();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in comps)
                if (c is T x)
                    return x;
            return default;
        }
        public Component GetComponent(Type type) => comps.Find(type.IsInstanceOfType);

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var r = new List<T>();
            Collect(r, includeInactive);
            return r.ToArray();
        }

        void Collect<T>(List<T> r, bool all)
        {
            if (!all && !activeInHierarchy)
                return;
            foreach (var c in comps)
                if (c is T x)
                    r.Add(x);
            foreach (var k in t.kids)
                k.kGo.Collect(r, all);
        }

        public void SendMessage(string methodName)
        {
            if (!activeInHierarchy)
                return;
            // A method that no component has is skipped silently, unlike Unity's default
            // SendMessage, which logs an error when there is no receiver.
            foreach (var c in comps.ToArray())
                if (c)
                    Engine.Call(c, methodName);
        }
    }
}
