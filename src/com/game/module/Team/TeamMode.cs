using com.game.module.test;
using PCustomDataType;

namespace com.game.module.Team
{
    public class TeamMode : BaseMode<TeamMode>
    {
        public PTeamInfo MyTeamInfo;
        public int ExpAddRate;

        public bool IsLeader()
        {
            throw new System.NotImplementedException();
        }
    }

    public class TeamControl
    {
        public void ChangeMap(uint mapId, ushort minLvl, ushort maxLvl)
        {
            throw new System.NotImplementedException();
        }
    }
}
