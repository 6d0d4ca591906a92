/*
 * Shows a panel with a close button, a go button that starts payment, and a display of the
 * player's own character model. Init wires the buttons and finds the model container. Opening the
 * view calls loadWeaponModel, which creates a RoleDisplay for the player's job and fashion;
 * LoadRoleCallBack later parents, positions and scales the loaded model under that container. Both
 * weapon objects are hidden in the callback and again in each Update, and only the clothing child
 * named "Bip001" is left active. Clear disposes the model so a later open builds a new one.
 */
using com.game.consts;
using com.game.module.test;
using UnityEngine;
using Com.Game.Module.Role;
using com.game.vo;

namespace com.game.module.Mall
{
    public class NewFirstPayView : BaseView<NewFirstPayView>
    {
        private UISprite Bg2;

        /// <summary>
        /// Overwritten by the job-based id in loadWeaponModel before any model is created.
        /// </summary>
        private uint weaponId = 10031;
        /// <summary>
        /// Null until the first open, and reset to null by ClearModel.
        /// </summary>
        private RoleDisplay RoleModel;
        public override string url
        {
            get { return "UI/Mall/NewFirstPayView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }
        public override int panelID
        {
            get
            {
                return 302;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        // 模型显示窗口
        private GameObject roleBackground;
        protected override void Init()
        {
            this.Bg2 = this.FindInChild<UISprite>("anchor/bg/bg2");
            Button btn_close = this.FindInChild<Button>("anchor/btn_close");
            btn_close.onClick = (go) =>
            {
                CloseView();
            };

            Button btn_go = this.FindInChild<Button>("anchor/btn_go");
            // The route depends on GameConst.IsXinMa_GB(). When it is true, PayView.GoToPay is
            // called directly with MallMode's tempPrice (as both amounts and as text) and its
            // tempProductName. Otherwise MallMainView opens on its Pay tab. Either way this view
            // then closes.
            btn_go.onClick = (go) =>
            {
                if (GameConst.IsXinMa_GB())
                {
                    Singleton<PayView>.Instance.GoToPay(Singleton<MallMode>.Instance.tempPrice, Singleton<MallMode>.Instance.tempPrice, Singleton<MallMode>.Instance.tempPrice.ToString(), Singleton<MallMode>.Instance.tempProductName, false);
                }
                else
                {
                    Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.Pay);
                }
                CloseView();
            };
            // Must be found here, because LoadRoleCallBack parents the loaded model under this
            // object.
            roleBackground = FindChild("anchor/Panel/modelContainer");
        }

        /// <summary>
        /// Re-hides both weapon objects every frame while the model exists, so they stay hidden
        /// whatever shows them after loading.
        /// </summary>
        public override void Update()
        {
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                if (RoleModel.GoWeapon != null)
                {
                    RoleModel.GoWeapon.gameObject.SetActive(false);
                }
                if (RoleModel.GoWeapon02 != null)
                {
                    RoleModel.GoWeapon02.gameObject.SetActive(false);
                }
            }
            base.Update();
        }
        protected override void HandleAfterOpenView()
        {
            loadWeaponModel();
        }
        protected override void HandleBeforeCloseView()
        {
            // Cancels any timers registered under the "WeaponActivity" tag before the base close
            // runs.
            vp_Timer.CancelAll("WeaponActivity");
            base.HandleBeforeCloseView();
        }
        private void loadWeaponModel()
        {
            // Skips creation when a model already exists, so reopening without a Clear keeps the
            // current one.
            if (RoleModel == null || RoleModel.GoBase == null)
            {
                // Job 1 uses weapon 2016, job 2 uses 2017, and every other job falls through to
                // 2018.
                switch (MeVo.instance.job)
                {
                    case 1:
                        weaponId = 2016;
                        break;
                    case 2:
                        weaponId = 2017;
                        break;
                    default:
                        weaponId = 2018;
                        break;
                }
                RoleModel = new RoleDisplay();
                // Placement happens later in LoadRoleCallBack, once the model has loaded.
                RoleModel.CreateRole(MeVo.instance.job, 0, 0, MeVo.instance.fashionId, 0, weaponId, 0, LoadRoleCallBack, 1, true,false);
            }
        }
        /// <summary>
        /// Works on RoleModel's objects rather than the passed GameObject, and does nothing if the
        /// model or its base is gone.
        /// </summary>
        public void LoadRoleCallBack(GameObject go)
        {
            // Default local position. Only job 1 replaces it, lowering y from -86.7 to -107.
            Vector3 v = new Vector3(1.1f, -86.7f, -90);
            Vector3 vscal = new Vector3(120, 120, 120);
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                RoleModel.GoBase.transform.parent = roleBackground.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                // Jobs 1, 2 and 3 get fixed yaw angles. Other jobs keep the model's current
                // rotation.
                switch (MeVo.instance.job)
                {
                    case 1:
                        v = new Vector3(1.1f, -107, -90);
                        RoleModel.GoBase.transform.localEulerAngles = new Vector3(0, 323.7f, 0);
                        break;
                    case 2:
                        RoleModel.GoBase.transform.localEulerAngles = new Vector3(0, 10, 0);
                        break;
                    case 3:
                        RoleModel.GoBase.transform.localEulerAngles = new Vector3(0, 333, 0);
                        break;
                    default:
                        break;
                }
                RoleModel.GoBase.transform.localPosition = v;
                RoleModel.GoBase.transform.localScale = vscal;
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
                // Keeps only the child named "Bip001" active and hides every other child of the
                // clothing object.
                for (int i = 0; i < RoleModel.GoCloth.transform.childCount; i++)
                {
                    Transform child = RoleModel.GoCloth.transform.GetChild(i);
                    if (child.gameObject.name == "Bip001")
                    {
                        child.gameObject.SetActive(true);
                    }
                    else
                    {
                        child.gameObject.SetActive(false);
                    }
                }
                // Hides the weapons at once, before the next Update does the same.
                if (RoleModel != null && RoleModel.GoBase != null)
                {
                    if (RoleModel.GoWeapon != null)
                    {
                        RoleModel.GoWeapon.gameObject.SetActive(false);
                    }
                    if (RoleModel.GoWeapon02 != null)
                    {
                        RoleModel.GoWeapon02.gameObject.SetActive(false);
                    }
                }
            }
        }
        /// <summary>
        /// Runs the same weapon-hiding steps as Update, once per call.
        /// </summary>
        private void WeaponActivity()
        {
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                if (RoleModel.GoWeapon != null)
                {
                    RoleModel.GoWeapon.gameObject.SetActive(false);
                }
                if (RoleModel.GoWeapon02 != null)
                {
                    RoleModel.GoWeapon02.gameObject.SetActive(false);
                }
            }
        }
        public override void Clear()
        {
            base.Clear();
            // Disposes the model after the base clear and nulls the field, so loadWeaponModel
            // creates a fresh one.
            ClearModel();
        }
        private void ClearModel()
        {
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
        }
    }
}
