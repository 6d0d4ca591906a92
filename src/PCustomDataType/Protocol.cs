/*
 * Plain data messages with public fields, exchanged between client and server. Request types go
 * out through GameClient.Send, and replies and pushes reach the handlers that the controls
 * register with client.On<T>. Some messages nest others: PLoginResult carries a PRoleInfo, and
 * PGoldRouletteDrawResult pairs a PGoldRoulette with a PGoldRouletteResult. Every list field
 * starts as an empty list, so a message built with no entries still has a non-null list to
 * iterate.
 */
using System.Collections.Generic;

// Protocol objects that the client and the server exchange.
namespace PCustomDataType
{
    public class PLoginReq
    {
    }

    public class PRoleInfo
    {
        public uint id;
        public string name;
        public int level;
        public int job;
        public uint fashionId;
        /// <summary>
        /// Copied into MeVo.instance.NowAddition on login; PMeBuff updates it later.
        /// </summary>
        public int NowAddition;
    }

    public class PLoginResult
    {
        public PRoleInfo role;
        public int time;
    }

    public class PEnterMap
    {
        public uint mapId;
        /// <summary>
        /// Stored as MapMode.EndTimestamp when the map is entered.
        /// </summary>
        public int endTime;
    }

    public class PMapEndTime
    {
        public int endTime;
    }

    public class PDungeonEscape
    {
        public uint count;
    }

    public class PDungeonDailyInfo
    {
        public byte grade;
    }

    public class PTeamMember
    {
    }

    public class PTeamInfo
    {
        public uint leaderId;
        public uint mapId;
        public ushort minLvl;
        public ushort maxLvl;
        public bool isMirror;
        public int expAddRate;
        /// <summary>
        /// Starts empty rather than null, so a team with no members can still be iterated.
        /// </summary>
        public List<PTeamMember> list = new List<PTeamMember>();
    }

    public class PTeamChangeMapReq
    {
        public uint mapId;
        public ushort minLvl;
        public ushort maxLvl;
    }

    public class PKeyValue
    {
        public uint key;
        /// <summary>
        /// The value is 64-bit, but the key is 32-bit.
        /// </summary>
        public ulong val;
    }

    public class PTeamHookPanelInfo
    {
        public uint wave;
        public List<PKeyValue> reward = new List<PKeyValue>();
        public uint intimateAdd;
    }

    public class PInspireTimes
    {
        public int times;
    }

    public class PMeBuff
    {
        public int nowAddition;
    }

    public class PRoleDie
    {
    }

    public class PReLifeReq
    {
        public int type;
    }

    public class PReLife
    {
    }

    public class PGoodsItem
    {
        public uint id;
        public uint count;
    }

    public class PGoldRouletteLog
    {
        public string roleName;
        public uint goodsId;
        public uint multi;
        public uint num;
    }

    public class PGoldRouletteWinner
    {
        public string roleName;
        public uint num;
    }

    /// <summary>
    /// FortunecatControl copies every public field of a received PGoldRoulette into the cached
    /// entry with the same id, so a field added here is carried over as well.
    /// </summary>
    public class PGoldRoulette
    {
        public uint id;
        public byte freeTimes;
        public int firstTimes;
        public byte times;
        public byte curMaxTimes;
        public uint firstPrice;
        public byte firstMoneyType;
        public uint price;
        public byte moneyType;
        public uint pool;
        public List<PKeyValue> reward = new List<PKeyValue>();
        public List<PGoldRouletteLog> logList = new List<PGoldRouletteLog>();
        public List<PGoldRouletteWinner> lastWinner = new List<PGoldRouletteWinner>();
    }

    public class PGoldRouletteResult
    {
        public uint multi;
        public List<PGoodsItem> reward = new List<PGoodsItem>();
        public List<PGoodsItem> grandReward = new List<PGoodsItem>();
    }

    public class PLuckyInfo
    {
        public uint endTime;
    }

    public class PGoldRouletteInfoReq
    {
    }

    public class PGoldRouletteInfo
    {
        public List<PGoldRoulette> list = new List<PGoldRoulette>();
        public PLuckyInfo lucky;
    }

    public class PGoldRouletteDrawReq
    {
        public uint id;
        /// <summary>
        /// Number of draws asked for in one request.
        /// </summary>
        public byte times;
    }

    public class PGoldRouletteDrawResult
    {
        public PGoldRoulette roulette;
        public PGoldRouletteResult result;
    }
}
