/*
 * Shows a status panel for team hook dungeons: it is opened only when the current map is a team
 * hook copy, and it holds a revive countdown label and a statistics label. Update runs a
 * one-second tick that counts down the revive timer after Revive is called, and it asks RoleMode
 * to revive the player when the timer reaches zero. Data events from the role, team dungeon, team,
 * daily dungeon and buff singletons are filtered by code and call UpdateInfo, which rebuilds the
 * statistics text from the current model state. RegisterUpdateHandler and CancelUpdateHandler must
 * attach and detach the same handlers, so that no subscription outlives the view.
 */
using com.game;
using Com.Game.Module.Role;
using com.game.module.test;
using Assets.Scripts.com.game.module.DungeonEnter;
using com.game.module.Team;
using com.game.module.Copy;
using com.game.module.TeamDungeon;
using Com.Game.Module.Utils;
using com.game.Public.Message;
using com.game.sound;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Buff;
using QAssetBundle;
using Com.Game.Utils;
using UnityEngine;

namespace Com.Game.Module.TeamCopy
{
    public class TeamDungeonHookTipsView : BaseView<TeamDungeonHookTipsView>, BattleViewNode
    {
        public bool isAutoRoad = false;
        /// <summary>
        /// 复活时间
        /// </summary>
        public GameObject m_revive;
        public GameObject m_info;
        public UILabel labRevive;
        public UILabel labinfo;
        public enum CDType
        {
            Normal = 0,
            DIE = 1,
            QUIT = 2,
            ActOver = 3,
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }
        public void Hide()
        {

        }
        /// <summary>
        /// Opens the view on team hook copy maps and closes it on every other map; the return value
        /// tells the battle view whether this node is shown.
        /// </summary>
        public bool TryOpen(com.game.module.battle.BattleView battle)
        {
            if (MapParser.Instance.IsTeamHookCopy)
            {
                OpenView();
                return true;
            }
            else
            {
                CloseView();
                return false;
            }
        }
        public void Show()
        {

        }

        /// <summary>
        /// The revive label starts hidden and the info panel starts visible; the child paths must
        /// match the prefab, or FindChild returns nothing and the SetActive calls fail.
        /// </summary>
        protected override void Init()
        {
            m_revive = FindChild("revive");
            m_revive.SetActive(false);
            labRevive = FindInChild<UILabel>("revive");

            m_info = FindChild("info");
            m_info.SetActive(true);
            labinfo = FindInChild<UILabel>("info/dungeonInfo");
        }
        private float reviveTime = 0.0f;
        private bool needRevive = false;
        private CDType cdType;
        /// <summary>
        /// Setting UpdateTime to 0 makes the next Update tick at once. The countdown comes from the
        /// map's revive value, or 10 when that value is 0. cdType only moves from Normal to DIE, so
        /// any other state stays as it is.
        /// </summary>
        public void Revive()
        {
            UpdateTime = 0;
            reviveTime = (int)(MapParser.Instance.MapVo.revive != 0 ? MapParser.Instance.MapVo.revive : 10);
            needRevive = true;
            if (cdType == CDType.Normal)
            {
                cdType = CDType.DIE;
            }
        }
        private float UpdateTime;
        int time;
        /// <summary>
        /// Time.time is compared with UpdateTime so that the countdown steps once per second,
        /// however often Update is called.
        /// </summary>
        public override void Update()
        {
            if (Time.time > UpdateTime)
            {
                UpdateTime = Time.time + 1.0f;
                if (reviveTime > 0 || time > 0)
                {
                    ShowReviveTime();
                }
            }
        }
        void ShowReviveTime()
        {
            // The counters drop before they are shown, so a countdown of 10 shows 9 on the first
            // tick and reaches 0 on the tenth tick. Once reviveTime is below zero, Update stops
            // calling this method unless time is still positive.
            time--;
            reviveTime--;
            NGUITools.SetActive(labRevive, true);
            if (cdType == CDType.DIE)
            {
                if (reviveTime >= 0)
                {
                    labRevive.text = reviveTime + "秒后自动复活...";
                    // reviveTime starts as a whole number and falls by exactly 1 on each tick, so
                    // it reaches 0 exactly; at that point the label is hidden and revive type 4 is
                    // requested.
                    if (reviveTime == 0)
                    {
                        NGUITools.SetActive(labRevive, false);
                        needRevive = false;
                        //发送服务器组队副本复活

                        Singleton<RoleMode>.Instance.ReLife(4);

                    }
                }
            }
        }
        protected override void HandleAfterOpenView()
        {
        }
        public override void RegisterUpdateHandler()
        {

            Singleton<RoleMode>.Instance.dataUpdated += TaskDataUpdate;
            Singleton<TeamDungeonModel>.Instance.dataUpdated += updateTeamHook;
            Singleton<TeamMode>.Instance.dataUpdated += updateTeamHook;
            Singleton<DailyDungeonMode>.Instance.dataUpdated += updateTeamHook;
            Singleton<BuffMode>.Instance.dataUpdated += updateTeamHook;

        }
        /// <summary>
        /// 取消注册回调
        /// </summary>
        public override void CancelUpdateHandler()
        {

            Singleton<RoleMode>.Instance.dataUpdated -= TaskDataUpdate;
            Singleton<TeamDungeonModel>.Instance.dataUpdated -= updateTeamHook;
            Singleton<TeamMode>.Instance.dataUpdated -= updateTeamHook;
            Singleton<DailyDungeonMode>.Instance.dataUpdated -= updateTeamHook;
            Singleton<BuffMode>.Instance.dataUpdated -= updateTeamHook;

        }
        /// <summary>
        /// After RoleMode reports a relife, half AI is turned on for the local player's controller.
        /// </summary>
        private void TaskDataUpdate(object sender, int code)
        {
            if (sender == Singleton<RoleMode>.Instance && code == Singleton<RoleMode>.Instance.UPDATE_ROLE_RELIFE)
            {
                AppMap.Instance.me.Controller.AiController.SetHalfAi(true);
            }
        }

