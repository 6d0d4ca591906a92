/*
 * Lets code that is not a MonoBehaviour run coroutines on one host object, created on the first
 * start. Each start returns a CoroutineTask holding the Unity handle, which StopCoroutine needs
 * later. The autoStart flag is not used: every routine starts at once.
 */
using System.Collections;
using UnityEngine;

namespace com.game.module.test
{
    public class CoroutineTask
    {
        public Coroutine coroutine;
    }

    /// <summary>
    /// Runs coroutines for code that is not a MonoBehaviour, on one hidden host object.
    /// </summary>
    public class CoroutineManager : MonoBehaviour
    {
        private static CoroutineManager host;

        public static CoroutineTask StartCoroutine(IEnumerator routine, bool autoStart)
        {
            if (host == null)
            {
                host = new GameObject("CoroutineManager").AddComponent<CoroutineManager>();
            }
            // The cast calls Unity's instance method, since the static methods here have the same
            // names.
            return new CoroutineTask { coroutine = ((MonoBehaviour)host).StartCoroutine(routine) };
        }

        public static void StopCoroutine(CoroutineTask task)
        {
            // Before any coroutine has started there is no host, so stopping does nothing.
            if (host != null)
            {
                ((MonoBehaviour)host).StopCoroutine(task.coroutine);
            }
        }
    }
}
