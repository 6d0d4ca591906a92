using System;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Role
{
    public class RoleMode : BaseMode<RoleMode>
    {
        public readonly int UPDATE_ROLE_RELIFE = 1;

        public void ReLife(int type)
        {
            Singleton<com.game.net.GameClient>.Instance.Send(new PCustomDataType.PReLifeReq { type = type });
        }
    }

    public class RoleDisplay
    {
        public GameObject GoBase;
        public GameObject GoCloth;
        public GameObject GoWeapon;
        public GameObject GoWeapon02;

        public void CreateRole(int job, int arg2, int arg3, uint fashionId, uint arg5, uint weaponId, uint arg7, Action<GameObject> loadCallBack, int arg9, bool arg10, bool arg11)
        {
            throw new NotImplementedException();
        }

        public void Dispose()
        {
            throw new NotImplementedException();
        }
    }
}
