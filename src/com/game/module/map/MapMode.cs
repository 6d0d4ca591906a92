/*
 * MapControl handles two pushes. Entering a map sets MapParser.MapVo from the map config, stores
 * the end time, and raises UPDATE_ENTER. A later end-time push only replaces EndTimestamp and
 * raises UPDATE_END_TIME. EndTimestamp is static, so it can be read without an instance.
 */
using com.game.data;
using com.game.module.test;
using com.game.net;
using PCustomDataType;

namespace com.game.module.map
{
    /// <summary>
    /// The current map's run: raises 1 on entering a map, 2 when the end time changes.
    /// </summary>
    public class MapMode : BaseMode<MapMode>
    {
        public const int UPDATE_ENTER = 1;
        public const int UPDATE_END_TIME = 2;

        public static int EndTimestamp;
    }

    public class MapControl
    {
        public void Listen(GameClient client)
        {
            client.On<PEnterMap>(msg =>
            {
                // GetMapVo gives null for an unknown map id, and MapParser's properties then fail.
                MapParser.Instance.MapVo = BaseDataMgr.instance.GetMapVo(msg.mapId);
                MapMode.EndTimestamp = msg.endTime;
                Singleton<MapMode>.Instance.DataUpdate(MapMode.UPDATE_ENTER);
            });
            client.On<PMapEndTime>(msg =>
            {
                MapMode.EndTimestamp = msg.endTime;
                Singleton<MapMode>.Instance.DataUpdate(MapMode.UPDATE_END_TIME);
            });
        }
    }
}
