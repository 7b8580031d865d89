/*
 * Plays scene 2 as a user would. Each test picks a mission from the scene 1 list and taps to
 * start, then drives swipes, taps, clicks and time steps through Run. It checks GameManager,
 * PlayerControl and UIManager fields, PlayerPrefs and the lines written to output. The static
 * properties look the player and managers up again on every read, so after a reload they return
 * the new scene's objects. Teleport and PutAhead reach far places on the road without running
 * there, and Win wraps the one-short-then-met pattern shared by the mission goals.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Scene 2, the run (GameManager, PlayerControl and the rest), entered from the mission list.</summary>
public class RunTests : GameTest
{
    static PlayerControl Player { get { return Live<PlayerControl>(); } }
    static GameManager Manager { get { return GameManager.Instance; } }
    static UIManager Ui { get { return UIManager.Instance; } }
    static float Z { get { return Player.transform.position.z; } }

    static void StartRun(int mission)
    {
        // Sets that mission's flag to 1 before clicking it in scene 1's list. 1 is the value an
        // unlocked mission holds in the UnlockAll test.
        PlayerPrefs.SetInt("mission" + mission, 1);
        Run("load 1", "click UIManager._SelectMission " + mission, "frames 1");
    }

    static void Play(int mission = 1)
    {
        StartRun(mission);
        Run("tap");
    }

    /// <summary>Puts the player further down the road, in its lane.</summary>
    static void Teleport(float z)
    {
        // Keeps the current lane (x) and sets the height to the road's, so the player lands at z
        // on the ground rather than in the air.
        Player.transform.position = new Vector3(Player.transform.position.x, Scenes.Road, z);
    }

    /// <summary>Puts a shown pickup with that tag just ahead of the player.</summary>
    static GameObject PutAhead(string tag)
    {
        // FindGameObjectsWithTag returns only active objects, so a taken or hidden pickup is never
        // chosen. With none active, indexing [0] throws.
        var pickup = GameObject.FindGameObjectsWithTag(tag)[0];
        // Two units ahead along z, the way the player runs, and one unit up, so the runner meets
        // it shortly after.
        pickup.transform.position = Player.transform.position + new Vector3(0, 1, 2);
        return pickup;
    }

    [Fact]
    public void ATapStartsTheRun()
    {
        StartRun(1);
        Assert.True(Shown("BeforePlay"));
        Run("tap", "seconds 2.5");
        Assert.True(Manager.gameStatus);
        Assert.False(Shown("BeforePlay"));
        Assert.True(Shown("GamePlay") && Shown("buttonInfo") && Shown("buttonPause"));
        // After 2.5 seconds of play the clock shows 0:02, so it shows whole seconds with the
        // fraction dropped.
        Assert.Equal("0:02", Manager.showTime.text);
        Assert.Equal("0:02", Ui.textTime.text);
        Assert.Contains("audio: play gameplay music", output.ToString());
    }

    [Fact]
    public void ThePlayerRunsForwardOnTheRoadAndTheCameraFollows()
    {
        Play();
        Run("seconds 3");
        Vector3 p = Player.transform.position;
        Assert.InRange(p.z, 13.5f, 14.1f);
        Assert.Equal(Scenes.Road, p.y, 3);
        Assert.True(Player.GetComponent<CharacterController>().isGrounded);
        // The camera is expected at a fixed offset from the player in the same frame: 1.8 up and
        // 4.5 back.
        Assert.Equal(p + new Vector3(0, 1.8f, -4.5f), Camera.main.transform.position);
    }

    [Fact]
    public void SwipesChangeLaneJumpAndSlide()
    {
        Play();
        Run("swipe left", "seconds 3");
        // One left swipe from the middle lane settles at x -3 within three seconds.
        Assert.InRange(Player.transform.position.x, -3.01f, -2.9f);
        Run("swipe up", "frames 5");
        // Five frames after the up swipe, the jump is counted and the body is already more than
        // 0.3 above the road.
        Assert.Equal(1, Manager.jumpCounter);
        Assert.True(Player.transform.position.y > Scenes.Road + 0.3f);
        Assert.Contains("audio: one shot jumpSound", output.ToString());
        Run("swipe down");
        Assert.Equal(1, Manager.slideCounter);
    }

    [Fact]
    public void LanesStopAtTheEdgesAndChangeOnlyOnTheGround()
    {
        Play();
        Run("swipe right", "swipe right", "seconds 2");
        Assert.InRange(Player.transform.position.x, 2.9f, 3.01f);
        // The left swipe comes while the player is in the air from the jump, so it is dropped and
        // x stays at 3. Starting from 3, three left swipes stop at -3.
        Run("swipe up", "swipe left", "seconds 1.5");
        Assert.InRange(Player.transform.position.x, 2.9f, 3.01f);
        Run("swipe left", "swipe left", "swipe left", "seconds 3");
        Assert.InRange(Player.transform.position.x, -3.01f, -2.9f);
    }

    [Fact]
    public void ACoinTakenIsCountedSavedAndHidden()
    {
        Play();
        Run("seconds 5.5");
        // By 5.5 seconds the first coin on the lane has been taken, and both the saved coin count
        // and the mission count are 1.
        Assert.Equal(1, Pref(TAGS.coinHas));
        Assert.Equal(1, Manager.counterCoinMission);
        Assert.Contains("audio: one shot coinCollectSound", output.ToString());
        // Only active objects are found, so nine coins left under SegmentA means the taken coin is
        // no longer among them.
        Assert.Equal(9, GameObject.FindGameObjectsWithTag(TAGS.pickupCoin).Count(c => c.transform.parent.name == "SegmentA"));
    }

    [Fact]
    public void AMagnetPullsNearCoinsForItsTime()
    {
        Play();
        var magnet = PutAhead(TAGS.magnetProps);
        Run("seconds 1");
        Assert.True(Player.isMagnet);
        Assert.False(magnet.activeSelf);
        // The magnet pulls in a coin within the next 2.5 seconds, and that coin is counted apart
        // from ordinary coins. By 8.5 seconds after pickup the magnet has run out.
        Run("seconds 2.5");
        Assert.Equal(1, Manager.counterCoinMagnet);
        Run("seconds 5");
        Assert.False(Player.isMagnet);
    }

    [Fact]
    public void ASpeedUpDoublesTheSpeedForSevenSeconds()
    {
        Play();
        PutAhead(TAGS.pickupSpeedUp);
        Run("seconds 1");
        // The base speed of 3 doubles to 6. It still holds 7 seconds into the test and is back at
        // 3 by 8, with the pickup met within the first second.
        Assert.Equal(6f, Player.speedMove);
        Run("seconds 6");
        Assert.Equal(6f, Player.speedMove);
        Run("seconds 1");
        Assert.Equal(3f, Player.speedMove);
    }

    [Fact]
    public void TheShootZoneRaisesTheGunSlowsAndWakesTheMonsters()
    {
        Play();
        Teleport(57);
        Run("seconds 2");
        var golem = GameObject.FindWithTag(TAGS.enemy).GetComponent<EnemyControl>();
        // Teleporting to z 57 puts the player in the zone within two seconds. The gun shows, the
        // monster's go flag is set and speed drops from 3 to 2.
        Assert.True(Player.inShootZone && golem.go);
        Assert.True(Shown("Gun"));
        Assert.Equal(2f, Player.speedMove);
        // Twenty-one seconds later the player is past the zone. The gun is hidden, the monster is
        // deactivated and speed is 3 again.
        Run("seconds 21");
        Assert.False(Player.inShootZone || Shown("Gun") || golem.gameObject.activeSelf);
        Assert.Equal(3f, Player.speedMove);
    }

    [Fact]
    public void TapsInTheZoneShootAMonsterToDeathAfterTheCooldown()
    {
        Play();
        Teleport(59);
        Run("seconds 1");
        var golem = GameObject.FindWithTag(TAGS.enemy).GetComponent<EnemyControl>();
        Run("tap");
        // One hit takes 50 health and one round, so two hits kill a monster with 100 health.
        Assert.Equal(50f, golem.health);
        Assert.Equal(9, Player.currentAmmo);
        // A tap 1.1 seconds after the first shot is refused, since ammo stays 9. A tap 0.1 seconds
        // later kills, so the cooldown ends between 1.1 and 1.2 seconds.
        Run("seconds 1.1", "tap");
        Assert.Equal(9, Player.currentAmmo);
        Run("seconds 0.1", "tap");
        Assert.True(golem.isEnemyDead);
        // The kill is counted by the manager and rewards one saved diamond.
        Assert.Equal(1, Manager.counterKillMonster);
        Assert.Equal(1, Pref(TAGS.diamonHas));
        Assert.Contains("audio: one shot gunSound", output.ToString());
    }

    [Fact]
    public void AShotRockBreaks()
    {
        Play();
        Teleport(59);
        Run("seconds 1.5");
        var rock = GameObject.FindWithTag(TAGS.rockEnemy);
        Vector3 screen = Camera.main.WorldToScreenPoint(rock.transform.position);
        // Taps at the rock's screen point. The invariant culture writes the coordinates with a dot
        // as the decimal mark whatever the machine's locale.
        Run(string.Format(System.Globalization.CultureInfo.InvariantCulture, "tap {0} {1}", screen.x, screen.y));
        // Unity's overloaded == makes a destroyed object compare equal to null, and that is how
        // the break is seen.
        Assert.True(rock == null);
        Assert.True(Shown("RockDestroyFX"));
    }

    [Fact]
    public void AnEmptyMagazineReloadsForTheDelayAttackGearsTime()
    {
        // Delay-attack gear level 3 gives a 4-second reload, matching the gear table checked in
        // EachGearLevelHasItsValue.
        PlayerPrefs.SetInt(TAGS.playerDelayAttackGear, 3);
        Play();
        Teleport(59);
        Run("seconds 1");
        Player.currentAmmo = 0;
        Run("tap");
        Assert.True(Player.isReloading);
        // At 3.8 seconds into the reload a tap still finds no ammo. By 4.1 the reload is over and
        // the magazine holds 10, and the next tap spends one round.
        Run("seconds 3.8", "tap");
        Assert.Equal(0, Player.currentAmmo);
        Run("seconds 0.3");
        Assert.False(Player.isReloading);
        Assert.Equal(10, Player.currentAmmo);
        Run("tap");
        Assert.Equal(9, Player.currentAmmo);
    }

    [Fact]
    public void RocksTakeFiveHealthAndKillThePlayerInTheZone()
    {
        Play();
        Teleport(59);
        Run("seconds 4");
        float health = Player.heathPlayer;
        // Each rock hit takes 5, so after four seconds health is below 100 and a multiple of 5.
        // The bar shows health over 100, so 85 health gives 0.85.
        Assert.True(health < 100 && health % 5 == 0);
        Assert.Equal(health / 100f, Player.healthBar.value);
        // With health dropped to 5, the next rock hit ends the run. Health ends at 0 and the
        // animator's death-in-zone flag is set.
        Player.heathPlayer = 5;
        RunUntil(() => Manager.isPlayerDead, 5);
        Assert.Equal(0f, Player.heathPlayer);
        Assert.False(Manager.gameStatus);
        Assert.Equal(true, Player.GetComponent<Animator>().Parameter(TAGS.deathInShootZone));
    }

    [Fact]
    public void AnObstacleEndsTheRunAndSavesTheScore()
    {
        Play();
        Run("swipe left");
        RunUntil(() => Manager.isPlayerDead);
        // Swiping left runs into an obstacle between z 33 and 35.
        Assert.InRange(Z, 33, 35);
        Assert.False(Manager.gameStatus);
        Assert.Contains("audio: one shot hitWallSound", output.ToString());
        float best = PlayerPrefs.GetFloat(TAGS.bestTimeSurvive);
        Assert.InRange(best, 9, 11);
        // The score is four per whole second survived. A best time of 10.3 gives (int)10.3 * 4 =
        // 40, and that is also saved as the high score.
        Assert.Equal((int)best * 4, Manager.currentScore);
        Assert.Equal(Manager.currentScore, PlayerPrefs.GetFloat(TAGS.highScore));
    }

    [Fact]
    public void AHoleThenTheGroundEndsTheRun()
    {
        Play();
        Run("swipe right");
        // Off the road's edge the fall starts from rest, however long the player ran.
        RunUntil(() => Player.transform.position.y < Scenes.Road);
        Assert.True(Player.transform.position.y > Scenes.Road - 0.1f);
        RunUntil(() => Manager.isPlayerDead);
        // Death comes in the hole zone, more than 9 below the road, between z 30 and 40.
        Assert.True(Player.isOnHoleZone);
        Assert.InRange(Z, 30, 40);
        Assert.True(Player.transform.position.y < Scenes.Road - 9);
        Assert.Contains("audio: one shot fallSound", output.ToString());
    }

    [Fact]
    public void AfterDeathTheVideoOfferDrainsThenTheFailDialogComes()
    {
        Play();
        Run("swipe left");
        RunUntil(() => Manager.isPlayerDead);
        // There is no offer 3.9 seconds after death. By 5.1 the watch-video dialog is up, with its
        // fill already drained to between 0.7 and 0.95.
        Run("seconds 3.9");
        Assert.False(Shown("DialogWatchVideo"));
        Run("seconds 0.2", "seconds 1");
        Assert.True(Shown("DialogWatchVideo"));
        Assert.InRange(Ui.fillImage.fillAmount, 0.7f, 0.95f);
        Run("seconds 5");
        // Five seconds on, the fail dialog has replaced it. It shows zero coins and diamonds, and
        // the run's score as both score and high score.
        Assert.True(Shown("DialogFail"));
        Assert.Equal(new[] { "0", "0", Manager.currentScore.ToString(), Manager.currentScore.ToString() },
            new[] { Ui.textCoinsFail.text, Ui.textDiamondFail.text, Ui.textScoreFail.text, Ui.textHighScoreFail.text });
        Assert.Contains("audio: play fail music", output.ToString());
    }

    [Fact]
    public void AWatchedVideoRevivesThePlayerOnTheSegment()
    {
        Play();
        Teleport(59);
        Run("seconds 1");
        Player.heathPlayer = 5;
        RunUntil(() => Manager.isPlayerDead);
        // The player dies in the zone, then clicks watch video at 4.5 seconds. This puts the
        // player back at z 2 in the middle lane on the road, with full health and time stopped.
        Run("seconds 4.5", "click UIManager.PlayerPressWatchVideo");
        Assert.Contains("ad: reward video rewarded-revive played through", output.ToString());
        Assert.Equal(new Vector3(0, Scenes.Road, 2), Player.transform.position);
        Assert.Equal(100f, Player.heathPlayer);
        Assert.Equal(0f, Time.timeScale);
        // After 2.6 seconds the run has resumed at normal time scale. One more second moves the
        // player past z 4 and out of the zone, so the gun is gone.
        Run("seconds 2.6");
        Assert.True(Manager.gameStatus && !Manager.isPlayerDead);
        Assert.Equal(1f, Time.timeScale);
        Run("seconds 1");
        Assert.True(Z > 4);
        Assert.False(Player.inShootZone || Shown("Gun"));
    }

    /// <summary>
    /// Plays the mission and applies almost, which leaves one count short, then checks there is no
    /// win after two frames. It then applies meet and checks the win: the run stops, time runs at
    /// 0.2, and the next mission is unlocked unless this one is mission 10.
    /// </summary>
    static void Win(int mission, System.Action<GameManager> almost, System.Action<GameManager> meet)
    {
        Play(mission);
        almost(Manager);
        Run("frames 2");
        Assert.False(Manager.isPlayerWin);
        meet(Manager);
        Run("frames 2");
        Assert.True(Manager.isPlayerWin && !Manager.gameStatus);
        Assert.Equal(0.2f, Time.timeScale);
        if (mission < 10) Assert.Equal(1, Pref("mission" + (mission + 1)));
    }

    [Fact]
    public void MissionOneIsWonAfterTwoMinutesOverMoreThanOneSegment()
    {
        Play(1);
        // Not won at 119 seconds, but won by 120.5, which is the two-minute goal. By then z is
        // past 200, on the next segment, still at road height.
        Run("seconds 119");
        Assert.False(Manager.isPlayerWin);
        Run("seconds 1.5");
        Assert.True(Manager.isPlayerWin);
        Assert.Equal(1, Pref("mission2"));
        Assert.True(Z > 200);
        Assert.Equal(Scenes.Road, Player.transform.position.y, 3);
        Run("seconds 3.5");
        Assert.True(Shown("DialogComplete"));
        Assert.Contains("audio: play complete music", output.ToString());
    }

    [Fact]
    public void MissionsOfCountsAreWonOnceEveryCountIsMet()
    {
        // The pairs show each goal. Mission 2 needs 20 jumps and 20 slides, mission 3 five kills,
        // and mission 4 30 coins and three kills. Mission 5 is won at four kills once the special
        // item is taken, mission 8 needs 40 coins and ten kills, and mission 10 the item plus
        // eleven kills.
        Win(2, m => { m.jumpCounter = 20; m.slideCounter = 19; }, m => m.slideCounter = 20);
        Win(3, m => m.counterKillMonster = 4, m => m.counterKillMonster = 5);
        Win(4, m => { m.counterCoinMission = 30; m.counterKillMonster = 2; }, m => m.counterKillMonster = 3);
        Win(5, m => m.counterKillMonster = 4, m => m.isGetSpecialItem = true);
        Win(8, m => { m.counterCoinMission = 39; m.counterKillMonster = 10; }, m => m.counterCoinMission = 40);
        Win(10, m => { m.isGetSpecialItem = true; m.counterKillMonster = 10; }, m => m.counterKillMonster = 11);
    }

    [Fact]
    public void MissionsAreNotWonInsideAShootZone()
    {
        Play(3);
        Teleport(59);
        Run("seconds 1");
        // Five kills win mission 3 in the test above, but not while the player is inside the shoot
        // zone.
        Manager.counterKillMonster = 5;
        Run("frames 2");
        Assert.False(Manager.isPlayerWin);
    }

    [Fact]
    public void MissionSixIsLostByAMagnetCoinInTheFirstMinute()
    {
        Play(6);
        // A single magnet coin in mission 6's first minute loses it at once: loseSoon is set and
        // play stops. The fail dialog follows within 3.5 seconds.
        Manager.counterCoinMagnet = 1;
        Run("frames 2");
        Assert.True(Manager.loseSoon && !Manager.isPlayerWin && !Manager.gameStatus);
        Run("seconds 3.5");
        Assert.True(Shown("DialogFail"));
    }

    [Fact]
    public void MissionSixIsWonAfterAMinuteWithFiveKills()
    {
        Play(6);
        // Every active magnet is hidden, so no magnet coin can lose the mission before the minute
        // is up. The win then comes between 59 and 61 seconds.
        foreach (var magnet in GameObject.FindGameObjectsWithTag(TAGS.magnetProps)) magnet.SetActive(false);
        Manager.counterKillMonster = 5;
        Run("seconds 59");
        Assert.False(Manager.isPlayerWin);
        Run("seconds 2");
        Assert.True(Manager.isPlayerWin);
        Assert.Equal(1, Pref("mission7"));
    }

    [Fact]
    public void MissionSevenNeedsAnOutfitOtherThanTheDefault()
    {
        PlayerPrefs.SetInt(TAGS.isOutfitTwo, 1);
        // With outfit two owned, the default outfit is not won even at eleven kills. Saved outfit
        // value 2 wins at eight kills, 1 at ten and 3 at six, and in each case one kill short
        // fails first.
        Win(7, m => m.counterKillMonster = 11, m => PlayerPrefs.SetInt(TAGS.currentOufit, 2));
        Win(7, m => { PlayerPrefs.SetInt(TAGS.currentOufit, 2); m.counterKillMonster = 7; }, m => m.counterKillMonster = 8);
        PlayerPrefs.SetInt(TAGS.isOutfitOne, 1);
        PlayerPrefs.SetInt(TAGS.isOutfitThree, 1);
        Win(7, m => { PlayerPrefs.SetInt(TAGS.currentOufit, 1); m.counterKillMonster = 9; }, m => m.counterKillMonster = 10);
        Win(7, m => { PlayerPrefs.SetInt(TAGS.currentOufit, 3); m.counterKillMonster = 5; }, m => m.counterKillMonster = 6);
    }

    [Fact]
    public void MissionNineIsWonByBeatingTheBestTime()
    {
        PlayerPrefs.SetFloat(TAGS.bestTimeSurvive, 2f);
        Play(9);
        // With a best time of 2 seconds saved, mission 9 is not won at 1.8 but is won by 2.2.
        Run("seconds 1.8");
        Assert.False(Manager.isPlayerWin);
        Run("seconds 0.4");
        Assert.True(Manager.isPlayerWin);
        Assert.Equal(1, Pref("mission10"));
    }

    [Fact]
    public void SpecialItemsShowOnMissionFiveAndAllHideOnceOneIsTaken()
    {
        Play(1);
        // Mission 1 shows no special items and mission 5 shows two. Taking one sets the flag and
        // hides both.
        Assert.Empty(GameObject.FindGameObjectsWithTag(TAGS.specialItems));
        Play(5);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag(TAGS.specialItems).Length);
        PutAhead(TAGS.specialItems);
        Run("seconds 1");
        Assert.True(Manager.isGetSpecialItem);
        Assert.Empty(GameObject.FindGameObjectsWithTag(TAGS.specialItems));
    }

    [Fact]
    public void TheRoadGoesOnAndItsPickupsAndMonstersComeBack()
    {
        Play();
        GameObject a = Find("SegmentA"), b = Find("SegmentB"), coin = GameObject.FindWithTag(TAGS.pickupCoin);
        coin.SetActive(false);
        Manager.DisableAllEnemy();
        Teleport(190);
        // A coin is hidden and the monsters are off, then the player reaches z 190. This moves
        // SegmentA to z 400, makes SegmentB the current map, and brings back the coin and a
        // monster.
        Run("seconds 5");
        Assert.Equal(400f, a.transform.position.z);
        Assert.Same(b, ZombieLoop._instance.currentMap);
        Assert.True(coin.activeSelf);
        Assert.NotNull(GameObject.FindWithTag(TAGS.enemy));
        // One magnet pickup shows for each distinct index, so repeated random indices don't add
        // pickups.
        Assert.Equal(Manager.randomIndexMagnet.Distinct().Count(), GameObject.FindGameObjectsWithTag(TAGS.magnetProps).Length);
        Teleport(390);
        Run("seconds 5");
        // At z 390 SegmentB jumps to 600. Each segment moves 400, two segment lengths of 200, as
        // the runner passes the other.
        Assert.Equal(new Vector3(0, Scenes.Road, 600), b.transform.position);
        Assert.Equal(Scenes.Road, Player.transform.position.y, 3);
    }

    [Fact]
    public void TopGearGivesTenMagnetsSixSpeedUpsMostHealthAndTheQuickestReload()
    {
        Run("load 6");
        // Loading scene 6 first saves top gear and every outfit in PlayerPrefs before the run
        // starts.
        Play();
        Assert.Equal(10, Manager.randomIndexMagnet.Length);
        Assert.Equal(6, Manager.randomIndexSpeedUp.Length);
        Assert.Equal(250f, Player.heathPlayer);
        Assert.Equal(1.7f, Player.reloadTime);
    }

    [Fact]
    public void EachGearLevelHasItsValue()
    {
        Play();
        var values = new System.Collections.Generic.List<string>();
        for (int level = 0; level <= 5; level++)
        {
            // All four gears are set to the same level and recomputed. Each row then reads the
            // magnet count, speed-up count, health and reload time.
            Manager.currentMagnetGear = Manager.currentSpeedGear = Manager.currentBloodGear = Manager.currentDelayAttackGear = level;
            Manager.CheckMagnetGear();
            Manager.CheckSpeedGear();
            Manager.CheckBloodGear();
            Manager.CheckDelayAttackGear();
            values.Add(string.Join(" ", Manager.randomIndexMagnet.Length, Manager.randomIndexSpeedUp.Length, Player.heathPlayer, Player.reloadTime));
        }
        Assert.Equal(new[] { "4 1 100 6.5", "6 2 125 6", "7 3 150 5", "8 4 175 4", "9 5 200 3", "10 6 250 1.7" }, values);
    }

    [Fact]
    public void GameManagerButtonsBuyGearAndOutfitsAndWearOnlyOwnedOnes()
    {
        Play();
        // Six speed purchases stop at level 5, and one purchase each of the others gives level 1.
        // Health becomes 125, the blood gear's level-1 value.
        for (int i = 0; i < 6; i++) Run("click GameManager.BuyGearChangeSpeed");
        Run("click GameManager.BuyGearDelayAttack", "click GameManager.BuyGearMagnet", "click GameManager.BuyGearBlood");
        Assert.Equal(new[] { 5, 1, 1, 1 }, new[] { Pref(TAGS.playerSpeedGear), Pref(TAGS.playerDelayAttackGear), Pref(TAGS.playerMagnetGear), Pref(TAGS.playerBloodGear) });
        Assert.Equal(125f, Player.heathPlayer);
        // While outfit two is not owned, this button leaves the saved outfit at 0. After outfit
        // two is bought it saves 2, and SetCurrentOutFitSet1 sets 0 again.
        Run("click GameManager.SetCurrentOutfitSet3");
        Assert.Equal(0, Pref(TAGS.currentOufit));
        Run("click GameManager.BuyOutFits 2", "click GameManager.SetCurrentOutfitSet3");
        Assert.Equal(1, Pref(TAGS.isOutfitTwo));
        Assert.Equal(2, Pref(TAGS.currentOufit));
        Run("click GameManager.SetCurrentOutFitSet1");
        Assert.Equal(0, Pref(TAGS.currentOufit));
    }

    [Fact]
    public void TheSavedOutfitIsOnMaterialSlotsTwoAndFive()
    {
        PlayerPrefs.SetInt(TAGS.currentOufit, 2);
        Play();
        // sharedMaterials returns a copy of the array, but its entries are the renderer's material
        // objects. The later check therefore passes only if the material already in slot 5 has its
        // texture swapped.
        var materials = Player.GetComponentsInChildren<Renderer>()[0].sharedMaterials;
        // Saved outfit 2 puts the texture named outfit 3 on slots 2 and 5, and slot 1 has no
        // texture.
        Assert.Equal(new[] { null, "outfit 3", "outfit 3" }, new[] { materials[1].mainTexture?.name, materials[2].mainTexture.name, materials[5].mainTexture.name });
        PlayerPrefs.SetInt(TAGS.currentOufit, 0);
        // The change to 0 is picked up within one frame, which restores the default texture.
        Run("frames 1");
        Assert.Equal("outfit default", materials[5].mainTexture.name);
    }

    [Fact]
    public void DialogsOpenAndCloseAsTheGameStateCalls()
    {
        StartRun(1);
        // Button 1 opens settings. Button 8 opens the tutorial, hides the mission objective and
        // stops time. Button 0 closes the open dialog and restores time.
        Run("click UIManager._DialogButton 1");
        Assert.True(Shown("DialogSetting"));
        Run("click UIManager._DialogButton 0");
        Assert.False(Shown("DialogSetting"));
        Run("click UIManager._DialogButton 8");
        Assert.True(Shown("DialogTut") && !Shown("missionObjectiveDialog"));
        Assert.Equal(0f, Time.timeScale);
        Run("click UIManager._DialogButton 0");
        Assert.False(Shown("DialogTut"));
        Assert.Equal(1f, Time.timeScale);
        // Buttons 3 to 6 and 2 open buy-fail, complete, fail, watch-video and store. After the
        // later ones open, buy-fail and complete are hidden.
        foreach (var (button, dialog) in new[] { (3, "DialogBuyFail"), (4, "DialogComplete"), (5, "DialogFail"), (6, "DialogWatchVideo"), (2, "DialogStore") })
        {
            Run("click UIManager._DialogButton " + button);
            Assert.True(Shown(dialog));
        }
        Assert.False(Shown("DialogBuyFail") || Shown("DialogComplete"));
        // With the player marked dead, closing the info dialog goes back to the fail dialog.
        Manager.isPlayerDead = true;
        Run("click UIManager._DialogButton 9");
        Assert.True(Shown("DialogInfo"));
        Run("click UIManager._DialogButton 0");
        Assert.False(Shown("DialogInfo"));
        Assert.True(Shown("DialogFail"));
    }

    [Fact]
    public void PauseStopsTimeAndResumeRestartsIt()
    {
        Play();
        // The pause menu freezes the player, so z doesn't change over a second of test time.
        Run("click UIManager.OpenNewPauseMenu");
        Assert.True(Shown("pauseMenuDialog"));
        float z = Z;
        Run("seconds 1");
        Assert.Equal(z, Z);
        Run("click UIManager.ClosePauseMenu");
        Assert.False(Shown("pauseMenuDialog"));
        Assert.Equal(1f, Time.timeScale);
        // _PauseButton opens the settings dialog with time stopped, and _ResumeButton starts time
        // again.
        Run("click UIManager._PauseButton");
        Assert.True(Shown("DialogSetting"));
        Assert.Equal(0f, Time.timeScale);
        Run("click UIManager._ResumeButton");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void EndRunShowsTheFailDialogAndEndGameGoesBackToTheMissions()
    {
        Play();
        Run("click UIManager._EndRunButton");
        Assert.True(Shown("DialogFail"));
        // Ending the game loads scene 1 with the mission canvas shown, and no GameManager is left.
        Run("click UIManager.EndGameButton");
        Assert.Equal(1, Scene);
        Assert.True(Shown("missionCanvas"));
        Assert.False(Shown("gamePlayCanvas"));
        Assert.Null(Live<GameManager>());
    }

    [Fact]
    public void RetryLoadsTheRunAgainAndClearsTheResultDialogs()
    {
        Play();
        Run("click UIManager._EndRunButton");
        var before = Manager;
        // Retry reloads scene 2. The old manager compares equal to null once destroyed, the new
        // one waits for a tap, and the fail dialog is gone within three frames.
        Run("click UIManager.RePlayButton");
        Assert.True(before == null);
        Assert.False(Manager.gameStatus);
        Assert.True(Shown("BeforePlay") && Shown("missionObjectiveDialog"));
        Run("frames 3");
        Assert.False(Shown("DialogFail"));
        Run("tap", "seconds 1");
        Assert.True(Manager.gameStatus);
    }

    [Fact]
    public void TutorialsShowOnceAndTheShootingHintHidesItself()
    {
        Play();
        Run("seconds 3");
        // The tutorial panel shows three seconds into the first run. At z 53 the shooting hint
        // shows, both flags are saved as 1, and the hint hides within three seconds.
        Assert.True(Shown("tutorialPanel"));
        Teleport(53);
        Run("seconds 1");
        Assert.True(Shown("shootingHint"));
        Assert.Equal(new[] { 1, 1 }, new[] { Pref("Tutorial"), Pref("Shooter") });
        Run("seconds 3");
        Assert.False(Shown("shootingHint"));
        // The saved flags keep the panel from showing on the next run.
        Play();
        Run("seconds 3");
        Assert.False(Shown("tutorialPanel"));
    }

    [Fact]
    public void MusicFollowsTheScreensAndItsKeepersStaySingle()
    {
        Play();
        // Ending, completing, reloading scene 1 and switching canvas each play that screen's
        // music. Afterwards exactly one object holds each of the three music keepers.
        Run("click UIManager._EndRunButton", "click UIManager._Complete", "load 1", "click UIManager._Canvas 1");
        foreach (var music in new[] { "gameplay", "fail", "complete", "menu" })
            Assert.Contains("audio: play " + music + " music", output.ToString());
        Assert.Contains("audio: one shot click", output.ToString());
        Assert.Equal(new[] { 1, 1, 1 }, new[] { typeof(AudioController), typeof(CompleteMusic), typeof(FailMusic) }
            .Select(type => Engine.World().Count(g => g.GetComponent(type) != null)));
    }

    [Fact]
    public void AdsAndAnalyticsGoThroughTheirStandIns()
    {
        Play();
        // The revive video is loaded once the run starts. Opening the pause menu logs an
        // interstitial and the pause and screen analytics events.
        Assert.True(Live<VideoReward>().isReviveVideoLoaded);
        Run("click UIManager.OpenNewPauseMenu");
        string log = output.ToString();
        Assert.Contains("ad: interstitial interstitial-gameplay-end shown", log);
        Assert.Contains("analytics: event Level Progration / Game Pause / 1", log);
        Assert.Contains("analytics: screen Game Play", log);
    }
}
