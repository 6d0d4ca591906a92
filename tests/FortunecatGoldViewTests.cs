/*
 * Drives the gold roulette view end to end against a harness server. Each test seeds the server's
 * roulette counters through Open, opens the view, then taps buttons, advances frames or seconds,
 * and reads labels, sprites and server state back. Open must run before Roulette or View is read,
 * because GameHarness.Start rebuilds the server that Roulette reads from. Draws are used in order:
 * free (freeTimes), then bound diamond (firstTimes), then diamond (times). ConfirmText returns
 * null while the dialog is closed, so a test can assert that no dialog appeared.
 */
using System;
using System.Linq;
using com.game.consts;
using com.game.module.Fortunecat;
using com.game.module.Mall;
using com.game.Public.Confirm;
using com.game.Public.Rules;
using Com.Game.Module.CommonNewItemsAlert;
using Payment;
using PCustomDataType;
using Server;
using UnityEngine;
using Xunit;

public class FortunecatGoldViewTests
{
    static FortunecatGoldView View
    {
        get { return Singleton<FortunecatGoldView>.Instance; }
    }

    static PGoldRoulette Roulette
    {
        get { return GameHarness.Server.Roulette; }
    }

    /// <summary>
    /// The counters are written before setUp runs, so setUp can override them or add logs and an
    /// end time. The two frames let the view draw after OpenView.
    /// </summary>
    static void Open(byte free, int first, byte times, Action<GameServer> setUp = null)
    {
        GameHarness.Start(s =>
        {
            // A fixed seed fixes the sequence of server draws, so results such as the hit slot are
            // the same on every run.
            s.RouletteRandom = new System.Random(3);
            s.Roulette.freeTimes = free;
            s.Roulette.firstTimes = first;
            s.Roulette.times = times;
            setUp?.Invoke(s);
        });
        View.OpenView();
        GameHarness.Frames(2);
    }

    static string Text(string path)
    {
        return View.FindInChild<UILabel>(path).text;
    }

    static void Tap(string path)
    {
        GameHarness.Tap(View.FindInChild<Button>(path));
        GameHarness.Frames(2);
    }

    static void ConfirmTap(string button)
    {
        GameHarness.Tap(Singleton<ConfirmView>.Instance.FindInChild<Button>(button));
        GameHarness.Frames(2);
    }

    static string ConfirmText
    {
        // This reads the dialog only while it is opened and returns null otherwise, so asserting
        // null works without a lookup throwing.
        get { return Singleton<ConfirmView>.Instance.IsOpened ? Singleton<ConfirmView>.Instance.FindInChild<UILabel>("lab_tip").text : null; }
    }

    [Fact]
    public void OpenShowsTheRouletteAndCountsThePoolUp()
    {
        // With no free draws, 3 bound plus 10 diamond draws give the 13 remaining shown on the
        // button. The log entry's multi of 15000 is shown as 1.5 times, since multi is divided by
        // 10000.
        Open(0, 3, 10, s => s.Roulette.logList.Add(new PGoldRouletteLog { roleName = "甲", goodsId = 1, multi = 15000, num = 1500 }));
        Assert.Equal("0.5倍", Text("choujiang/items/0/desc"));
        Assert.Equal("5倍", Text("choujiang/items/7/desc"));
        Assert.Equal("13/14", Text("choujiang/Times/Value"));
        Assert.Equal("剩余13次", Text("choujiang/btn_one/lab_txt"));
        Assert.Equal("20", Text("choujiang/btn_one/lab_desc"));
        Assert.Equal("bangzuan", View.FindInChild<UISprite>("choujiang/btn_one/lab_desc/sprite").spriteName);
        Assert.Contains("金大福", Text("bg/lab_txt"));
        Assert.Contains("恭喜[4958c5]甲[-]获得[f96900]1.5[-]倍赐福，总计[f96900]1500金币", Text("record/ScrollView/Table/0"));
        // The pool label counts up, so the first read lies strictly between 0 and 100000. After 30
        // frames it reaches the full value.
        Assert.InRange(uint.Parse(Text("bg/Label")), 1u, 99999u);
        GameHarness.Frames(30);
        Assert.Equal("100000", Text("bg/Label"));
    }

