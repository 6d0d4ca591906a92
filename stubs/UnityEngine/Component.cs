// Stand-in for the Unity engine: components, behaviours, coroutines and transforms.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject kGo;
        public GameObject gameObject => kGo;
        public Transform transform => kGo.t;
        public override string name { get => kGo.name; set => kGo.name = value; }
        public T GetComponent<T>() => kGo.GetComponent<T>();
        internal virtual void KInit() { }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool kAwoke, kStarted;
        internal List<Coroutine> kCo;

        internal override void KInit()
        {
            kAwoke = kStarted = false;
            kCo = new List<Coroutine>();
            Engine.all.Add(this);
        }

        internal void KWake()
        {
            if (!kAwoke && Engine.Live(this))
            {
                kAwoke = true;
                Engine.Call(this, "Awake");
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine, startFrame = Time.frameCount };
            kCo.Add(c);
            if (!routine.MoveNext())
                kCo.Remove(c);
            return c;
        }
        public void StopCoroutine(Coroutine routine) => kCo.Remove(routine);
        public void StopAllCoroutines() => kCo.Clear();

        // one step per frame, not in the frame the coroutine started
        internal void KStep()
        {
            // Every value a routine yields counts as one frame, so a WaitForSeconds or a nested
            // coroutine does not wait here as it would in Unity.
            foreach (var c in kCo.ToArray())
                if (Engine.Live(this) && kCo.Contains(c) && c.startFrame < Time.frameCount && !c.routine.MoveNext())
                    kCo.Remove(c);
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal int startFrame;
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider { }

    public class Transform : Component
    {
        internal Transform p;
        internal List<Transform> kids = new List<Transform>();
        public Vector3 localPosition, localEulerAngles, localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get => p;
            set
            {
                p?.kids.Remove(this);
                p = value;
                value?.kids.Add(this);
            }
        }
        public void SetParent(Transform p) => parent = p;
        public int childCount => kids.Count;
        public Transform GetChild(int i) => kids[i];

        public Transform Find(string path)
        {
            var t = this;
            foreach (var s in path.Split('/'))
                if ((t = t.kids.Find(k => k.kGo.name == s)) is null)
                    return null;
            return t;
        }
    }
}
