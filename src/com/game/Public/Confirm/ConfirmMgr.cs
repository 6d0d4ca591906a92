using System;

namespace com.game.Public.Confirm
{
    public class ConfirmMgr
    {
        public static ConfirmMgr Instance = new ConfirmMgr();

        public void ShowCommonAlert(string tip, string cmd, Action okFun, string txtOk, Action cancelFun, string txtCancel)
        {
            throw new NotImplementedException();
        }

        public void ShowCommonAlert2(string tip, string key, Action okFun, string txtOk = "", Action cancelFun = null, string txtCancel = "")
        {
            throw new NotImplementedException();
        }
    }
}
