/*
 * Builds the mall model by copying price and name from the first top-up row whose region equals
 * GameConst.Region; both fields are set once, at construction.
 */
using com.game.consts;
using com.game.data;
using com.game.module.test;

namespace com.game.module.Mall
{
    /// <summary>
    /// Mall model: stages the region's top-up product for direct payment.
    /// </summary>
    public class MallMode : BaseMode<MallMode>
    {
        public int tempPrice;
        public string tempProductName;

        public MallMode()
        {
            SysRechargeVo product = BaseDataMgr.instance.GetAll<SysRechargeVo>().Find(row => row.region == GameConst.Region);
            // With no matching row, tempPrice stays 0 and tempProductName stays null.
            if (product != null)
            {
                tempPrice = product.price;
                tempProductName = product.name;
            }
        }
    }
}
