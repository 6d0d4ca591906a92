// Stand-in for iTween: RotateTo snaps to the target rotation once the tween time has passed.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutCubic }

    float end;
    Vector3 rot;
    Action done;

    public static void RotateTo(GameObject target, Hashtable args)
    {
        var t = target.AddComponent<iTween>();
        t.end = Time.time + (args["time"] is object o ? Convert.ToSingle(o) : 1f);
        t.rot = args["rotation"] is Vector3 v ? v : target.transform.localEulerAngles;
        t.done = args["oncomplete"] as Action;
    }

    void Update()
    {
        if (Time.time < end)
            return;
        transform.localEulerAngles = rot;
        done?.Invoke();
        Destroy(this);
    }
}