        /// <summary>
        /// Each model's events are compared against fixed codes, and only matching codes rebuild
        /// the panel.
        /// </summary>
        private void updateTeamHook(object sender, int code)
        {
            if (Singleton<TeamDungeonModel>.Instance == sender)
            {
                if (code == 32)
                    UpdateInfo();
            }
            else if (Singleton<TeamMode>.Instance == sender)
            {
                if (code == 4)
                {
                    UpdateInfo();
                }
            }
            else if (Singleton<DailyDungeonMode>.Instance == sender)
            {
                if (code == 5 || code == 1)
                    UpdateInfo();
            }
            else if (Singleton<BuffMode>.Instance == sender)
            {
                if (code == Singleton<BuffMode>.Instance.UPDATE_ME_BUFF)
                {
                    UpdateInfo();
                }
            }
        }

        /// <summary>
        /// Every line is wrapped in the NGUI colour tag [0ea4cf] … [-]. When m_HookPanelInfo is
        /// null, the label is cleared.
        /// </summary>
        public void UpdateInfo()
        {
            string _str = string.Empty;
            if (Singleton<TeamDungeonModel>.Instance.m_HookPanelInfo != null)
            {
                _str += string.Format("怪物波数：{1}{0}[-]\n", Singleton<TeamDungeonModel>.Instance.m_HookPanelInfo.wave, "[0ea4cf]");
                //创建队伍的人数
                if (Singleton<TeamMode>.Instance.MyTeamInfo != null)
                {
                    // A mirror team always shows 4 members, and having no team shows 1.
                    if (Singleton<TeamMode>.Instance.MyTeamInfo.isMirror)
                        _str += string.Format("组队人数：{0}4[-]\n", "[0ea4cf]");
                    else
                        _str += string.Format("组队人数：{1}{0}[-]\n", Singleton<TeamMode>.Instance.MyTeamInfo.list.Count, "[0ea4cf]");
                }
                else
                    _str += string.Format("组队人数：{0}1[-]\n", "[0ea4cf]");
                bool havereward = false;
                // Only reward entries with key 900000 count as experience. If there are none, a
                // line showing 0 is added; if several entries match, each one adds its own line.
                foreach (var item in Singleton<TeamDungeonModel>.Instance.m_HookPanelInfo.reward)
                {
                    if (item.key == 900000)
                    {
                        havereward = true;
                        // Large values are scaled: 300,000,000,000 shows as 3000亿, and 250,000,000
                        // shows as 25000万.
                        if (item.val >= 100000000000)
                            _str += string.Format("经验获得：{1}{0}亿[-]\n", item.val / 100000000, "[0ea4cf]");
                        else if (item.val >= 10000000)
                            _str += string.Format("经验获得：{1}{0}万[-]\n", item.val / 10000, "[0ea4cf]");
                        else
                            _str += string.Format("经验获得：{1}{0}[-]\n", item.val, "[0ea4cf]");
                    }
                }
                if (!havereward)
                    _str += string.Format("经验获得：{0}0[-]\n", "[0ea4cf]");
                // Each inspire counts as 10%, so 3 inspires show 30%.
                _str += string.Format("鼓舞伤害：{1}{0}%[-]\n", Singleton<DailyDungeonMode>.Instance.AllAddTimes * 10, "[0ea4cf]");
                _str += string.Format("经验卡加成：{1}{0}%[-]\n", MeVo.instance.NowAddition, "[0ea4cf]");
                _str += string.Format("组队经验加成：{1}{0}%[-]\n", Singleton<TeamMode>.Instance.ExpAddRate, "[0ea4cf]");
                // intimateAdd is divided by 100 for display, so 1500 shows as 15%.
                _str += string.Format("组队亲密度加成：{1}{0}%[-]\n", Singleton<TeamDungeonModel>.Instance.m_HookPanelInfo.intimateAdd / 100, "[0ea4cf]");
            }
            labinfo.text = _str;
        }
    }
}
