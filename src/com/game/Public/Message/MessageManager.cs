using com.game.module.test;
using Com.Game.Module.Manager;
using UnityEngine;

namespace com.game.Public.Message
{
    /// <summary>
    /// Toast: one label on the top layer, replaced by the next message, hidden after a few seconds.
    /// </summary>
    public class MessageManager
    {
        private static UILabel label;

        public static void Show(string msg)
        {
            if (label == null)
            {
                GameObject go = new GameObject("Message");
                go.transform.parent = ViewManager.GetLayer(ViewLayer.TopLayer).transform;
                label = go.AddComponent<UILabel>();
            }
            label.text = msg;
            label.gameObject.SetActive(true);
            vp_Timer.CancelAll("HideMessage");
            vp_Timer.In(3f, HideMessage);
        }

        private static void HideMessage()
        {
            label.gameObject.SetActive(false);
        }
    }
}
