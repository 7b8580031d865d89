using Xunit;

public class MainMenuTests : GameTest
{
    [Fact]
    public void CheatsAddFiveHundredSavedDiamondsAndCoins()
    {
        Run("click UIControl.CheatCoin", "click UIControl.CheatDiamond", "click UIControl.CheatCoin");
        Assert.Equal(1000, Pref(TAGS.coinHas));
        Assert.Equal(500, Pref(TAGS.diamonHas));
    }
}
