using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
    [Fact]
    public void FirstLaunchGrantsOnceAndShowsCarZero()
    {
        Assert.Equal(32000, PlayerAssets.GetValue(PlayerAssets.Monday));
        Assert.Equal(10, PlayerAssets.GetValue(PlayerAssets.GEM));
        Assert.Equal(1, PlayerAssets.GetValue(PlayerAssets.KEY));
        Assert.True(Find("Car0").activeSelf);
        Assert.False(Find("Car1").activeSelf);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
        Run(1);
        Assert.Equal(32000, PlayerAssets.GetValue(PlayerAssets.Monday));
        NoErrors();
    }
}
