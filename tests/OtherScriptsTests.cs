/*
 * Loads scenes 3 to 6 one at a time through Run's command strings and checks the scripts each
 * scene holds. The scenes cover lane and jump input, a rig that turns back and stops animating, a
 * transform list, unlocking everything, and two ways of placing road segments. Each test begins
 * with its own "load", so no test relies on state left by another.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The scripts that the three scenes above don't hold, in scenes of their own.</summary>
public class OtherScriptsTests : GameTest
{
    [Fact]
    public void CharControlChangesLanesOnArrowsStepsOnReleaseAndRunsTowardMinusZ()
    {
        Run("load 3");
        var runner = Live<CharControl>();
        // Two right presses end on lane -3 and three left presses end on 3. Right lowers the lane,
        // left raises it, and presses past an edge leave the lane where it is.
        Run("key RightArrow", "key RightArrow");
        Assert.Equal(-3, runner.lane);
        Run("key LeftArrow", "key LeftArrow", "key LeftArrow");
        Assert.Equal(3, runner.lane);
        Run("key UpArrow");
        Assert.Equal(0.5f, runner.moveDirection.y);
        Run("key DownArrow", "key DownArrow");
        Assert.Equal(-0.5f, runner.moveDirection.y);
        // By now the body has reached x 3, the lane's value, and has moved past z -2 while running
        // toward minus z.
        Assert.Equal(3f, runner.transform.position.x);
        Assert.True(runner.transform.position.z < -2);
    }

    [Fact]
    public void TestRagdollResetsItsTurnWhenRunningAndStopsAnimatingOnAProp()
    {
        Run("load 5");
        var rig = Live<TestRagdoll>();
        // The rig starts turned to 90 degrees. Space plus one frame sets it back to 0 with its
        // animator still on, and two seconds later the animator is off.
        Assert.Equal(90f, rig.transform.eulerAngles.y, 2);
        Run("key Space", "frames 1");
        Assert.Equal(0f, rig.transform.eulerAngles.y, 2);
        Assert.True(rig.charAnim.enabled);
        Run("seconds 2");
        Assert.False(rig.charAnim.enabled);
    }

    [Fact]
    public void GetListItemListsEveryTransformUnderIt()
    {
        Run("load 5");
        Assert.Equal(new[] { "GetListItem", "Item1", "Item2" }, Live<GetListItem>().list.Select(c => c.name));
    }

    [Fact]
    public void UnlockAllSavesEveryMissionTheOutfitsAndTopGear()
    {
        Run("load 6");
        // Loading scene 6 is enough on its own. Missions 1 to 10 read 1, the three outfit flags
        // read 1 and the four gear levels read 5.
        Assert.All(Enumerable.Range(1, 10), i => Assert.Equal(1, Pref("mission" + i)));
        Assert.Equal(new[] { 1, 1, 1, 5, 5, 5, 5 }, new[] { TAGS.isOutfitOne, TAGS.isOutfitTwo, TAGS.isOutfitThree,
            TAGS.playerBloodGear, TAGS.playerDelayAttackGear, TAGS.playerMagnetGear, TAGS.playerSpeedGear }.Select(Pref));
    }

    [Fact]
    public void GenerateInfinitePutsTheNextSegmentsBehindAndHigher()
    {
        Run("load 3", "seconds 1.5");
        GameObject first = Find("Segment0"), second = Find("Segment1");
        // Each placement lands 200 further toward minus z and one unit higher. The first step
        // gives (0, 1, -200) and the third gives (0, 3, -600).
        Assert.Equal(new Vector3(0, 1, -200), second.transform.position);
        Assert.Equal(new[] { "ActivateMap", "ActivateMap" }, new[] { first.tag, second.tag });
        Run("seconds 1.6");
        Assert.Equal("Untagged", first.tag);
        Run("seconds 16");
        Assert.Equal(new Vector3(0, 3, -600), first.transform.position);
    }

    [Fact]
    public void NoZombieLoopPutsTheNextSegmentAheadAndBringsTheMonstersBack()
    {
        Run("load 4", "tap");
        GameManager.Instance.DisableAllEnemy();
        Run("seconds 6");
        // With the monsters switched off, six seconds are enough for SegmentB to be set 200 ahead
        // and one unit above the road, and for both tagged monsters to be back at 100 health.
        Assert.Equal(new Vector3(0, Scenes.Road + 1, 200), Find("SegmentB").transform.position);
        Assert.Equal(new[] { 100f, 100f }, new[] { TAGS.enemy, TAGS.forestEnemy }.Select(tag => GameObject.FindWithTag(tag).GetComponent<EnemyControl>().health));
    }
}
