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
        Player.transform.position = new Vector3(Player.transform.position.x, Scenes.Road, z);
    }

    /// <summary>Puts a shown pickup with that tag just ahead of the player.</summary>
    static GameObject PutAhead(string tag)
    {
        var pickup = GameObject.FindGameObjectsWithTag(tag)[0];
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
        Assert.Equal(p + new Vector3(0, 1.8f, -4.5f), Camera.main.transform.position);
    }

    [Fact]
    public void SwipesChangeLaneJumpAndSlide()
    {
        Play();
        Run("swipe left", "seconds 3");
        Assert.InRange(Player.transform.position.x, -3.01f, -2.9f);
        Run("swipe up", "frames 5");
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
        Assert.Equal(1, Pref(TAGS.coinHas));
        Assert.Equal(1, Manager.counterCoinMission);
        Assert.Contains("audio: one shot coinCollectSound", output.ToString());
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
        Assert.True(Player.inShootZone && golem.go);
        Assert.True(Shown("Gun"));
        Assert.Equal(2f, Player.speedMove);
        Run("seconds 11");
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
        Assert.Equal(50f, golem.health);
        Assert.Equal(9, Player.currentAmmo);
        Run("seconds 1.1", "tap");
        Assert.Equal(9, Player.currentAmmo);
        Run("seconds 0.1", "tap");
        Assert.True(golem.isEnemyDead);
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
        Run(string.Format(System.Globalization.CultureInfo.InvariantCulture, "tap {0} {1}", screen.x, screen.y));
        Assert.True(rock == null);
        Assert.True(Shown("RockDestroyFX"));
    }

    [Fact]
    public void AnEmptyMagazineReloadsForTheDelayAttackGearsTime()
    {
        PlayerPrefs.SetInt(TAGS.playerDelayAttackGear, 3);
        Play();
        Teleport(59);
        Run("seconds 1");
        Player.currentAmmo = 0;
        Run("tap");
        Assert.True(Player.isReloading);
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
        Assert.True(health < 100 && health % 5 == 0);
        Assert.Equal(health / 100f, Player.healthBar.value);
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
        Assert.InRange(Z, 33, 35);
        Assert.False(Manager.gameStatus);
        Assert.Contains("audio: one shot hitWallSound", output.ToString());
        float best = PlayerPrefs.GetFloat(TAGS.bestTimeSurvive);
        Assert.InRange(best, 9, 11);
        Assert.Equal((int)best * 4, Manager.currentScore);
        Assert.Equal(Manager.currentScore, PlayerPrefs.GetFloat(TAGS.highScore));
    }

    [Fact]
    public void AHoleThenTheGroundEndsTheRun()
    {
        Play();
        Run("swipe right");
        RunUntil(() => Manager.isPlayerDead);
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
        Run("seconds 3.9");
        Assert.False(Shown("DialogWatchVideo"));
        Run("seconds 0.2", "seconds 1");
        Assert.True(Shown("DialogWatchVideo"));
        Assert.InRange(Ui.fillImage.fillAmount, 0.7f, 0.95f);
        Run("seconds 5");
        Assert.True(Shown("DialogFail"));
        Assert.Equal(new[] { "0", "0", Manager.currentScore.ToString(), Manager.currentScore.ToString() },
            new[] { Ui.textCoinsFail.text, Ui.textDiamondFail.text, Ui.textScoreFail.text, Ui.textHighScoreFail.text });
        Assert.Contains("audio: play fail music", output.ToString());
    }

    [Fact]
    public void AWatchedVideoRevivesThePlayerOnTheSegment()
    {
        Play();
        Run("swipe left");
        RunUntil(() => Manager.isPlayerDead);
        Run("seconds 4.5", "click UIManager.PlayerPressWatchVideo");
        Assert.Contains("ad: reward video rewarded-revive played through", output.ToString());
        Assert.Equal(new Vector3(-3, Scenes.Road, 2), Player.transform.position);
        Assert.Equal(100f, Player.heathPlayer);
        Assert.Equal(0f, Time.timeScale);
        Run("seconds 2.6");
        Assert.True(Manager.gameStatus && !Manager.isPlayerDead);
        Assert.Equal(1f, Time.timeScale);
        Run("seconds 1");
        Assert.True(Z > 4);
    }
}
