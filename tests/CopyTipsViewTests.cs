/*
 * Checks the copy banner's tiered texts and countdowns by entering a map with a run length in
 * seconds and then stepping game time with GameHarness.Seconds. The banner is read through the
 * anchN/N paths, where N is the tier from 1 to 3. Map 3001 moves between tiers by time, 3005 is a
 * team run, 3003 moves by the number of escaped monsters, and 3002 changes its text after ten
 * seconds.
 */
using Com.Game.Module.Copy;
using UnityEngine;
using Xunit;

public class CopyTipsViewTests
{
    // Enters the map on the server and waits until the banner is open.
    private static GameObject Enter(uint mapId, int seconds = 300)
    {
        GameHarness.Start();
        GameHarness.Server.EnterMap(mapId, seconds);
        GameHarness.Frames(2);
        return Singleton<CopyTipsView>.Instance.gameObject;
    }

    private static string Text(GameObject banner, int tier)
    {
        return banner.FindInChild<UILabel>("anch" + tier + "/" + tier + "/Label").text;
    }

    /// <summary>
    /// child is appended to the tier path, so "/30059" checks a node under the tier node, while the
    /// default empty suffix checks the tier node itself.
    /// </summary>
    private static bool Shown(GameObject banner, int tier, string child = "")
    {
        return banner.FindChild("anch" + tier + "/" + tier + child).activeSelf;
    }

    [Fact]
    public void NormalRunCountsDownThroughTheTiersAndCloses()
    {
        GameObject banner = Enter(3001, 200);
        Assert.Equal("[FAD22F]1.5倍超高暴率[-]", Text(banner, 1));
        Assert.False(Shown(banner, 1, "/30059"));
        GameHarness.Seconds(6);
        Assert.True(Shown(banner, 1, "/30059"));
        Assert.Equal("[FAD22F]1.5倍超高暴率\n[1ABA00]00:55[-]后降为2星评价[-]", Text(banner, 1));
        // At 6 + 56 = 62 seconds into the 200-second run the banner is on tier 2 with tier 1
        // hidden, at 182 seconds it is on tier 3, and at 202 seconds it has closed.
        GameHarness.Seconds(56);
        Assert.True(Shown(banner, 2));
        Assert.False(Shown(banner, 1));
        Assert.Equal("[FAD22F]正常暴率[-]", Text(banner, 2));
        GameHarness.Seconds(120);
        Assert.True(Shown(banner, 3));
        Assert.Equal("[FAD22F]0.7倍暴率[-]", Text(banner, 3));
        GameHarness.Seconds(20);
        Assert.Null(Singleton<CopyTipsView>.Instance.gameObject);
    }

    [Theory]
    [InlineData(50, 1, "后降为2星评价")]
    [InlineData(120, 2, "后降为1星评价")]
    [InlineData(200, 3, "后副本结束")]
    public void TierFollowsElapsedTimeAgainstTheThresholds(int seconds, int tier, string next)
    {
        GameObject banner = Enter(3001);
        GameHarness.Seconds(seconds);
        Assert.True(Shown(banner, tier));
        // tier % 3 + 1 names the following tier and wraps round: 1 gives 2, 2 gives 3, 3 gives 1.
        Assert.False(Shown(banner, tier % 3 + 1));
        Assert.Contains(next, Text(banner, tier));
    }

    [Fact]
    public void TeamRunShowsTheCountdownRightAfterATierChange()
    {
        GameObject banner = Enter(3005);
        Assert.Equal("[FAD22F]3次翻牌奖励，超高奖励！[-]", Text(banner, 1));
        GameHarness.Seconds(62);
        Assert.True(Shown(banner, 2));
        // Just after the change to tier 2 the countdown is already in the text while the 30059
        // node stays hidden, unlike tier 1 at 6 seconds in the normal run.
        Assert.False(Shown(banner, 2, "/30059"));
        Assert.StartsWith("[FAD22F]2次翻牌奖励\n[1ABA00]01:5", Text(banner, 2));
    }

    [Fact]
    public void GoldRunTierFollowsTheEscapedCount()
    {
        GameObject banner = Enter(3003);
        GameHarness.Server.EscapeMonsters(0);
        GameHarness.Seconds(6);
        Assert.Equal("[FAD22F]1.5倍超高暴率\n逃跑1个降为2星[-]", Text(banner, 1));
        GameHarness.Server.EscapeMonsters(5);
        GameHarness.Seconds(2);
        Assert.True(Shown(banner, 2));
        Assert.Equal("[FAD22F]正常暴率，赶快[-]", Text(banner, 2));
        GameHarness.Server.EscapeMonsters(11);
        GameHarness.Seconds(2);
        Assert.True(Shown(banner, 3));
        Assert.Equal("[FAD22F]0.7倍暴率，赶快[-]", Text(banner, 3));
    }

    [Fact]
    public void ExpRunChangesItsTextAfterTenSeconds()
    {
        GameObject banner = Enter(3002);
        GameHarness.Seconds(9);
        Assert.Equal("[FAD22F]3星可获得全部奖励奖励，超高奖励[-]", Text(banner, 1));
        GameHarness.Seconds(2);
        Assert.Equal("[FAD22F]完成所有波数为3星评价[-]", Text(banner, 1));
    }

    [Fact]
    public void NewEndTimeRestartsTheCountdownAndShowsTheBanner()
    {
        // With -10 seconds the banner starts hidden; an end time 100 seconds ahead shows it again,
        // with 00:55 left in the text 6 seconds later.
        GameObject banner = Enter(3001, -10);
        Assert.False(banner.activeSelf);
        GameHarness.Server.SetEndTime(100);
        GameHarness.Seconds(6);
        Assert.True(banner.activeSelf);
        Assert.Contains("00:55", Text(banner, 1));
    }
}
