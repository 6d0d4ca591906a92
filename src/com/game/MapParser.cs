/*
 * Keeps the config row of the map the player is in and answers what kind of map it is by comparing
 * MapVo.type with the constants below. MapControl sets MapVo when a PEnterMap push arrives. A map
 * must have been entered before any Is… property is read, because each one dereferences MapVo.
 */
using com.game.data;

namespace com.game
{
    /// <summary>
    /// Facts about the map the player is in, from its config row.
    /// </summary>
    public class MapParser
    {
        /// <summary>
        /// Values that MapVo.type is compared against in the Is… properties below.
        /// </summary>
        public const int FIELD = 0;
        public const int DUNGEON = 1;
        public const int EXP = 2;
        public const int GOLD = 3;
        public const int MATERIAL = 4;
        public const int TEAM = 5;
        public const int TEAM_HOOK = 6;

        public static MapParser Instance
        {
            get { return Singleton<MapParser>.Instance; }
        }

        public SysMapVo MapVo { get; set; }

        public bool IsExpCopy { get { return MapVo.type == EXP; } }
        public bool IsGoldCopy { get { return MapVo.type == GOLD; } }
        public bool IsMaterialCopy { get { return MapVo.type == MATERIAL; } }
        public bool isTeamCopy { get { return MapVo.type == TEAM; } }
        public bool IsTeamHookCopy { get { return MapVo.type == TEAM_HOOK; } }
    }
}
