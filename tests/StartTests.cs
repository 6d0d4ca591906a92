/*
 * Checks that starting the harness logs the player in with the server's role, copying its name,
 * level and job into MeVo.
 */
using com.game.vo;
using Xunit;

public class StartTests
{
    [Fact]
    public void GameStartLogsInWithTheServersRole()
    {
        GameHarness.Start(server =>
        {
            server.Role.name = "测试者";
            server.Role.level = 88;
            server.Role.job = 2;
        });
        Assert.Equal("测试者", MeVo.instance.name);
        Assert.Equal(88, MeVo.instance.Level);
        Assert.Equal(2, MeVo.instance.job);
    }
}
