/*
 * Plays the game scene through text commands, raw touches and direct script calls to check how a
 * round goes. It covers the opening state, aiming and launching, box hits and breaks, ring
 * catches, the round end and save, the shake, speed and pause buttons, and row generation. Some
 * tests set a box's Health or call roundUp first, to reach a state quickly.
 */
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundPlayTests : SceneTest
{
    public RoundPlayTests()
    {
        Run("game");
    }

    /// <summary>
    /// One-based, like the numbers the hit command takes: Box(1) is Commands.Boxes()[0].
    /// </summary>
    static BoxScript Box(int n) => Commands.Boxes()[n - 1].GetComponent<BoxScript>();

    [Fact]
    public void GameStartsWithRoundOneOneBallAndASlidFirstRow()
    {
        Assert.Equal("1", TextOf("Round"));
        Assert.Equal("x1", TextOf("CountText"));
        Assert.True(Find("BallsCount").activeSelf);
        Assert.NotEmpty(Commands.Boxes());
        Assert.All(Commands.Boxes(), b => Assert.Equal(242.5f, b.transform.position.y));
        Assert.Single(Commands.Bonuses());
        // The host runs a fixed 50 frames a second, so the counter shows 50.
        Assert.Equal("50", TextOf("Fps"));
    }

    [Fact]
    public void SwipeAboveTheBallAimsAndLaunchesEveryBallWhileBelowOrInFlightNothing()
    {
        // Two added to the starting ball gives the three seen flying later.
        BallsManager.instance.AddBalls(2);
        // A swipe at y 100, below the ball, launches nothing.
        Assert.StartsWith("nothing launched", Run("swipe 240 100"));
        LineRenderer line = Find("LineGroup").GetComponent<LineRenderer>();

        // Pressing and stepping one frame shows the aim line; releasing and stepping hides it and
        // starts the launch.
        Input.Touch(new Vector3(240, 700, 0), true);
        Engine.Step();
        Assert.True(line.enabled);
        Assert.Equal(300, line.positions[1].y);
        Input.Touch(new Vector3(240, 700, 0), false);
        Engine.Step();
        Assert.False(line.enabled);
        Assert.Equal("x2", TextOf("CountText"));
        Run("wait 0.5");
        Assert.Equal(3, Commands.Flying().Count);
        Assert.False(Find("BallsCount").activeSelf);
        // Compared to two decimal places, since velocity is a float.
        Assert.Equal(750, Commands.Flying()[0].GetComponent<Rigidbody2D>().velocity.y, 2);
        // While balls are still flying, a new swipe launches nothing.
        Assert.StartsWith("nothing launched", Run("swipe 240 700"));
    }

    [Fact]
    public void EachHitTakesOnePointAndRecoloursAndABrokenBoxGoesAndCountsAtRoundEnd()
    {
        Run("swipe 240 700");
        int boxes = Commands.Boxes().Count;
        // Setting Health recolours the box at once: 5 gives #009EF5, and the 4 left after one hit
        // gives #00B4CF.
        Box(1).Health = 5;
        Assert.Equal("#009EF5", Hex(Box(1).GetComponent<SpriteRenderer>().material.color));
        Run("hit 1");
        // The number is on the box's first child's first child.
        Assert.Equal("4", Box(1).transform.GetChild(0).GetChild(0).GetComponent<Text>().text);
        Assert.Equal("#00B4CF", Hex(Box(1).GetComponent<SpriteRenderer>().material.color));
        // Three more hits bring 4 down to 1.
        for (int i = 0; i < 3; i++)
        {
            Run("hit 1");
        }
        // The last point is taken by two balls in one frame.
        Box(1).gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(Commands.Flying()[0]));
        Box(1).gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(Commands.Flying()[0]));
        Run("wait 1");
        // Two breaking hits still remove just one box.
        Assert.Equal(boxes - 1, Commands.Boxes().Count);
        Assert.Contains("particles play", log.ToString());
        Run("land 0");
        // The broken box adds its starting health, 5, to the total, once, though two balls hit it
        // last.
        Assert.Equal(5, GameController.control.gi.totalScore);
    }

    [Fact]
    public void ACaughtRingRestsOnTheBarAndAddsABallAndAnUncaughtOneIsRemoved()
    {
        Run("swipe 240 700");
        Run("catch 1");
        Run("drop 1");
        // A caught ring that drops rests 10 above the bar's top.
        Assert.Equal(BottomBoundScript.topY + 10, Commands.Bonuses()[0].transform.position.y);
        Run("wait 1");
        Run("land 0");
        Run("wait 1");
        // The caught ring added one ball to the starting one.
        Assert.Equal("x2", TextOf("CountText"));
        Assert.Single(Commands.Bonuses());
        // This ring came with the new row and was not caught, so dropping it removes it.
        Run("drop 1");
        Assert.Empty(Commands.Bonuses());
    }

    [Fact]
    public void WhenTheLastBallLandsTheRoundMovesOnAndTheTotalIsSaved()
    {
        int firstRow = Commands.Boxes().Count;
        PlayRound(50);
        Assert.Equal(50, Find("BallMain").transform.position.x);
        Assert.Equal("2", TextOf("Round"));
        // Each row moves from 242.5 to 175, a step of 67.5, while a new row comes in at 242.5.
        Assert.Equal(firstRow, Commands.Boxes().Count(b => b.transform.position.y == 175));
        Assert.Contains(Commands.Boxes(), b => b.transform.position.y == 242.5f);
        // No box broke, so the saved total is still 0, and the strike text stays hidden while
        // boxes remain.
        Assert.Contains("\"totalScore\":0", File.ReadAllText(data + "/gameInfo.dat"));
        Assert.False(Find("StrikeText").activeSelf);
    }

    [Fact]
    public void AClearedBoardShowsTheStrikeText()
    {
        Run("swipe 240 700");
        Commands.Boxes().ForEach(b => b.GetComponent<BoxScript>().Health = 1);
        // Every box has health 1 and hit 1 strikes the first box left, so each pass breaks one
        // box.
        while (Commands.Boxes().Count > 0)
        {
            Run("hit 1");
        }
        Run("wait 1");
        Run("land 0");
        Assert.True(Find("StrikeText").activeSelf);
    }

    [Fact]
    public void ShakeShowsAfterFiveSecondsWorksOnceAndCoolsDownAndSpeedResetsAtRoundEnd()
    {
        Run("swipe 240 700");
        Run("wait 4");
        // Four seconds in there is no shake button; it is there by 5.5 seconds.
        Assert.StartsWith("no button", Run("tap shake"));
        Run("wait 1.5");
        Run("tap shake");
        Run("tap shake");
        // The second tap plays nothing, so the clip shows up exactly once.
        Assert.Single(log.ToString().Split('\n'), l => l.Contains("plays clip shake"));
        Assert.Equal("#4D505C", Hex(Find("shake").GetComponent<Button>().colors.normalColor));
        // The grey set by the shake turns back to blue within 5.1 seconds.
        Run("wait 5.1");
        Assert.Equal("#3A86DB", Hex(Find("shake").GetComponent<Button>().colors.normalColor));
        Run("land 0");
        Assert.False(Find("shake").activeSelf);
        Run("wait 1");
        // Ninety-seven roundUp calls bring the game to where the speed button can appear. It is
        // absent until a swipe, then doubles the time scale, and landing resets it.
        for (int i = 0; i < 97; i++)
        {
            RoundManager.instance.roundUp(1, 0);
        }
        PlayRound();
        Assert.StartsWith("no button", Run("tap speed"));
        Run("swipe 240 700");
        Run("tap speed");
        Assert.Equal(2, Time.timeScale);
        Run("wait 1");
        Run("land 0");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Find("speed").activeSelf);
    }

    [Fact]
    public void PauseButtonTogglesTimeAndTheBackgroundShowsThePausePanel()
    {
        Run("tap pause");
        Assert.Equal(0, Time.timeScale);
        Run("tap pause");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Find("PausePanel").activeSelf);
        // Going to the background pauses the game and opens the pause panel, and a swipe then
        // launches nothing.
        Run("background on");
        Assert.True(Find("PausePanel").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.StartsWith("nothing launched", Run("swipe 240 700"));
    }

    [Fact]
    public void EveryRowLeavesAColumnFreeAndHealthRunsFromTheRoundToTwiceTheBalls()
    {
        RoundManager.instance.roundUp(5, 2);
        // In 300 draws each row has 1 to MAX_IN_ROW - 1 boxes, so one column is always free, and
        // exactly one ring.
        for (int i = 0; i < 300; i++)
        {
            RoundManager.Round round = RoundManager.instance.getCountHealth();
            Assert.InRange(round.count, 1, BoxesManager.MAX_IN_ROW - 1);
            Assert.Equal(1, round.bonus);
            Assert.All(round.health, h => Assert.InRange(h, 2, 14));
        }
        for (int i = 0; i < 20; i++)
        {
            RoundManager.instance.roundUp(1, 0);
        }
        Assert.All(RoundManager.instance.getCountHealth().health, h => Assert.Equal(22, h));
    }
}
