/*
 * Drives scene 0's main menu through the host's command lines and checks the results in four
 * places: the printed log, the active objects found by name, the saved PlayerPrefs and the active
 * scene index. Each test starts from the fresh game that GameTest's constructor builds, so the log
 * already holds whatever the menu printed when it opened.
 */
using UnityEngine;
using Xunit;

/// <summary>Scene 0, the main menu (UIControl).</summary>
public class MainMenuTests : GameTest
{
    [Fact]
    public void MenuOpensWithTheBannerAndTheStartInterstitial()
    {
        // The log is read before any command runs, so these lines come only from starting the game
        // and opening the menu.
        string log = output.ToString();
        Assert.Contains("ad: banner banner created at TOP_CENTER", log);
        Assert.Contains("ad: banner banner shown", log);
        Assert.Contains("ad: interstitial interstitial-start loaded", log);
        Assert.Contains("analytics: screen Main Menu", log);
    }

    [Fact]
    public void BackOpensTheExitPanelNoClosesItYesQuits()
    {
        Run("key Escape");
        Assert.True(Shown("exitPanel"));
        Assert.False(Shown("mainUi"));
        Assert.Contains("ad: interstitial interstitial-start shown", output.ToString());
        Run("click UIControl.No");
        Assert.False(Shown("exitPanel"));
        Assert.True(Shown("mainUi"));
        Run("click UIControl.Yes");
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void BackIsIgnoredWhileTheLoadingPanelIsUp()
    {
        // The loading panel is raised directly rather than through a click, to reach the state in
        // which Escape must leave the menu as it is.
        Live<UIControl>().loadingPanel.SetActive(true);
        Run("key Escape");
        Assert.False(Shown("exitPanel"));
        Assert.True(Shown("mainUi"));
    }

    [Fact]
    public void MoreAppsAndRateUsOpenTheirStorePages()
    {
        Run("click UIControl.MoreApps", "click UIControl.RateUs");
        Assert.Contains("open: https://play.google.com/store/apps/developer?id=Example+Studio", output.ToString());
        Assert.Contains("open: https://play.google.com/store/apps/details?id=com.example.lost.temple.running", output.ToString());
    }

    [Fact]
    public void PlayShowsTheLoadingPanelAndLoadsTheMissionScene()
    {
        Live<UIControl>().LoadMenu();
        Assert.True(Shown("loadingPanel"));
        Assert.False(Shown("mainUi"));
        Assert.Contains("audio: play click", output.ToString());
        // LoadMenu only requests scene 1, and the load takes effect at the start of the next
        // frame, so one frame must run before the scene index and missionCanvas can be checked.
        Run("frames 1");
        Assert.Equal(1, Scene);
        Assert.True(Shown("missionCanvas"));
    }

    [Fact]
    public void ChooseLevelStartsMissionOneInTheRunScene()
    {
        Run("click UIControl.ChooseLevel", "tap", "seconds 2");
        Assert.Equal(2, Scene);
        Assert.Equal(1, GameManager.missionSelect);
        Assert.True(GameManager.Instance.gameStatus);
        Assert.True(Live<PlayerControl>().transform.position.z > 9);
    }

    [Fact]
    public void ReplayLoadsTheActiveSceneAgain()
    {
        var menu = Live<UIControl>();
        Run("click UIControl.ReplayGame");
        // The UIControl from before the reload compares equal to null because the reload destroyed
        // it, not because the reference was cleared.
        Assert.True(menu == null);
        Assert.NotNull(Live<UIControl>());
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void CheatsAddFiveHundredSavedDiamondsAndCoins()
    {
        Run("click UIControl.CheatCoin", "click UIControl.CheatDiamond", "click UIControl.CheatCoin");
        // Each CheatCoin click adds 500, so two clicks give 1000, and the single CheatDiamond
        // click gives 500.
        Assert.Equal(1000, Pref(TAGS.coinHas));
        Assert.Equal(500, Pref(TAGS.diamonHas));
    }

    [Fact]
    public void TheHostSaysWhatItCannotDoAndGoesOn()
    {
        foreach (var line in new[] { "jump", "click Foo.Bar", "click UIControl.Nope", "key Z", "frames x", "# a note" })
            Assert.True(Commands.Execute(line));
        // Splitting on the final newline leaves an empty last element, so [^6..^3] takes three
        // lines that sit just ahead of the key Z and frames x messages, and [^3] is the key Z
        // message.
        Assert.Equal(new[] { "unknown command: jump", "no live Foo", "UIControl has no public method Nope()" },
            output.ToString().Split('\n')[^6..^3]);
        Assert.StartsWith("bad command: key Z", output.ToString().Split('\n')[^3]);
        // Every line above returned true, even unknown or malformed ones; quit is the line that
        // returns false.
        Assert.False(Commands.Execute("quit"));
    }
}
