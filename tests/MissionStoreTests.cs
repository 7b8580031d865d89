/*
 * Plays scene 1, which the constructor loads, by clicking UIManager's public methods, and checks
 * shown objects, UI texts and saved PlayerPrefs. The tests cover mission locks and selection,
 * canvas switching, and the gear and outfit store. Store state is set up by writing prefs before a
 * click, and each purchase is verified both through the prefs and through the texts the store
 * shows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Scene 1, the missions and the store (UIManager).</summary>
public class MissionStoreTests : GameTest
{
    /// <summary>
    /// Read from UIManager.Instance on every use, so each assertion sees whatever instance is
    /// current at that moment.
    /// </summary>
    static UIManager Ui { get { return UIManager.Instance; } }

    public MissionStoreTests() { Run("load 1"); }

    [Fact]
    public void LocksHideOnceMissionsAreUnlocked()
    {
        // With no prefs saved, mission 1 shows no lock and mission 2 does.
        Assert.False(Shown("lockMission1"));
        Assert.True(Shown("lockMission2"));
        PlayerPrefs.SetInt("mission2", 1);
        // The lock only hides after a frame runs, so it is not tied directly to the pref write.
        Run("frames 1");
        Assert.False(Shown("lockMission2"));
        Assert.True(Shown("lockMission3"));
    }

    [Fact]
    public void SelectingAnUnlockedMissionLoadsTheRunWithItsGoal()
    {
        PlayerPrefs.SetInt("mission9", 1);
        // 75.4 seconds is expected to show as 1:15, that is 1 minute and the 15 whole seconds that
        // remain.
        PlayerPrefs.SetFloat(TAGS.bestTimeSurvive, 75.4f);
        Run("click UIManager._SelectMission 9");
        Assert.Equal(2, Scene);
        Assert.Equal(9, GameManager.missionSelect);
        Assert.Equal("m9", Ui.logoMission.GetComponent<Image>().sprite.name);
        Assert.EndsWith("mission 1 to 8: 1:15", Ui.textMission.text);
        Assert.Equal(Ui.textMission.text, Ui.missionObjectiveBeforePlay.text);
        Assert.True(Shown("gamePlayCanvas"));
        Assert.True(Shown("DialogLoading"));
        // After two seconds the loading dialog is gone and the loading scrollbar is almost full.
        Run("seconds 2");
        Assert.False(Shown("DialogLoading"));
        Assert.True(Ui.scrLoading.size > 0.9f);
    }

    [Fact]
    public void ALockedMissionLoadsNothing()
    {
        // Mission 4 has no unlock pref, so the click changes nothing, and one frame later scene 1
        // is still active.
        Run("click UIManager._SelectMission 4", "frames 1");
        Assert.Equal(1, Scene);
        Assert.True(Shown("missionCanvas"));
    }

    [Fact]
    public void CanvasesSwitchAndMissionsCloseTheResultDialogs()
    {
        Run("click UIManager._Canvas 2");
        Assert.True(Shown("storeCanvas"));
        Assert.False(Shown("missionCanvas"));
        Run("click UIManager._Canvas 3", "click UIManager._DialogButton 5");
        Assert.True(Shown("DialogFail"));
        Assert.False(Shown("storeCanvas"));
        // timeScale is set to 0 beforehand so that the check below can show _Canvas 1 putting it
        // back to 1.
        Time.timeScale = 0;
        Run("click UIManager._Canvas 1");
        Assert.True(Shown("missionCanvas"));
        Assert.False(Shown("gamePlayCanvas"));
        Assert.False(Ui.DialogFail.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("audio: play menu music", output.ToString());
    }

    [Fact]
    public void StoreShowsMoneyLevelsPricesAndOutfits()
    {
        PlayerPrefs.SetInt(TAGS.coinHas, 300);
        PlayerPrefs.SetInt(TAGS.diamonHas, 60);
        PlayerPrefs.SetInt(TAGS.playerBloodGear, 2);
        PlayerPrefs.SetInt(TAGS.playerSpeedGear, 5);
        PlayerPrefs.SetInt(TAGS.isOutfitOne, 1);
        Run("click UIManager._Canvas 2", "click UIManager._DialogButton 2");
        Assert.Equal(new[] { "300", "60" }, new[] { Ui.myCoins.text, Ui.myDiamond.text });
        // Gear prices follow the level: at LV0 the next level costs 125 and at LV2 it costs 175,
        // while at LV5 no price is shown, only MAX.
        Assert.Equal(new[] { "LV0", "125", "LV2", "175", "LV5", "MAX" },
            new[] { Ui.LevelDelay.text, Ui.textDelay.text, Ui.LevelBlood.text, Ui.textBlood.text, Ui.LevelSpeed.text, Ui.textSpeed.text });
        // isOutfitOne marks the second outfit as owned (OWNER); the first is in use with no outfit
        // pref set, and the last two show their diamond prices.
        Assert.Equal(new[] { "USED", "OWNER", "100", "125" }, new[] { Ui.textOutfit1.text, Ui.textOutfit2.text, Ui.textOutfit3.text, Ui.textOutfit4.text });
        Run("click UIManager._GearOutfit 2", "click UIManager.OpenStoreInfoOutfit");
        Assert.True(Shown("Outfit") && Shown("storeOutfitDialog"));
        Assert.False(Shown("Gear"));
        Run("click UIManager.CloseStoreInfoOutfit", "click UIManager._GearOutfit 1", "click UIManager.OpenStoreInfo");
        Assert.False(Shown("storeOutfitDialog") || Shown("Outfit"));
        Assert.True(Shown("Gear") && Shown("storeDialog"));
        Run("click UIManager.CloseStoreInfo");
        Assert.False(Shown("storeDialog"));
    }

    [Fact]
    public void EachGearButtonBuysItsGearWithCoins()
    {
        PlayerPrefs.SetInt(TAGS.coinHas, 1000);
        Run("click UIManager._BuyButton 1", "click UIManager._BuyButton 2", "click UIManager._BuyButton 3", "click UIManager._BuyButton 4");
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { Pref(TAGS.playerDelayAttackGear), Pref(TAGS.playerBloodGear), Pref(TAGS.playerMagnetGear), Pref(TAGS.playerSpeedGear) });
        // Four level-0 purchases at 125 each: 1000 - 4 × 125 = 500.
        Assert.Equal(500, Pref(TAGS.coinHas));
        Assert.Equal("500", Ui.myCoins.text);
    }

    [Fact]
    public void GearPricesRiseEachLevelUpToTheTopOfFive()
    {
        PlayerPrefs.SetInt(TAGS.coinHas, 900);
        var paid = new List<int>();
        for (int i = 0; i < 6; i++)
        {
            int before = Pref(TAGS.coinHas);
            Run("click UIManager._BuyButton 3");
            paid.Add(before - Pref(TAGS.coinHas));
        }
        // 125 + 150 + 175 + 200 + 250 = 900 spends every coin, so the sixth click, made at level
        // 5, costs nothing.
        Assert.Equal(new[] { 125, 150, 175, 200, 250, 0 }, paid);
        Assert.Equal(5, Pref(TAGS.playerMagnetGear));
        Assert.Equal(0, Pref(TAGS.coinHas));
        Assert.Equal("MAX", Ui.textMagnet.text);
    }

    [Fact]
    public void TooFewCoinsBuyNothing()
    {
        PlayerPrefs.SetInt(TAGS.coinHas, 124);
        Run("click UIManager._BuyButton 1");
        // 124 is one coin short of the 125 level-0 price, so neither the gear level nor the coins
        // change.
        Assert.Equal(0, Pref(TAGS.playerDelayAttackGear));
        Assert.Equal(124, Pref(TAGS.coinHas));
    }

    [Fact]
    public void OutfitsAreBoughtWithDiamondsEquippedAndReselected()
    {
        PlayerPrefs.SetInt(TAGS.diamonHas, 40);
        // Negative buttons are outfits; 40 diamonds is not enough for the second outfit, which
        // costs 50 (300 becomes 250 below).
        Run("click UIManager._BuyButton -2");
        Assert.True(Shown("UiPurchaseFail"));
        Assert.Equal("You don't have enough daimonds", Ui.UiPurchaseFail.text);
        Assert.Equal(0, Pref(TAGS.isOutfitOne));
        PlayerPrefs.SetInt(TAGS.diamonHas, 300);
        var left = new List<int>();
        foreach (var button in new[] { -2, -3, -4 })
        {
            Run("click UIManager._BuyButton " + button);
            // Buying an outfit equips it at once: button -2 sets currentOufit to 1, -3 to 2, and
            // -4 to 3.
            Assert.Equal(-button - 1, Pref(TAGS.currentOufit));
            left.Add(Pref(TAGS.diamonHas));
        }
        // 300 - 50 = 250, 250 - 100 = 150 and 150 - 125 = 25, so the outfits cost 50, 100 and 125
        // diamonds.
        Assert.Equal(new[] { 250, 150, 25 }, left);
        Assert.Equal(3, Pref(TAGS.isOutfitOne) + Pref(TAGS.isOutfitTwo) + Pref(TAGS.isOutfitThree));
        Run("click UIManager._BuyButton -1");
        // Choosing an outfit already owned, or the first one, only changes currentOufit, and the
        // diamonds stay at 25.
        Assert.Equal(0, Pref(TAGS.currentOufit));
        Run("click UIManager._BuyButton -3");
        Assert.Equal(2, Pref(TAGS.currentOufit));
        Assert.Equal(25, Pref(TAGS.diamonHas));
    }

    [Fact]
    public void EscapeOnTheMissionScreenShowsTheInterstitialAndQuits()
    {
        Run("key Escape");
        // On this screen Escape quits straight away, while in scene 0 it first opens the exit
        // panel.
        Assert.True(Engine.quitRequested);
        Assert.Contains("ad: interstitial interstitial-start shown", output.ToString());
    }
}
