/*
 * Checks the first-pay view. Open starts a server whose role has the given job, opens the view and
 * waits five frames for the role model to be built under modelContainer. Tests then check the
 * model's placement, press go under a chosen region, or close and reopen the view to see a new
 * model built.
 */
using com.game.consts;
using com.game.module.Mall;
using Payment;
using UnityEngine;
using Xunit;

public class NewFirstPayViewTests
{
    private static NewFirstPayView Open(int job)
    {
        GameHarness.Start(server => server.Role.job = job);
        NewFirstPayView view = Singleton<NewFirstPayView>.Instance;
        view.OpenView();
        GameHarness.Frames(5);
        return view;
    }

    private static GameObject Model(NewFirstPayView view)
    {
        return view.FindChild("anchor/Panel/modelContainer/Role");
    }

    [Theory]
    [InlineData(1, -107f, 323.7f, 2)]
    [InlineData(2, -86.7f, 10f, 3)]
    public void OpenShowsTheJobsModelPlacedAndUnarmed(int job, float y, float angle, int parts)
    {
        Transform role = Model(Open(job)).transform;
        Assert.True(role.gameObject.activeSelf);
        Assert.Equal(new Vector3(1.1f, y, -90), role.localPosition);
        Assert.Equal(new Vector3(0, angle, 0), role.localEulerAngles);
        Assert.Equal(new Vector3(120, 120, 120), role.localScale);
        // The clothes, then the weapons (job 2 has two)
        Assert.Equal(parts, role.childCount);
        for (int i = 1; i < parts; i++)
        {
            // Every weapon part is inactive, so the model is shown unarmed.
            Assert.False(role.GetChild(i).gameObject.activeSelf);
        }
        Transform cloth = role.GetChild(0);
        Assert.False(cloth.GetComponent<BoxCollider>().enabled);
        // Under the clothes, only the child named Bip001 stays active, and the clothes' collider
        // is disabled.
        for (int i = 0; i < cloth.childCount; i++)
        {
            Assert.Equal(cloth.GetChild(i).name == "Bip001", cloth.GetChild(i).gameObject.activeSelf);
        }
    }

    private static NewFirstPayView Go(string region)
    {
        NewFirstPayView view = Open(1);
        // The region is set after opening and is read when go is tapped. Every Go call asserts
        // that the view closed.
        GameConst.Region = region;
        GameHarness.Tap(view.FindInChild<Button>("anchor/btn_go"));
        GameHarness.Frames(2);
        Assert.False(view.IsOpened);
        return view;
    }

    [Fact]
    public void GoOpensTheMallOnItsPayTabAndCloses()
    {
        Go("");
        Assert.True(Singleton<MallMainView>.Instance.IsOpened);
        Assert.Empty(PaymentPlatform.Orders);
    }

    [Fact]
    public void GoInXinMaPaysTheStagedProductAndCloses()
    {
        Go("XinMa_GB");
        Assert.False(Singleton<MallMainView>.Instance.IsOpened);
        // In XinMa_GB there is exactly one unpaid order. Its money, amount and productId all carry
        // 30, and the mall stays closed.
        PayOrder order = Assert.Single(PaymentPlatform.Orders);
        Assert.Equal(30, order.money);
        Assert.Equal(30, order.amount);
        Assert.Equal("30", order.productId);
        Assert.Equal("首充礼包", order.productName);
        Assert.False(order.paid);
    }

    [Fact]
    public void CloseClosesAndTheNextOpenBuildsANewModel()
    {
        NewFirstPayView view = Open(1);
        GameObject role = Model(view);
        GameHarness.Tap(view.FindInChild<Button>("anchor/btn_close"));
        Assert.False(view.IsOpened);
        // Closing destroys the view's object. Unity's overloaded == null then reports the kept
        // role reference as destroyed.
        Assert.Null(view.gameObject);
        Assert.True(role == null);
        view.OpenView();
        GameHarness.Frames(5);
        GameObject again = Model(view);
        Assert.True(again != null && again.activeSelf);
        // Reopening builds a fresh model rather than reusing the destroyed one.
        Assert.NotSame(role, again);
    }
}