    [Fact]
    public void AFreeDrawIsSentAtOnceAPaidOneAfterOkRememberedWhenTicked()
    {
        Open(1, 2, 0);
        // A free draw is sent without a dialog and takes freeTimes from 1 to 0.
        Tap("choujiang/btn_one");
        Assert.Equal(0, Roulette.freeTimes);
        Assert.Null(ConfirmText);
        GameHarness.Seconds(5);
        Tap("choujiang/btn_one");
        Assert.Equal("亲，本次抽奖需要消耗20绑钻，是否抽奖？", ConfirmText);
        // While the dialog is open, nothing is sent and firstTimes stays at 2 until OK is tapped.
        Assert.Equal(2, Roulette.firstTimes);
        // Ticking ckb_notask before OK makes later bound draws skip the dialog, as the third tap
        // shows.
        GameHarness.Tap(Singleton<ConfirmView>.Instance.FindInChild<UIToggle>("ckb_notask"));
        ConfirmTap("btn_ok");
        Assert.Equal(1, Roulette.firstTimes);
        GameHarness.Seconds(5);
        Tap("choujiang/btn_one");
        Assert.Null(ConfirmText);
        Assert.Equal(0, Roulette.firstTimes);
    }

    [Theory]
    [InlineData("", false)]
    [InlineData("XinMa_GB", true)]
    public void WithNoneLeftTheTopUpConfirmOpensTheMallOrPays(string region, bool pays)
    {
        // With every pool empty, the tap opens a top-up confirm. An empty region opens the mall,
        // while XinMa_GB places one unpaid order for 30 instead. In both cases the roulette view
        // closes.
        Open(0, 0, 0);
        // The region is set after Open and still takes effect, so it is read when OK is tapped.
        GameConst.Region = region;
        Tap("choujiang/btn_one");
        Assert.StartsWith("你的金币招财的次数已经用完", ConfirmText);
        Assert.Equal("充值", Singleton<ConfirmView>.Instance.FindInChild<UILabel>("btn_ok/label").text);
        ConfirmTap("btn_ok");
        Assert.False(View.IsOpened);
        Assert.Equal(!pays, Singleton<MallMainView>.Instance.IsOpened);
        Assert.Equal(pays ? 1 : 0, PaymentPlatform.Orders.Count);
        // All over an empty list is true, so this check only constrains the XinMa_GB row.
        Assert.True(PaymentPlatform.Orders.All(o => o.money == 30 && o.productName == "首充礼包" && !o.paid));
    }

    [Theory]
    [InlineData(2, 3, 10, "免费招财2次，绑钻招财3次，钻石招财5次[-]，总共需要消耗[2251FF]60绑钻，250钻石[-]", 0, 0, 5)]
    [InlineData(0, 0, 4, "亲，您当前[2251FF]钻石招财4次[-]，总共需要消耗[2251FF]200钻石[-]", 0, 0, 0)]
    [InlineData(12, 0, 0, null, 2, 0, 0)]
    public void TenDrawsSplitFreeBoundAndDiamond(byte free, int first, byte times, string confirm, int freeLeft, int firstLeft, int timesLeft)
    {
        // Ten draws use free first, then bound, then diamond. Example row 1: 2 free and 3 bound
        // leave 5 from the 10 diamond, costing 3×20=60 bound diamond and 5×50=250 diamond. In row
        // 3, 12 free draws cover all ten and leave 2, with no confirm because nothing is paid.
        Open(free, first, times);
        Tap("choujiang/btn_ten");
        if (confirm != null)
        {
            Assert.Contains(confirm, ConfirmText);
            // The counters are unchanged while the dialog is open. The draws are sent only on OK.
            Assert.Equal(free, Roulette.freeTimes);
            ConfirmTap("btn_ok");
        }
        Assert.Null(ConfirmText);
        Assert.Equal(new[] { freeLeft, firstLeft, timesLeft }, new[] { Roulette.freeTimes, Roulette.firstTimes, Roulette.times });
    }

