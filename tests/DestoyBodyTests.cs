/*
 * Checks that DestoyBody.Kill leaves its object alive at 3.9 seconds and removes it by 4.
 */
using Xunit;

public class DestoyBodyTests
{
    [Fact]
    public void KillRemovesTheObjectFourSecondsOfGameTimeLater()
    {
        Host host = Play.Level(0, "click DestoyBody.Kill", "wait 3.9");
        Assert.NotNull(Host.Find("DestoyBody"));

        host.Run("wait 0.1");
        Assert.Null(Host.Find("DestoyBody"));
    }
}
