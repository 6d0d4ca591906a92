/*
 * Each push overwrites the model data before raising its code, so listeners always read the new
 * values.
 */
using Assets.Scripts.com.game.module.DungeonEnter;
using com.game.net;
using PCustomDataType;

namespace com.game.module.TeamDungeon
{
    /// <summary>
    /// The team hook dungeon's pushes: panel info (32) and inspires (5).
    /// </summary>
    public class TeamDungeonHookControl
    {
        public void Listen(GameClient client)
        {
            client.On<PTeamHookPanelInfo>(msg =>
            {
                Singleton<TeamDungeonModel>.Instance.m_HookPanelInfo = msg;
                Singleton<TeamDungeonModel>.Instance.DataUpdate(32);
            });
            client.On<PInspireTimes>(msg =>
            {
                // The inspire count is stored in DailyDungeonMode rather than TeamDungeonModel.
                Singleton<DailyDungeonMode>.Instance.AllAddTimes = msg.times;
                Singleton<DailyDungeonMode>.Instance.DataUpdate(5);
            });
        }
    }
}
