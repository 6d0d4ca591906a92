/*
 * Daily dungeon model. TeamDungeonHookControl stores the inspire count in AllAddTimes and then
 * raises 5.
 */
using com.game.module.test;

namespace Assets.Scripts.com.game.module.DungeonEnter
{
    public class DailyDungeonMode : BaseMode<DailyDungeonMode>
    {
        public enum DailyDungeonUpdateKeyType
        {
            DailyDungeonUpdateKeyType_mapName = 101,
            DailyDungeonUpdateKeyType_grade = 102,
        }

        public int AllAddTimes;
    }

    public class DailyDungeonProcessVo
    {
        public uint extraParam;
    }
}
