// Stand-in for the game server's role part: the player's death, revive and exp-card buff.
using System.Collections.Generic;
using PCustomDataType;

namespace Server
{
    public partial class GameServer
    {
        public List<int> ReLifes = new List<int>();

        partial void InitRole()
        {
            On<PReLifeReq>(req =>
            {
                ReLifes.Add(req.type);
                Push(new PReLife());
            });
        }

        // The player dies in the current map.
        public void Die()
        {
            Push(new PRoleDie());
        }

        // An exp card buff sets the player's experience bonus (%).
        public void SetExpCard(int addition)
        {
            Role.NowAddition = addition;
            Push(new PMeBuff { nowAddition = Role.NowAddition });
        }
    }
}
