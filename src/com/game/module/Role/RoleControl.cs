/*
 * Handles three pushes about the player: death calls BattleView.MeDie, a revive raises RoleMode's
 * UPDATE_ROLE_RELIFE, and a buff change stores the new addition and raises BuffMode's
 * UPDATE_ME_BUFF.
 */
using com.game.module.battle;
using com.game.net;
using com.game.vo;
using Com.Game.Module.Buff;
using PCustomDataType;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// The player's death, revive and buff pushes.
    /// </summary>
    public class RoleControl
    {
        public void Listen(GameClient client)
        {
            client.On<PRoleDie>(msg => Singleton<BattleView>.Instance.MeDie());
            client.On<PReLife>(msg => Singleton<RoleMode>.Instance.DataUpdate(Singleton<RoleMode>.Instance.UPDATE_ROLE_RELIFE));
            client.On<PMeBuff>(msg =>
            {
                // Stored before the update is raised, so listeners read the new value.
                MeVo.instance.NowAddition = msg.nowAddition;
                Singleton<BuffMode>.Instance.DataUpdate(Singleton<BuffMode>.Instance.UPDATE_ME_BUFF);
            });
        }
    }
}
