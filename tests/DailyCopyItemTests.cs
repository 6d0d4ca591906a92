/*
 * Checks the daily dungeon entry DailyCopyItem: its name text, star sprites, lock mask, the
 * message shown on tapping a locked entry, and the events and team map changes raised on selecting
 * it. Selection tests subscribe to DailyDungeonMode and TeamMode events and then check CopyMode
 * and the harness server's team.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.com.game.module.DungeonEnter;
using com.game.data;
using com.game.manager;
using com.game.module.Team;
using com.game.module.test;
using Com.Game.Module.Copy;
using Com.Game.Module.Manager;
using PCustomDataType;
using UnityEngine;
using Xunit;

public class DailyCopyItemTests
{
    // The list's part: the item's layout instantiated, Init, SetInfo.
    static DailyCopyItem Item(int index, bool isPassLast, PDungeonDailyInfo info = null)
    {
        GameObject prefab = null;
        AssetManager.Instance.LoadAsset<GameObject>("UI/DungeonEnter/DailyCopyItem.assetbundle", go => prefab = go, null, true, true, false, false, true);
        // prefab is assigned only inside the load callback, so a harness frame runs before
        // Instantiate uses it.
        GameHarness.Frames(1);
        DailyCopyItem item = GameObject.Instantiate(prefab).GetComponent<DailyCopyItem>();
        item.Init();
        item.SetInfo(index, BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>(137), isPassLast, info);
        return item;
    }

    static string Text(DailyCopyItem item) => item.gameObject.FindInChild<UILabel>("lab_name").text;

    /// <summary>
    /// Joins the sprite names of starList/0 to starList/2; grade 2 is expected to give
    /// star02,star02,star01, so star02 marks an earned star.
    /// </summary>
    static string Stars(DailyCopyItem item) => string.Join(",", Enumerable.Range(0, 3).Select(i => item.gameObject.FindInChild<UISprite>("starList/" + i).spriteName));

    static void AssertMask(DailyCopyItem item, bool locked)
    {
        GameObject mask = item.gameObject.FindChild("Mask");
        Assert.Equal(locked, mask.activeSelf);
        Assert.Equal(locked, mask.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void ShowsOpenOrLockedEntries()
    {
        GameHarness.Start();
        DailyCopyItem open = Item(1, true, new PDungeonDailyInfo { grade = 2 });
        DailyCopyItem other = Item(1, true, new PDungeonDailyInfo { grade = 3 });
        Assert.Equal("[5e4641]已开启[-]", Text(open));
        Assert.Equal("star02,star02,star01", Stars(open));
        Assert.Equal("star02,star02,star02", Stars(other));
        AssertMask(open, false);
        // Without server info and with the previous entry not passed, index 1 is locked and shows
        // the pass-the-previous-mode text with no stars; index 2 below is locked by level instead.
        DailyCopyItem byLast = Item(1, false);
        Assert.Equal("[5e4641]通关[-][ee0001]简单[-][5e4641]模式开启[-]", Text(byLast));
        Assert.Equal("star01,star01,star01", Stars(byLast));
        AssertMask(byLast, true);
        DailyCopyItem byLevel = Item(2, true);
        Assert.Equal("[ee0001]3转5级[-][5e4641]开启[-]", Text(byLevel));
        AssertMask(byLevel, true);
    }

    [Fact]
    public void TapOnALockedEntryShowsTheMessage()
    {
        GameHarness.Start();
        DailyCopyItem item = Item(2, true);
        GameHarness.Tap(item.gameObject.FindInChild<UIWidgetContainer>("Mask"));
        // Single fails the test unless the top layer holds exactly one label; four seconds later
        // that toast is hidden.
        UILabel toast = ViewManager.GetLayer(ViewLayer.TopLayer).GetComponentsInChildren<UILabel>().Single();
        Assert.Equal("该关卡尚未开启", toast.text);
        GameHarness.Seconds(4);
        Assert.False(toast.gameObject.activeSelf);
    }

    [Fact]
    public void SelectingRaisesMapNameAndGrade()
    {
        GameHarness.Start();
        List<string> got = new List<string>();
        Singleton<DailyDungeonMode>.Instance.dataUpdatedWithParam += (s, code, p) => got.Add(code + ":" + p);
        GameHarness.Tap(Item(1, true, new PDungeonDailyInfo { grade = 3 }).GetComponent<UIToggle>());
        // One selection raises code 101 with the map name, then 102 with the grade, and sets
        // CopyMode's team map to 2002.
        Assert.Equal(new[] { "101:幽冥洞·普通", "102:3" }, got);
        Assert.Equal(2002u, Singleton<CopyMode>.Instance.NowTeamToMap);
    }

    [Fact]
    public void LeaderChangesTheTeamsMapOnTheSecondSelection()
    {
        GameHarness.Start(server => server.FormTeam(2003, 1, 400));
        TeamMode team = Singleton<TeamMode>.Instance;
        List<int> codes = new List<int>();
        team.dataUpdated += (s, code) => codes.Add(code);
        List<string> got = new List<string>();
        Singleton<DailyDungeonMode>.Instance.dataUpdatedWithParam += (s, code, p) => got.Add(code + ":" + p);
        // The team is formed on map 2003; selecting index 0 keeps the server team there and sets
        // isChangeMap, and selecting index 1 afterwards moves it to 2002.
        GameHarness.Tap(Item(0, true, new PDungeonDailyInfo { grade = 2 }).GetComponent<UIToggle>());
        Assert.True(Singleton<CopyMode>.Instance.isChangeMap);
        Assert.Equal(2003u, GameHarness.Server.Team.mapId);
        Assert.Equal("102:2", got.Last());
        GameHarness.Tap(Item(1, true).GetComponent<UIToggle>());
        Assert.Equal(2002u, GameHarness.Server.Team.mapId);
        // TeamMode's update with code 4, the new map and the minimum level of 60 is only seen
        // after a frame.
        GameHarness.Frames(1);
        Assert.Equal(new[] { 4 }, codes);
        Assert.Equal(2002u, team.MyTeamInfo.mapId);
        Assert.Equal(60, team.MyTeamInfo.minLvl);
    }

    [Theory]
    [InlineData(0, "")]
    [InlineData(100, "100级")]
    [InlineData(101, "1转1级")]
    [InlineData(300, "2转100级")]
    [InlineData(305, "3转5级")]
    public void Changelvl_ShowsRebirthsAndLevels(int lvl, string text)
    {
        // Works on a bare component without Init or SetInfo; the cases split a level into rebirths
        // of 100, keeping an exact multiple in the lower rebirth, so 300 gives 2转100级 and 305
        // gives 3转5级.
        Assert.Equal(text, new GameObject().AddComponent<DailyCopyItem>().Changelvl(lvl));
    }
}
