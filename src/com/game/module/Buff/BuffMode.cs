/*
 * Buff model; RoleControl raises UPDATE_ME_BUFF after storing the new addition.
 */
using com.game.module.test;

namespace Com.Game.Module.Buff
{
    public class BuffMode : BaseMode<BuffMode>
    {
        public readonly int UPDATE_ME_BUFF = 1;
    }
}
