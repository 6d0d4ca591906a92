// Stand-in for the Unity player: the host-driven frame loop and the text layout (prefab) loader.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<MonoBehaviour> all = new List<MonoBehaviour>();

        internal static bool Live(MonoBehaviour b) => b && b.kGo.scene && b.kGo.activeInHierarchy;

        // parameterless instance method by name, most derived declaration wins
        internal static void Call(object o, string n)
        {
            for (var t = o.GetType(); t != null; t = t.BaseType)
            {
                var m = t.GetMethod(n, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    m.Invoke(o, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }

        /// <summary>
        /// Time moves only when the host calls Frame, by the step passed in (0.1 s unless given),
        /// unlike Unity, which measures the real time elapsed between frames.
        /// </summary>
        public static void Frame(float deltaTime = 0.1f)
        {
            Time.time += deltaTime;
            Time.deltaTime = deltaTime;
            Time.frameCount++;
            all.RemoveAll(b => b.kDead);
            var s = all.ToArray();
            foreach (var b in s)
                b.KWake();
            foreach (var b in s)
                if (Live(b) && b.kAwoke && b.enabled && !b.kStarted)
                {
                    b.kStarted = true;
                    Call(b, "Start");
                }
            foreach (var b in s)
                if (Live(b) && b.kStarted && b.enabled)
                    Call(b, "Update");
            foreach (var b in s)
                b.KStep();
        }
    }

    public static class Layout
    {
        // lines: "[!]path Comp1 Comp2"; the result is an asset, not in the scene
        public static GameObject Load(string name, string text)
        {
            var root = new GameObject(name) { scene = false };
            foreach (var line in text.Split('\n'))
            {
                var p = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (p.Length == 0 || p[0][0] == '#')
                    continue;
                var path = p[0].TrimStart('!');
                var g = root;
                if (path != ".")
                {
                    int i = path.LastIndexOf('/');
                    var par = i < 0 ? root.t : root.t.Find(path[..i]) ?? throw new Exception($"Layout '{name}': parent of '{path}' is not listed before it");
                    g = new GameObject(path[(i + 1)..]) { scene = false };
                    g.t.parent = par;
                }
                g.on = p[0][0] != '!';
                foreach (var n in p.Skip(1))
                    if (n != "Transform")
                        g.AddComponent(typeof(GameObject).Assembly.GetTypes().FirstOrDefault(t => t.Name == n && t.IsSubclassOf(typeof(Component)))
                            ?? throw new Exception($"Layout '{name}': unknown component '{n}'"));
            }
            return root;
        }
    }
}
