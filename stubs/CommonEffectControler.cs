// Stand-in for the renderer-side effect setup (sorting and particle scaling of a UI effect):
// no renderer here, so it only tags the effect with its url.
using UnityEngine;

namespace com.game.module.effect
{
    public class CommonEffectControler
    {
        public static void DoGameObject(GameObject go, string url)
        {
            go.name = url;
        }
    }
}
