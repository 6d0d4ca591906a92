/*
 * Copy model holding NowTeamToMap and isChangeMap, with the mapTYpe enum beside it.
 */
using com.game.module.test;

namespace Com.Game.Module.Copy
{
    public class CopyMode : BaseMode<CopyMode>
    {
        public uint NowTeamToMap;
        public bool isChangeMap;
    }

    public enum mapTYpe
    {
        fuben,
        exp,
        gold,
        Material,
        team,
    }
}
