/*
 * Checks the continue offer in the game scene. After a box crosses, the panel and timer show. The
 * video keeps only the newest row and adds ten balls. A timeout, or a crossing once three
 * continues are used, saves the best score and loads scene 2. The banner is checked here too.
 * CrossAndWatch spends exactly one continue, and the last part of the timeout test counts on that.
 */
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class ContinueAndAdsTests : SceneTest
{
    public ContinueAndAdsTests()
    {
        Run("game");
    }

    /// <summary>
    /// One continue: a crossing, half a second for the panel to show, the watch tap, then a second
    /// more.
    /// </summary>
    static void CrossAndWatch()
    {
        Run("cross 1");
        Run("wait 0.5");
        Run("tap watch");
        Run("wait 1");
    }

    [Fact]
    public void WatchingTheVideoClearsAllButTheNewestRowAndAddsTenBalls()
    {
        PlayRound();
        // Every new row sits at y 242.5, so this counts the newest row alone, which is what the
        // video should leave.
        int newestRow = Commands.Boxes().Count(b => b.transform.position.y == 242.5f);
        Run("cross 1");
        Run("wait 0.5");
        Assert.True(Find("ContinuePanel").activeSelf);
        Assert.InRange(Find("Timer").GetComponent<UnityEngine.UI.Image>().fillAmount, 0.01f, 0.1f);
        Assert.True(Find("ContinueManager").GetComponent<AudioSource>().isPlaying);

        Run("tap watch");
        Assert.Equal(newestRow, Commands.Boxes().Count);
        Assert.Single(Commands.Bonuses());
        // The one starting ball, with no ring caught in PlayRound, plus the video's ten gives 11.
        Assert.Equal(11, BallsManager.instance.ballzCount);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Find("ContinuePanel").activeSelf);
        Assert.StartsWith("launched", Run("swipe 240 700"));
    }

    [Fact]
    public void ABoxOrRingOfTheNewestRowGoneBeforeTheVideoLeavesNoOlderOneBehind()
    {
        PlayRound();
        Run("swipe 240 700");
        int newestRow = Commands.Boxes().Count(b => b.transform.position.y == 242.5f);
        // With health 1, the single hit on the last listed box breaks it, and the catch takes the
        // last listed ring.
        Commands.Boxes().Last().GetComponent<BoxScript>().Health = 1;
        Run("hit " + Commands.Boxes().Count);
        Run("catch " + Commands.Bonuses().Count);
        CrossAndWatch();
        // One box fewer than the newest row had before the break, and any ring left is on that
        // row.
        Assert.Equal(newestRow - 1, Commands.Boxes().Count);
        Assert.All(Commands.Bonuses(), b => Assert.Equal(242.5f, b.transform.position.y));
    }

    [Fact]
    public void WhenTheTimerRunsOutOrTheContinuesAreUsedTheBestScoreIsSavedAndScene2Loads()
    {
        PlayRound();
        Run("cross 1");
        Run("wait 7");
        Assert.Equal(Scenes.Game, Engine.Scene);
        // Still the game scene after 7 seconds but scene 2 after 9, so the timer ends in between.
        Run("wait 2");
        Assert.Equal(2, Engine.Scene);
        Assert.Contains("\"bestScore\":2", File.ReadAllText(data + "/gameInfo.dat"));

        Run("game");
        CrossAndWatch();
        CrossAndWatch();
        CrossAndWatch();
        // Three continues are spent, so this crossing loads scene 2 within 0.2 seconds with no
        // panel.
        Run("cross 1");
        Run("wait 0.2");
        Assert.Equal(2, Engine.Scene);
    }

    [Fact]
    public void TheAdClientStartsWithPermissionsAndRoundThreeShowsTheBanner()
    {
        // The permission line is logged while the constructor starts the game, before any round.
        Assert.Contains("writeExternalStorageResponse 0", log.ToString());
        PlayRound();
        Assert.DoesNotContain("Banner shown", log.ToString());
        PlayRound();
        Assert.Contains("Banner shown", log.ToString());
    }
}
