using System.Collections.Generic;
using com.game.module.map;
using com.game.module.SystemData;
using com.game.module.test;
using Com.Game.Module.Copy;
using Com.Game.Module.TeamCopy;

namespace com.game.module.battle
{
    /// <summary>
    /// The battle HUD's part that reacts to entering a map: asks its nodes to open and opens the
    /// countdown banner in timed dungeons.
    /// </summary>
    public class BattleView
    {
        private List<BattleViewNode> nodes = new List<BattleViewNode>();

        public void Listen()
        {
            nodes.Add(Singleton<TeamDungeonHookTipsView>.Instance);
            Singleton<MapMode>.Instance.dataUpdated += OnMapUpdated;
        }

        private void OnMapUpdated(object sender, int code)
        {
            if (code != MapMode.UPDATE_ENTER)
            {
                return;
            }
            foreach (BattleViewNode node in nodes)
            {
                node.TryOpen(this);
            }
            int type = MapParser.Instance.MapVo.type;
            if (type >= MapParser.DUNGEON && type <= MapParser.TEAM)
            {
                Singleton<CopyTipsView>.Instance.Show(1, MapMode.EndTimestamp - ServerTime.Instance.Timestamp);
            }
        }

        // The player died: in a team hook dungeon the panel counts down to the automatic revive.
        public void MeDie()
        {
            if (MapParser.Instance.IsTeamHookCopy)
            {
                Singleton<TeamDungeonHookTipsView>.Instance.Revive();
            }
        }
    }
}
