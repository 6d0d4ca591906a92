// Stand-in for vp_Timer: delayed callbacks fired by one hidden scene object's Update.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class vp_Timer : MonoBehaviour
{
    public delegate void Callback();
    public class Handle { }

    static List<(float due, int id, Callback cb)> timers = new List<(float, int, Callback)>();
    static int ids;
    static GameObject host;

    // explicit, so re-running the type initializer resets all state
    static vp_Timer()
    {
        ids = 0;
        host = null;
    }

    public static void In(float delay, Callback callback, Handle timerHandle = null)
    {
        if (!host)
            (host = new GameObject("Timers")).AddComponent<vp_Timer>();
        timers.Add((Time.time + delay, ids++, callback));
    }

    public static void CancelAll(string methodName) => timers.RemoveAll(t => t.cb.Method.Name == methodName);

    // due timers in due-time order; ones cancelled meanwhile are skipped
    void Update()
    {
        foreach (var t in timers.Where(t => t.due <= Time.time).OrderBy(t => t.due).ToList())
            if (timers.Remove(t))
                t.cb();
    }
}
