namespace com.game.data
{
    /// <summary>
    /// Map row. type: 0 field, 1 dungeon, 2 exp, 3 gold, 4 material, 5 team, 6 team hook dungeon.
    /// </summary>
    public class SysMapVo
    {
        public int id;
        public int type;
        public int lvl;
        public string memo1;
        public float revive;
        public string evaluation;
    }

    public class SysDailyActivityDungeonVo
    {
        public int unikey;
        public uint[] map_id;
        public int[] need_lvl;
    }

    public class SysItemVo
    {
        public uint id;
        public string name;
    }

    /// <summary>
    /// Top-up product of a region.
    /// </summary>
    public class SysRechargeVo
    {
        public uint id;
        public string region;
        public int price;
        public string name;
    }

    /// <summary>
    /// Rules text of a panel.
    /// </summary>
    public class SysRulesVo
    {
        public uint id;
        public string title;
        public string desc;
    }
}
