using com.game.module.test;

namespace Com.Game.Module.CommonNewItemsAlert
{
    public class CommonNewItemsAlertView : BaseView<CommonNewItemsAlertView>
    {
        public void addOneGoods(uint goodsId, uint count, int arg3)
        {
            throw new System.NotImplementedException();
        }

        public void addComplete(int arg)
        {
            throw new System.NotImplementedException();
        }
    }
}
