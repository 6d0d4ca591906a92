/*
 * Views load their prefab through AssetManager the first time they open. OnLoaded then
 * instantiates the prefab under the view's layer, runs Init, and shows the view. Every show
 * registers update handlers and calls HandleAfterOpenView, so content set before OpenView is
 * drawn. CloseView hides the view and unregisters it from ViewManager. With isDestroy, the
 * instance is also destroyed and cleared, so the next open reloads the prefab and runs Init again.
 * Opening an already open view just redraws it.
 */
using Com.Game.Module.Manager;
using com.game.manager;
using UnityEngine;

namespace com.game.module.test
{
    public enum ViewLayer
    {
        NoneLayer,
        MiddleLayer,
        TopLayer,
    }

    /// <summary>
    /// What ViewManager needs of an open view.
    /// </summary>
    public interface IView
    {
        GameObject gameObject { get; }
        bool IsCloseCantrol { get; }
        void Update();
        void CloseView();
    }

    /// <summary>
    /// A sub-view of the battle view.
    /// </summary>
    public interface BattleViewNode
    {
        void Hide();
        void Show();
        bool TryOpen(com.game.module.battle.BattleView battle);
    }

    /// <summary>
    /// View base: loads its layout once, Init once per instance, then handlers and
    /// HandleAfterOpenView on every open; ViewManager ticks Update while open.
    /// </summary>
    public class BaseView<T> : Singleton<T>, IView where T : new()
    {
        public bool IsOpened;
        private bool loading;

        public GameObject gameObject { get; private set; }

        public virtual string url
        {
            get
            {
                string ns = typeof(T).Namespace;
                // The last namespace segment becomes the folder. For example,
                // com.game.Public.Confirm.ConfirmView gives UI/Confirm/ConfirmView.assetbundle.
                return "UI/" + ns.Substring(ns.LastIndexOf('.') + 1) + "/" + typeof(T).Name + ".assetbundle";
            }
        }

        public virtual ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
        public virtual int panelID { get { return 0; } }
        public virtual bool isDestroy { get { return false; } }
        public virtual bool waiting { get { return false; } }
        public virtual bool IsShowMoney { get { return false; } }
        public virtual bool IsCloseCantrol { get { return true; } }

        public virtual void OpenView()
        {
            // An open view shows its new content again.
            if (IsOpened)
            {
                // A view still loading has no object yet; OnLoaded will draw it with the fields as
                // they are by then.
                if (gameObject != null)
                {
                    gameObject.SetActive(true);
                    HandleAfterOpenView();
                }
                return;
            }
            IsOpened = true;
            ViewManager.Add(this);
            // A view closed earlier keeps its object, so it is shown again without reloading or
            // running Init.
            if (gameObject != null)
            {
                Show();
            }
            else if (!loading)
            {
                loading = true;
                AssetManager.Instance.LoadAsset<GameObject>(url, OnLoaded, null, true, true, false, false, true);
            }
        }

        private void OnLoaded(GameObject prefab)
        {
            loading = false;
            // Nothing is built if the view was closed while loading or the bundle is missing;
            // loading is cleared first so a later open can request it again.
            if (!IsOpened || prefab == null)
            {
                return;
            }
            gameObject = Object.Instantiate(prefab);
            // The layer must already be registered in ViewManager, which GameStart does in Awake.
            gameObject.transform.parent = ViewManager.GetLayer(layerType).transform;
            Init();
            Show();
        }

        private void Show()
        {
            gameObject.SetActive(true);
            // Paired with CancelUpdateHandler in CloseView, so handlers are registered once per
            // open.
            RegisterUpdateHandler();
            HandleAfterOpenView();
        }

        public virtual void CloseView()
        {
            if (!IsOpened)
            {
                return;
            }
            IsOpened = false;
            ViewManager.Remove(this);
            // A view closed before its prefab arrived has nothing to hide.
            if (gameObject == null)
            {
                return;
            }
            // Called while the object is still active, before handlers are cancelled.
            HandleBeforeCloseView();
            CancelUpdateHandler();
            gameObject.SetActive(false);
            if (isDestroy)
            {
                Destroy(gameObject);
                gameObject = null;
                // Clear lets a subclass drop references tied to the destroyed object.
                Clear();
            }
        }

        protected virtual void Init()
        {
        }

        protected virtual void HandleAfterOpenView()
        {
        }

        protected virtual void HandleBeforeCloseView()
        {
        }

        public virtual void Update()
        {
        }

        public virtual void Clear()
        {
        }

        public virtual void RegisterUpdateHandler()
        {
        }

        public virtual void CancelUpdateHandler()
        {
        }

        public virtual void DataUpdated(object sender, int code)
        {
        }

        public TC FindInChild<TC>(string path = null) where TC : Component
        {
            return gameObject.FindInChild<TC>(path);
        }

        public GameObject FindChild(string path)
        {
            return gameObject.FindChild(path);
        }

        protected static void Destroy(Object obj)
        {
            Object.Destroy(obj);
        }
    }
}
