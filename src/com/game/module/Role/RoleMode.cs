/*
 * RoleMode sends revive requests. RoleDisplay builds a character model under GoBase by loading
 * three bundles one after another: the cloth, the weapon and the second weapon. Each load starts
 * from the previous load's callback, so each step waits for at least one more AssetManager.Update.
 * Dispose can run while loads are pending; later callbacks then see GoBase null and end the chain,
 * and loadCallBack is never called.
 */
using System;
using com.game.manager;
using com.game.module.test;
using com.game.net;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.Role
{
    public class RoleMode : BaseMode<RoleMode>
    {
        public readonly int UPDATE_ROLE_RELIFE = 1;

        public void ReLife(int type)
        {
            // The answer comes back as a PReLife push, which RoleControl turns into
            // UPDATE_ROLE_RELIFE.
            Singleton<GameClient>.Instance.Send(new PReLifeReq { type = type });
        }
    }

    public class RoleDisplay
    {
        public GameObject GoBase;
        public GameObject GoCloth;
        public GameObject GoWeapon;
        public GameObject GoWeapon02;

        // Builds, inactive, the job's clothes in the fashion, the weapon and, where the job has
        // one (its bundle exists), the second weapon; then calls back with GoBase.
        public void CreateRole(int job, int arg2, int arg3, uint fashionId, uint arg5, uint weaponId, uint arg7, Action<GameObject> loadCallBack, int arg9, bool arg10, bool arg11)
        {
            GoBase = new GameObject("Role");
            // Kept inactive, so the caller decides when the model appears.
            GoBase.SetActive(false);
            // For example, job 2, fashionId 10 and weaponId 5 load Model/Cloth/2_10, then
            // Model/Weapon/5, then Model/Weapon/5_2, each as an .assetbundle. The int, uint and
            // bool arguments other than these are not used.
            Load("Cloth/" + job + "_" + fashionId, go => GoCloth = go, () =>
                Load("Weapon/" + weaponId, go => GoWeapon = go, () =>
                    Load("Weapon/" + weaponId + "_2", go => GoWeapon02 = go, () => loadCallBack(GoBase))));
        }

        private void Load(string name, Action<GameObject> set, Action next)
        {
            AssetManager.Instance.LoadAsset<GameObject>("Model/" + name + ".assetbundle", prefab =>
            {
                // Disposed while loading
                if (GoBase == null)
                {
                    return;
                }
                if (prefab != null)
                {
                    GameObject go = GameObject.Instantiate(prefab);
                    // Parenting under GoBase lets Dispose remove all the pieces by destroying
                    // GoBase alone.
                    go.transform.parent = GoBase.transform;
                    set(go);
                }
                // Runs even when the bundle is missing, so an absent piece is skipped and the
                // chain still reaches loadCallBack.
                next();
            }, null, true, true, false, false, true);
        }

        public void Dispose()
        {
            GameObject.Destroy(GoBase);
            // Clearing GoBase is what makes pending load callbacks stop.
            GoBase = GoCloth = GoWeapon = GoWeapon02 = null;
        }
    }
}
