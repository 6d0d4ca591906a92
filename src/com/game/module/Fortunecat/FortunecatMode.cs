/*
 * Gold roulette flow. GiftLuckyGoldInfoMsg requests the roulettes, and the reply stores their list
 * and the lucky info, then raises 5. Send_79_6 asks for a draw. Its reply stores the draw result,
 * updates the matching cached roulette, and raises 6. An info reply must therefore arrive before
 * any draw reply, since the draw handler searches m_LuckyGoldLoglist. FortunecatRewardView lists
 * the reward items of a draw.
 */
using System.Collections.Generic;
using System.Reflection;
using com.game.module.test;
using com.game.net;
using Com.Game.Module.CommonNewItemsAlert;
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
        /// <summary>
        /// Starts true; nothing in the shown code changes it.
        /// </summary>
        public bool IsPlayAnimation = true;
    }

    public class FortunecatControl
    {
        public void Listen(GameClient client)
        {
            client.On<PGoldRouletteInfo>(msg =>
            {
                FortunecatMode mode = Singleton<FortunecatMode>.Instance;
                mode.m_LuckyGoldLoglist = msg.list;
                mode.pLuckyVo = msg.lucky;
                mode.DataUpdate(mode.UPDATE_CODE_5);
            });
            client.On<PGoldRouletteDrawResult>(msg =>
            {
                FortunecatMode mode = Singleton<FortunecatMode>.Instance;
                mode.m_LuckyGoldRoulette = msg.result;
                // Updated in place: the view keeps the entry it was given.
                PGoldRoulette roulette = mode.m_LuckyGoldLoglist.Find(r => r.id == msg.roulette.id);
                foreach (FieldInfo f in typeof(PGoldRoulette).GetFields())
                {
                    // Copies references too, so after this the cached entry shares its reward, log
                    // and winner lists with the message.
                    f.SetValue(roulette, f.GetValue(msg.roulette));
                }
                mode.DataUpdate(mode.UPDATE_CODE_6);
            });
        }

        public void Send_79_6(uint id, byte times)
        {
            Singleton<GameClient>.Instance.Send(new PGoldRouletteDrawReq { id = id, times = times });
        }

        public void GiftLuckyGoldInfoMsg()
        {
            Singleton<GameClient>.Instance.Send(new PGoldRouletteInfoReq());
        }
    }

    /// <summary>
    /// The rewards of a multi-draw, listed.
    /// </summary>
    public class FortunecatRewardView : BaseView<FortunecatRewardView>
    {
        private List<PGoodsItem> rewards;

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        /// <summary>
        /// Stores the items first, because HandleAfterOpenView reads them on every open.
        /// </summary>
        public void OpenView(List<PGoodsItem> rewards)
        {
            this.rewards = rewards;
            OpenView();
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = go => CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            FindInChild<UILabel>("lab_items").text = CommonNewItemsAlertView.ItemsText(rewards);
        }
    }
}
