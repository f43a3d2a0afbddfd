using UnityEngine;
using Xunit;

public class SandboxBattleTests : Game
{
    [Fact]
    public void MenuToVictoryAndBack()
    {
        OpenSandbox();
        Place(0, Red[0], Red[1]);
        Place(1, Blue[0]);
        Host.Click("StartButton");
        Assert.True(StartManager.Instance.Playing);

        Assert.True(Host.FramesUntil(() => Host.Find("Done") != null, 6000));
        string message = Host.Show("Message");
        Assert.Contains(message, new[] { "RED VICTORY", "BLUE VICTORY!" });

        Host.Click("Done");
        Assert.False(StartManager.Instance.Playing);
        Assert.NotNull(Host.Find("StartButton"));
        Assert.Equal(3, Object.FindObjectOfType<Builder>().CurrentUnitLayoutToPlay.Units.Count);
    }
}
