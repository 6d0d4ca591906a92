/*
 * Checks the team-dungeon hook tips panel. EnterHookMap puts the player in map 4001, where the
 * panel opens; leaving for another map hides it. PushShows runs a server push, waits one frame for
 * the redraw and checks one line of the info text. The full text lists waves, team size,
 * experience, inspire, exp card and team bonuses in a fixed order.
 */
using System;
using System.Collections.Generic;
using com.game;
using Com.Game.Module.TeamCopy;
using Xunit;

public class TeamDungeonHookTipsViewTests
{
    private static TeamDungeonHookTipsView Panel
    {
        get { return Singleton<TeamDungeonHookTipsView>.Instance; }
    }

    private static void EnterHookMap()
    {
        GameHarness.Start();
        GameHarness.Server.EnterMap(4001, 600);
        GameHarness.Frames(3);
    }

    [Fact]
    public void OpensInTheTeamHookMapOnly()
    {
        EnterHookMap();
        Assert.True(Panel.gameObject.activeInHierarchy);
        GameHarness.Server.EnterMap(1001, 600);
        GameHarness.Frames(2);
        Assert.False(Panel.gameObject.activeInHierarchy);
    }

    private static void PushShows(Action push, string line)
    {
        push();
        GameHarness.Frames(1);
        Assert.Contains(line, Panel.labinfo.text);
    }

    // Each push redraws the info text.
    [Fact]
    public void InfoTextFollowsThePushes()
    {
        EnterHookMap();
        var server = GameHarness.Server;
        // Two waves give a wave count of 2. Their experience, 12000000 + 345678 = 12345678, shows
        // as 1234万.
        PushShows(() => { server.HookWave(12000000, 900); server.HookWave(345678, 1550); }, "怪物波数：[0ea4cf]2[-]");
        PushShows(() => server.SetHookTeam(false, 3, 15), "组队人数：[0ea4cf]3[-]");
        PushShows(() => server.Inspire(), "鼓舞伤害：[0ea4cf]10%[-]");
        PushShows(() => server.SetExpCard(50), "经验卡加成：[0ea4cf]50%[-]");
        Assert.Equal("怪物波数：[0ea4cf]2[-]\n组队人数：[0ea4cf]3[-]\n经验获得：[0ea4cf]1234万[-]\n鼓舞伤害：[0ea4cf]10%[-]\n"
            + "经验卡加成：[0ea4cf]50%[-]\n组队经验加成：[0ea4cf]15%[-]\n组队亲密度加成：[0ea4cf]15%[-]\n", Panel.labinfo.text);
    }

    // The info text's units.
    [Theory]
    [InlineData(12345678UL, false, 0, "经验获得：[0ea4cf]1234万[-]")]
    [InlineData(123456789012UL, false, 0, "经验获得：[0ea4cf]1234亿[-]")]
    [InlineData(9999999UL, false, 0, "经验获得：[0ea4cf]9999999[-]")]
    [InlineData(0UL, true, 0, "组队人数：[0ea4cf]4[-]")]
    [InlineData(0UL, false, 3, "鼓舞伤害：[0ea4cf]30%[-]")]
    public void InfoTextUnits(ulong exp, bool mirror, int inspires, string line)
    {
        // Experience below 10000000 prints whole (9999999), 12345678 truncates to 1234万 and
        // 123456789012 to 1234亿. A mirror team shows 4 members even though 2 are set, and each
        // inspire adds 10%.
        EnterHookMap();
        GameHarness.Server.SetHookTeam(mirror, 2, 0);
        for (int i = 0; i < inspires; i++)
        {
            GameHarness.Server.Inspire();
        }
        PushShows(() => GameHarness.Server.HookWave(exp, 0), line);
    }

    [Fact]
    public void DeathCountsDownRevivesOnceAndTurnsHalfAiOn()
    {
        // After death, the revive label counts down from 4 to 0 over 40 to 45 frames and then
        // hides. Half AI turns on only after the server records its single revive.
        EnterHookMap();
        GameHarness.Server.Die();
        var seen = new List<string>();
        int frames = 0;
        do
        {
            GameHarness.Frames(1);
            frames++;
            if (seen.Count == 0 || seen[seen.Count - 1] != Panel.labRevive.text)
            {
                seen.Add(Panel.labRevive.text);
            }
        }
        while (Panel.labRevive.gameObject.activeSelf && frames < 100);
        Assert.Equal(new[] { "4秒后自动复活...", "3秒后自动复活...", "2秒后自动复活...", "1秒后自动复活...", "0秒后自动复活..." }, seen);
        Assert.InRange(frames, 40, 45);
        Assert.False(AppMap.Instance.me.Controller.AiController.IsHalfAi);
        GameHarness.Seconds(2);
        Assert.Equal(new[] { 4 }, GameHarness.Server.ReLifes);
        Assert.True(AppMap.Instance.me.Controller.AiController.IsHalfAi);
    }
}
