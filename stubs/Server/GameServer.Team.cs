// Stand-in for the game server's team part: the player's team and its map change.
using PCustomDataType;

namespace Server
{
    public partial class GameServer
    {
        public PTeamInfo Team;

        partial void InitTeam()
        {
            On<PTeamChangeMapReq>(req =>
            {
                Team.mapId = req.mapId;
                Team.minLvl = req.minLvl;
                Team.maxLvl = req.maxLvl;
                Push(Team);
            });
        }

        // The player forms a team that it leads, on a map and level range; the team info is pushed.
        public void FormTeam(uint mapId, ushort minLvl, ushort maxLvl)
        {
            Team = new PTeamInfo { leaderId = Role.id, mapId = mapId, minLvl = minLvl, maxLvl = maxLvl };
            Team.list.Add(new PTeamMember());
            Push(Team);
        }
    }
}