    [Fact]
    public void OneRewardSpinsToTheHitSlotThenLogsAndAlerts()
    {
        Open(1, 1, 0);
        Tap("choujiang/btn_one");
        PGoldRouletteResult res = Singleton<FortunecatMode>.Instance.m_LuckyGoldRoulette;
        // The hit slot is the index of the drawn multiplier in the server's reward list.
        int slot = Roulette.reward.FindIndex(r => r.val == res.multi);
        // The log line stays empty during the spin and is filled only once the arrow stops.
        Assert.Equal("", Text("record/ScrollView/Table/0"));
        GameHarness.Seconds(5.5f);
        // The arrow stops at -(3240 + 45·slot) - 2.5 degrees. 3240 is nine full turns and each of
        // the eight slots spans 45 degrees; slot 2, for example, gives -3332.5.
        Assert.Equal(-(3240 + 45 * slot) - 2.5f, View.FindInChild<UISprite>("choujiang/bg/bgTexture/arrow").transform.localEulerAngles.z);
        Assert.Contains("[f96900]" + res.multi / 10000f + "[-]倍", Text("record/ScrollView/Table/0"));
        Assert.Equal("Effect/UI/30086.assetbundle", View.FindChild("bg/effect").transform.GetChild(0).name);
        Assert.Equal("金币×" + res.reward[0].count, Singleton<CommonNewItemsAlertView>.Instance.FindInChild<UILabel>("lab_items").text);
        // With the one free and one bound draw used up, the next tap brings up a dialog.
        Tap("choujiang/btn_one");
        Assert.NotNull(ConfirmText);
    }

    [Fact]
    public void SeveralRewardsCelebrateThenOpenTheRewardWindow()
    {
        // Ten free draws give several rewards. bgpanel shows during the celebration and hides
        // before the reward window lists one line per reward.
        Open(10, 0, 0);
        Tap("choujiang/btn_ten");
        Assert.True(View.FindChild("bgpanel").activeSelf);
        GameHarness.Seconds(3.5f);
        Assert.False(View.FindChild("bgpanel").activeSelf);
        string[] lines = Singleton<FortunecatRewardView>.Instance.FindInChild<UILabel>("lab_items").text.Split('\n');
        Assert.Equal(10, lines.Length);
        Assert.All(lines, l => Assert.StartsWith("金币×", l));
    }

    [Fact]
    public void TheRulesButtonShowsPanel327()
    {
        Open(1, 0, 0);
        Tap("showDescViewBtn");
        Assert.Contains("一键招财每次最多招财10次", RulesView.instance.FindInChild<UILabel>("lab_desc").text);
    }

    [Theory]
    [InlineData(90061, "25时01分01秒")]
    [InlineData(3599, "00时59分59秒")]
    [InlineData(0, "活动已结束")]
    public void CountdownIsPaddedAndCountsDays(int seconds, string text)
    {
        // The end time is the server's current time plus the offset, so the countdown equals the
        // seconds given. 90061 shows as 25 hours, 1 minute, 1 second: hours are not folded into
        // days. Zero shows the ended text.
        Open(1, 0, 0, s => s.RouletteEnd = (uint)(s.Now + seconds));
        Assert.Equal(text, View.GetDownCountStr());
    }

    [Fact]
    public void ClosingStopsThePoolCounterAndRemovesTheEffect()
    {
        Open(1, 0, 0);
        Tap("choujiang/btn_one");
        GameHarness.Seconds(5.5f);
        // After the single draw's spin, the effect holder has the one effect child.
        Transform effect = View.FindChild("bg/effect").transform;
        Assert.Equal(1, effect.childCount);
        View.CloseView();
        // Once the view is closed, the pool label stays frozen: forty more frames leave it
        // unchanged and short of the server pool, and the effect child is removed.
        string pool = Text("bg/Label");
        GameHarness.Frames(40);
        Assert.Equal(0, effect.childCount);
        Assert.Equal(pool, Text("bg/Label"));
        Assert.NotEqual(Roulette.pool.ToString(), pool);
    }
}
