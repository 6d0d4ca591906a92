/*
 * Bundle loading that is asynchronous only in timing. LoadAsset queues a callback, and Update,
 * called once per frame by GameStart, runs everything queued so far. Load reads the file text,
 * builds the GameObject with Layout.Load, and caches the result per url. A missing file is cached
 * as null, so the callback then receives null and the file is not looked for again. The five bool
 * arguments and assetName are not used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace com.game.manager
{
    /// <summary>
    /// Loads bundles from the assets folder beside the binaries; calls back on a later frame.
    /// </summary>
    public class AssetManager
    {
        private Dictionary<string, GameObject> bundles = new Dictionary<string, GameObject>();
        private List<Action> loaded = new List<Action>();

        public static AssetManager Instance
        {
            get { return Singleton<AssetManager>.Instance; }
        }

        public void LoadAsset<T>(string url, Action<T> callBack, string assetName, bool b1, bool b2, bool b3, bool b4, bool b5) where T : UnityEngine.Object
        {
            // The cast gives null when the bundle is missing or is not a T.
            loaded.Add(() => callBack(Load(url) as T));
        }

        // Runs the callbacks of the loads asked for before this frame.
        public void Update()
        {
            List<Action> done = loaded;
            // The queue is swapped out before running, so callbacks that request new loads add to
            // the fresh list. Those loads run on the next Update, and the list being iterated is
            // never modified.
            loaded = new List<Action>();
            foreach (Action callBack in done)
            {
                callBack();
            }
        }

        private GameObject Load(string url)
        {
            GameObject bundle;
            if (!bundles.TryGetValue(url, out bundle))
            {
                string path = Path.Combine(AppContext.BaseDirectory, "assets", url);
                if (File.Exists(path))
                {
                    bundle = Layout.Load(Path.GetFileNameWithoutExtension(url), File.ReadAllText(path));
                }
                // Stored even when null, so a missing file is looked up only once.
                bundles[url] = bundle;
            }
            return bundle;
        }
    }
}
