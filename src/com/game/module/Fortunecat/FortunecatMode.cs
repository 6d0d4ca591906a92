using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;

namespace com.game.module.Fortunecat
{
    public class FortunecatMode : BaseMode<FortunecatMode>
    {
        public readonly int UPDATE_CODE_5 = 5;
        public readonly int UPDATE_CODE_6 = 6;
        public List<PGoldRoulette> m_LuckyGoldLoglist;
        public PGoldRouletteResult m_LuckyGoldRoulette;
        public PLuckyInfo pLuckyVo;
        public bool IsPlayAnimation = true;
    }

    public class FortunecatControl
    {
        public void Send_79_6(uint id, byte times)
        {
            throw new System.NotImplementedException();
        }

        public void GiftLuckyGoldInfoMsg()
        {
            throw new System.NotImplementedException();
        }
    }

    public class FortunecatRewardView : BaseView<FortunecatRewardView>
    {
        public void OpenView(List<PGoodsItem> rewards)
        {
            throw new System.NotImplementedException();
        }
    }
}
