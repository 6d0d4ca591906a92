/*
 * Confirm prompts are split in two: ConfirmMgr decides whether a dialog is needed, and ConfirmView
 * shows it and runs the chosen callback after it closes. For a keyed prompt, ticking "don't ask
 * again" makes the OK handler report the key through NotAskAgain. After that, ShowCommonAlert2
 * with the same key calls okFun at once. The notAsk set lives only in memory. There is a single
 * view instance, so a second Show before the player answers replaces the text and callbacks of the
 * first.
 */
using System;
using System.Collections.Generic;
using com.game.module.test;

namespace com.game.Public.Confirm
{
    public class ConfirmMgr
    {
        public static ConfirmMgr Instance = new ConfirmMgr();
        // Keys whose prompt the player chose not to see again.
        private HashSet<string> notAsk = new HashSet<string>();

        /// <summary>
        /// Passes a null key, so the checkbox is always hidden and the dialog is always shown; cmd
        /// is not used.
        /// </summary>
        public void ShowCommonAlert(string tip, string cmd, Action okFun, string txtOk, Action cancelFun, string txtCancel)
        {
            Singleton<ConfirmView>.Instance.Show(tip, null, okFun, txtOk, cancelFun, txtCancel);
        }

        public void ShowCommonAlert2(string tip, string key, Action okFun, string txtOk = "", Action cancelFun = null, string txtCancel = "")
        {
            // A remembered key skips the dialog entirely, and cancelFun is never called on this
            // path.
            if (notAsk.Contains(key))
            {
                okFun();
                return;
            }
            Singleton<ConfirmView>.Instance.Show(tip, key, okFun, txtOk, cancelFun, txtCancel);
        }

        internal void NotAskAgain(string key)
        {
            notAsk.Add(key);
        }
    }

    /// <summary>
    /// The confirm dialog: text, OK, cancel, and for a keyed prompt a "don't ask again" box.
    /// </summary>
    public class ConfirmView : BaseView<ConfirmView>
    {
        private string tip, key, txtOk, txtCancel;
        private Action okFun, cancelFun;
        private UIToggle notAsk;

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public void Show(string tip, string key, Action okFun, string txtOk, Action cancelFun, string txtCancel)
        {
            this.tip = tip;
            this.key = key;
            this.okFun = okFun;
            // A null or empty label falls back to the built-in default text; the cancel label
            // below does the same.
            this.txtOk = string.IsNullOrEmpty(txtOk) ? "确定" : txtOk;
            this.cancelFun = cancelFun;
            this.txtCancel = string.IsNullOrEmpty(txtCancel) ? "取消" : txtCancel;
            OpenView();
        }

        protected override void Init()
        {
            notAsk = FindInChild<UIToggle>("ckb_notask");
            FindInChild<Button>("btn_ok").onClick = go =>
            {
                // Only a keyed prompt with the box ticked is remembered; cancelling never records
                // the key.
                if (key != null && notAsk.value)
                {
                    ConfirmMgr.Instance.NotAskAgain(key);
                }
                // Close hides the view before the callback runs. If the callback opens another
                // prompt, that prompt is therefore not closed by this one.
                Close(okFun);
            };
            FindInChild<Button>("btn_cancel").onClick = go => Close(cancelFun);
        }

        private void Close(Action then)
        {
            CloseView();
            if (then != null)
            {
                then();
            }
        }

        protected override void HandleAfterOpenView()
        {
            FindInChild<UILabel>("lab_tip").text = tip;
            FindInChild<UILabel>("btn_ok/label").text = txtOk;
            FindInChild<UILabel>("btn_cancel/label").text = txtCancel;
            // Reset on every open, so a reused view never starts with the box already ticked.
            notAsk.value = false;
            notAsk.gameObject.SetActive(key != null);
        }
    }
}
