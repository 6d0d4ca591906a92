using com.game.net;
using PCustomDataType;

namespace Assets.Scripts.com.game.module.DungeonEnter
{
    /// <summary>
    /// Daily-dungeon pushes: the gold run's escaped count is its progress (code 1).
    /// </summary>
    public class DailyDungeonControl
    {
        public void Listen(GameClient client)
        {
            client.On<PDungeonEscape>(msg =>
            {
                DailyDungeonMode mode = Singleton<DailyDungeonMode>.Instance;
                mode.DataUpdateWithParam(1, new DailyDungeonProcessVo { extraParam = msg.count });
                mode.DataUpdate(1);
            });
        }
    }
}
