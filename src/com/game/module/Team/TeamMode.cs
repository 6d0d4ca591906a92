/*
 * TeamControl replaces MyTeamInfo with each PTeamInfo push, copies its expAddRate, and raises 4.
 * ChangeMap sends a request to move the team to another map within a level range.
 */
using com.game.module.test;
using com.game.net;
using com.game.vo;
using PCustomDataType;

namespace com.game.module.Team
{
    /// <summary>
    /// The player's team: raises 4 when the team info arrives.
    /// </summary>
    public class TeamMode : BaseMode<TeamMode>
    {
        public PTeamInfo MyTeamInfo;
        public int ExpAddRate;

        public bool IsLeader()
        {
            // False when no team info has arrived yet, as well as when another member leads.
            return MyTeamInfo != null && MyTeamInfo.leaderId == MeVo.instance.Id;
        }
    }

    public class TeamControl
    {
        public void Listen(GameClient client)
        {
            client.On<PTeamInfo>(msg =>
            {
                Singleton<TeamMode>.Instance.MyTeamInfo = msg;
                Singleton<TeamMode>.Instance.ExpAddRate = msg.expAddRate;
                Singleton<TeamMode>.Instance.DataUpdate(4);
            });
        }

        public void ChangeMap(uint mapId, ushort minLvl, ushort maxLvl)
        {
            Singleton<GameClient>.Instance.Send(new PTeamChangeMapReq { mapId = mapId, minLvl = minLvl, maxLvl = maxLvl });
        }
    }
}
