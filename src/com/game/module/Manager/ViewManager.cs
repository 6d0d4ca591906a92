/*
 * Static registry of open views and layer roots. BaseView adds itself on open and removes itself
 * on close. Update, called once per frame by GameStart, ticks each open view. CloseAllView closes
 * every view whose IsCloseCantrol is true. GameStart fills the layers during Awake.
 */
using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Manager
{
    /// <summary>
    /// The open views and the UI root's layers.
    /// </summary>
    public class ViewManager
    {
        private static List<IView> views = new List<IView>();
        private static Dictionary<ViewLayer, GameObject> layers = new Dictionary<ViewLayer, GameObject>();

        public static void SetLayer(ViewLayer layer, GameObject root)
        {
            layers[layer] = root;
        }

        public static GameObject GetLayer(ViewLayer layer)
        {
            // Throws for a layer that was never set, so views must not open before GameStart has
            // built the layers.
            return layers[layer];
        }

        public static void Add(IView view)
        {
            views.Add(view);
        }

        public static void Remove(IView view)
        {
            views.Remove(view);
        }

        public static void Update()
        {
            // Iterates a copy, so views may open or close during the pass. Contains skips a view
            // closed earlier in the same pass, and the null check skips views whose prefab is
            // still loading.
            foreach (IView view in views.ToArray())
            {
                if (views.Contains(view) && view.gameObject != null)
                {
                    view.Update();
                }
            }
        }

        public static void CloseAllView()
        {
            // A copy is needed because each CloseView removes the view from the list.
            foreach (IView view in views.ToArray())
            {
                if (view.IsCloseCantrol)
                {
                    view.CloseView();
                }
            }
        }
    }
}
