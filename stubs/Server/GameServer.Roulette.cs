// Stand-in for the game server's gold fortune-cat roulette (protocol 79): its state, info and draws.
using System;
using System.Linq;
using PCustomDataType;

namespace Server
{
    public partial class GameServer
    {
        public const uint GoldId = 1;
        public PGoldRoulette Roulette = new PGoldRoulette
        {
            id = 1, freeTimes = 1, firstTimes = 3, times = 10, curMaxTimes = 14,
            firstPrice = 20, firstMoneyType = 2, price = 50, moneyType = 1, pool = 100000,
            reward = new[] { 5000, 8000, 10000, 12000, 15000, 20000, 30000, 50000 }.Select((m, i) => new PKeyValue { key = (uint)i, val = (ulong)m }).ToList(),
        };
        // Activity end (unix seconds), gold of a ×1 draw, what a draw adds to the pool.
        public uint RouletteEnd;
        public uint RouletteGold = 1000;
        public uint RoulettePoolAdd = 500;
        public Random RouletteRandom = new Random();

        partial void InitRoulette()
        {
            RouletteEnd = (uint)Now + 3 * 86400;
            Roulette.lastWinner.Add(new PGoldRouletteWinner { roleName = "金大福", num = 88000 });
            On<PGoldRouletteInfoReq>(req => Push(new PGoldRouletteInfo { list = { Roulette }, lucky = new PLuckyInfo { endTime = RouletteEnd } }));
            On<PGoldRouletteDrawReq>(req =>
            {
                PGoldRouletteResult res = new PGoldRouletteResult();
                ulong top = Roulette.reward.Max(r => r.val);
                for (int i = 0; i < req.times; i++)
                {
                    // free draws first, then bound-diamond, then diamond
                    if (Roulette.freeTimes > 0)
                    {
                        Roulette.freeTimes--;
                    }
                    else if (Roulette.firstTimes > 0)
                    {
                        Roulette.firstTimes--;
                    }
                    else if (Roulette.times > 0)
                    {
                        Roulette.times--;
                    }
                    else
                    {
                        break;
                    }
                    PKeyValue slot = Roulette.reward[RouletteRandom.Next(Roulette.reward.Count)];
                    PGoodsItem gold = new PGoodsItem { id = GoldId, count = (uint)(RouletteGold * slot.val / 10000) };
                    res.multi = (uint)slot.val;
                    res.reward.Add(gold);
                    if (slot.val == top)
                    {
                        res.grandReward.Add(gold);
                    }
                    Roulette.pool += RoulettePoolAdd;
                    Roulette.logList.Add(new PGoldRouletteLog { roleName = Role.name, goodsId = GoldId, multi = res.multi, num = gold.count });
                }
                Push(new PGoldRouletteDrawResult { roulette = Roulette, result = res });
            });
        }
    }
}
