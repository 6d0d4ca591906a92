// Stand-in for the game server's team hook dungeon: waves with their experience, the team and inspires.
using PCustomDataType;

namespace Server
{
    public partial class GameServer
    {
        public PTeamHookPanelInfo Hook = new PTeamHookPanelInfo { reward = { new PKeyValue { key = 900000 } } }; // 900000: experience
        public int InspireTimes;

        // A wave is cleared: it adds its experience to the run's and sets the team's intimacy bonus (%×100).
        public void HookWave(ulong exp, uint intimateAdd)
        {
            Hook.wave++;
            Hook.reward[0].val += exp;
            Hook.intimateAdd = intimateAdd;
            Push(Hook);
        }

        // The team in the hook dungeon (a mirror team is made of bots) and its exp bonus (%).
        public void SetHookTeam(bool isMirror, int members, int expAddRate)
        {
            Team = new PTeamInfo { mapId = MapId, isMirror = isMirror, expAddRate = expAddRate };
            for (int i = 0; i < members; i++)
            {
                Team.list.Add(new PTeamMember());
            }
            Push(Team);
        }

        // The player inspires once more; each inspire adds 10% damage.
        public void Inspire()
        {
            InspireTimes++;
            Push(new PInspireTimes { times = InspireTimes });
        }
    }
}
