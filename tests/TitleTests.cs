/*
 * Checks the title scene's timed behaviour through the Play base class: Load opens a scene, Do
 * runs scripted waits and button presses, and Reported, Obj and Player.Find inspect what resulted.
 */
using UnityEngine;
using Xunit;

public class TitleTests : Play
{
    [Fact]
    public void TitlePlaysMusicFadesOutRemovesLoadingAndAsksTheAdPackage()
    {
        Load("Title");
        Assert.True(Reported("sound タイトル"));
        Assert.False(Reported("ad package asked"));
        // The ad package is not asked right after loading, so this wait must cover the fade-out as
        // well.
        Do("wait 0.35");
        Assert.False(Obj("FeadOutBG").activeSelf);
        Assert.Null(Player.Find("Loading"));
        Assert.True(Reported("ad package asked"));
    }

    [Fact]
    public void StartFadesAndLoadsStageOne()
    {
        Load("Title");
        Do("wait 0.5", "press Title.GoStage", "wait 0.5");
        // One second after the press the stage has still not loaded, so the fade delays the scene
        // change.
        Assert.Equal("Title", Application.loadedLevelName);
        Do("wait 0.6");
        Assert.Equal("st1", Application.loadedLevelName);
    }

    [Fact]
    public void SecondPressDuringTheFadeDoesNothing()
    {
        Load("Title");
        // The second press lands inside the first fade, so only StageSelect should load.
        Do("wait 0.5", "press Title.GoStageSelect", "wait 0.5", "press Title.GoStage", "wait 1");
        Assert.Equal("StageSelect", Application.loadedLevelName);
        Assert.False(Reported("scene: st1"));
    }
}
