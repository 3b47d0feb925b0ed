using System.Linq;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void J3_CoinsCountToThreeAndFinishSavesThreeStarsAndLoadsTheNextLevel()
    {
        var level = PlayLevel(1);
        var counter = Player.GetComponent<BallChar>().Coins_UI;
        Host.Trigger(level.Coins[0], Player);
        Host.Frame();
        Assert.Equal("1/3", counter.text);
        Assert.False(level.Coins[0]);
        Host.Trigger(level.Coins[1], Player);
        Host.Frame();
        Assert.Equal("2/3", counter.text);
        Host.Trigger(level.Coins[2], Player);
        Host.Frame();
        Assert.False(counter);

        Host.Trigger(Player, level.Finish);
        Assert.True(PlayerPrefsX.GetBool("isFinished1"));
        Assert.Equal(3, PlayerPrefs.GetInt("startsCount1"));
        Assert.True(BlackOut.GetBool("EndScene"));
        Host.Frame(14);
        Assert.Equal(1, SceneIndex);
        Host.Frame(2);
        Assert.Equal(2, SceneIndex);
    }

    [Theory]
    [InlineData(1, 1)]
    [InlineData(2, 2)]
    public void J3_FewerCoinsSaveFewerStars(int coins, int stars)
    {
        var level = PlayLevel(1);
        foreach (var coin in level.Coins.Take(coins))
            Host.Trigger(coin, Player);
        Host.Trigger(Player, level.Finish);
        Assert.Equal(stars, PlayerPrefs.GetInt("startsCount1"));
        Assert.Empty(Social.Reported);
    }
}
