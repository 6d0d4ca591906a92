/*
 * Awake builds a UIRoot with one child object per ViewLayer and registers each child with
 * ViewManager. It then connects the client to the server, registers every control's message
 * handlers, and only then sends the login request. OnLogin copies the role into MeVo and syncs the
 * server time. Update runs the client, the queued asset callbacks and the open views once each per
 * frame.
 */
using Assets.Scripts.com.game.module.DungeonEnter;
using com.game.manager;
using com.game.module.battle;
using com.game.module.Fortunecat;
using com.game.module.map;
using com.game.module.SystemData;
using com.game.module.Team;
using com.game.module.TeamDungeon;
using com.game.module.test;
using com.game.net;
using com.game.vo;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using PCustomDataType;
using Server;
using System;
using UnityEngine;

namespace com.game.start
{
    /// <summary>
    /// The class the host starts: builds the UI root, logs in, then runs the frame's work.
    /// </summary>
    public class GameStart : MonoBehaviour
    {
        private void Awake()
        {
            GameObject root = new GameObject("UIRoot");
            // Covers every enum value, NoneLayer included, so ViewManager.GetLayer finds a root
            // for any layer a view reports.
            foreach (ViewLayer layer in Enum.GetValues(typeof(ViewLayer)))
            {
                GameObject layerRoot = new GameObject(layer.ToString());
                layerRoot.transform.parent = root.transform;
                ViewManager.SetLayer(layer, layerRoot);
            }
            GameClient client = Singleton<GameClient>.Instance;
            client.Connect(Singleton<GameServer>.Instance);
            // All handlers are registered before the PLoginReq goes out at the end of Awake, so no
            // reply or push arrives without a listener.
            client.On<PLoginResult>(OnLogin);
            Singleton<MapControl>.Instance.Listen(client);
            Singleton<TeamControl>.Instance.Listen(client);
            Singleton<RoleControl>.Instance.Listen(client);
            Singleton<TeamDungeonHookControl>.Instance.Listen(client);
            Singleton<DailyDungeonControl>.Instance.Listen(client);
            Singleton<FortunecatControl>.Instance.Listen(client);
            Singleton<BattleView>.Instance.Listen();
            client.Send(new PLoginReq());
        }

        private void OnLogin(PLoginResult msg)
        {
            MeVo.instance.Id = msg.role.id;
            MeVo.instance.name = msg.role.name;
            MeVo.instance.Level = msg.role.level;
            MeVo.instance.job = msg.role.job;
            MeVo.instance.fashionId = msg.role.fashionId;
            MeVo.instance.NowAddition = msg.role.NowAddition;
            // Synced from the login reply's time field.
            ServerTime.Instance.Sync(msg.time);
        }

        private void Update()
        {
            Singleton<GameClient>.Instance.Update();
            // Placed after the client, so a load requested by code that runs in GameClient.Update
            // is delivered in the same frame.
            AssetManager.Instance.Update();
            ViewManager.Update();
        }
    }
}
