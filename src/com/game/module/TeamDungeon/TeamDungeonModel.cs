/*
 * Latest hook panel info, replaced before 32 is raised.
 */
using com.game.module.test;
using PCustomDataType;

namespace com.game.module.TeamDungeon
{
    public class TeamDungeonModel : BaseMode<TeamDungeonModel>
    {
        public PTeamHookPanelInfo m_HookPanelInfo;
    }
}
