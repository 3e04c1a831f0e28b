using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DestoyBodyTests
{
    [Fact]
    public void KillRemovesTheObjectFourSecondsOfGameTimeLater()
    {
        Engine.Reset();
        GameObject body = new GameObject("body");
        DestoyBody script = body.AddComponent<DestoyBody>();
        Engine.Frame();

        script.Kill();
        Engine.Run(3.9f);
        Assert.Contains(body, Engine.Objects);
        Engine.Run(0.1f);
        Assert.DoesNotContain(body, Engine.Objects);
    }
}
