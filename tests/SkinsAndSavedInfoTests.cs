/*
 * Writes gameInfo.dat into the test's data folder, or lets one game write it, before a scene
 * starts. It checks the skins screen, the skin colour through the game, saving and reloading, a
 * malformed file and the sound switch. Saved must run before the skins or game command, so the
 * file is in place when the scene starts.
 */
using System.IO;
using Example;
using UnityEngine;
using Xunit;

public class SkinsAndSavedInfoTests : SceneTest
{
    void Saved(string json) => File.WriteAllText(data + "/gameInfo.dat", json);

    string Skin => Hex(Find("SelectedSkin").GetComponent<UnityEngine.UI.Image>().color);

    [Fact]
    public void SkinsScreenBrowsesAndSelectsOnlyWhenTheTotalIsEnough()
    {
        Saved("{\"totalScore\":150,\"currentSkin\":0}");
        Run("skins");
        Assert.Equal("Total <color=#FFFFFF>150</color>", TextOf("Total"));
        // With a total of 150, skin 0 shows as selected; the next costs 100, in green, and the one
        // after 500, in pink.
        Assert.Equal("<color=#2EB03A>SELECTED</color>", TextOf("NeedScore"));
        Assert.StartsWith("no button", Run("tap prev"));
        Run("tap next");
        Assert.Equal("Total <color=#2EB03A>100</color>", TextOf("NeedScore"));
        Run("tap next");
        Assert.Equal("Total <color=#E91574>500</color>", TextOf("NeedScore"));
        // The 500 cost is over the total of 150, so select leaves the skins screen open.
        Run("tap select");
        Assert.Equal(Scenes.Skins, Engine.Scene);
        Assert.Equal("#3A86DB", Skin);
        while (Find("next").activeSelf)
        {
            Run("tap next");
        }
        Assert.True(Find("prev").activeSelf);

        Run("tap prev");
        while (Skin != "#E91574")
        {
            Run("tap prev");
        }
        // The skin found this way is saved as index 1, and scene 3 loads.
        Run("tap select");
        Assert.Equal(3, Engine.Scene);
        Assert.Contains("\"currentSkin\":1", File.ReadAllText(data + "/gameInfo.dat"));
    }

    [Fact]
    public void TheGameColoursTheBallItsCopiesTheCounterAndTheAimLineWithTheSkin()
    {
        Saved("{\"currentSkin\":2}");
        Run("game");
        Assert.Equal("#3A86DB", Hex(Find("BallMain").GetComponent<SpriteRenderer>().material.color));
        Assert.Equal("#3A86DB", Hex(Find("CountText").GetComponent<UnityEngine.UI.Text>().color));
        Assert.Equal("#3A86DB", Hex(Find("LineGroup").GetComponent<LineRenderer>().startColor));
        Run("swipe 240 700");
        // Launched copies of the ball take the skin's colour too.
        Assert.Equal("#3A86DB", Hex(Commands.Flying()[0].GetComponent<SpriteRenderer>().material.color));
    }

    [Fact]
    public void WhatOneGameSavedIsWhatTheNextStartReads()
    {
        Run("game");
        GameController.control.AddScore(7);
        GameController.control.AddTotalScore(300);
        GameController.control.SelectSkin(3);
        Run("tap sound");
        // The data folder is kept through the reset, so the second start reads the values the
        // first game saved.
        Engine.Reset();
        Run("game");
        var gi = GameController.control.gi;
        // Best 7 from AddScore, total 300, sound off after one tap, and skin 3.
        Assert.Equal((7, 300, false, 3), (gi.bestScore, gi.totalScore, gi.soundOn, gi.currentSkin));
    }

    [Fact]
    public void AMalformedFileKeepsTheDefaults()
    {
        // The JSON stops after a key, so nothing is read and every value stays at its default.
        Saved("{\"totalScore\":");
        Run("game");
        var gi = GameController.control.gi;
        Assert.Equal((0, 0, true, 0), (gi.bestScore, gi.totalScore, gi.soundOn, gi.currentSkin));
    }

    [Fact]
    public void WithSoundOffAHitPlaysNoClipAndTheSwitchIsSaved()
    {
        Run("game");
        Run("tap sound");
        Run("swipe 240 700");
        // Health 2 lets the first hit leave the box standing for the second.
        Commands.Boxes()[0].GetComponent<BoxScript>().Health = 2;
        Run("hit 1");
        Assert.DoesNotContain("plays clip", log.ToString());
        Assert.Contains("\"soundOn\":false", File.ReadAllText(data + "/gameInfo.dat"));
        Run("tap sound");
        Run("hit 1");
        Assert.Contains("plays clip box hit", log.ToString());
    }
}
