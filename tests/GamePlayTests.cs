using UnityEngine;
using Xunit;

public class GamePlayTests
{
    [Fact]
    public void Level1IsPlayedFromTheStartButtonToItsWin()
    {
        Play.Start("GamePlay");
        Assert.True(Host.Tap("TapToStart"));
        Assert.True(Play.Until(() => Play.Lines.Contains("UIWin shown"), 60));
        Assert.Contains("game state: Win", Play.Lines);
        Assert.Equal(5, GameController.Instance.mapController.GetWaveCurrent());
        Assert.Empty(Engine.Exceptions);
    }
}
