/*
 * Loads StageSelect to check which stages can be chosen from the saved ClearStageNo, the page
 * slide between the two arrow buttons, and that only one fade-and-load happens per choice. It also
 * checks the interstitial on resume and the toolbar offset taken from toolpos. Selectable counts a
 * stage as open only when its button's collider is on and its sprite's red channel is exactly 1.
 */
using UnityEngine;
using Xunit;

public class StageSelectTests : Play
{
    private static bool Selectable(int no)
    {
        var button = Obj("st" + no);
        return button.GetComponent<Collider2D>().enabled && button.GetComponent<UI2DSprite>().color.r == 1;
    }

    [Fact]
    public void SavedClearsUnlockUpToTheNextStage()
    {
        // A saved 5 opens stages 1–6, one past the last clear, and leaves 7–21 locked.
        Do("pref ClearStageNo 5");
        Load("StageSelect");
        for (int no = 1; no <= 6; no++)
            Assert.True(Selectable(no), "st" + no);
        for (int no = 7; no <= 21; no++)
            Assert.False(Selectable(no), "st" + no);
    }

    [Fact]
    public void WithNoClearsOnlyStageOneCanBeChosen()
    {
        Load("StageSelect");
        Assert.True(Selectable(1));
        Assert.False(Selectable(2));
        // After 0.5 s, a press on locked st9 is refused and reported, while st1 loads 0.2 s after
        // its press.
        Do("wait 0.5");
        Player.Run("press StageSelect.SelectSecene st9");
        Assert.True(Reported("StageSelect.SelectSecene st9 can't be pressed now"));
        Do("press StageSelect.SelectSecene st1", "wait 0.2");
        Assert.Equal("st1", Application.loadedLevelName);
    }

    [Fact]
    public void ArrowsSlideThePageAndSwapTheArrows()
    {
        Load("StageSelect");
        // RightBtn hides at once and MoveBG covers the slide. After 0.6 s the page rests at x =
        // -800 with LeftBtn shown, and LeftBtn slides back to 0 with the arrows swapped again.
        Do("press StageSelect.MoveVectol RightBtn");
        Assert.False(Obj("RightBtn").activeSelf);
        Assert.True(Obj("MoveBG").activeSelf);
        Do("wait 0.6");
        Assert.Equal(-800, Obj("Stage").transform.localPosition.x);
        Assert.True(Obj("LeftBtn").activeSelf);
        Assert.False(Obj("MoveBG").activeSelf);
        Do("press StageSelect.MoveVectol LeftBtn", "wait 0.6");
        Assert.Equal(0, Obj("Stage").transform.localPosition.x);
        Assert.True(Obj("RightBtn").activeSelf);
        Assert.False(Obj("LeftBtn").activeSelf);
    }

    [Fact]
    public void SelectingAStageFadesAndLoadsItOnce()
    {
        Do("pref ClearStageNo 3");
        Load("StageSelect");
        // The second press during the fade is ignored. The scene is still StageSelect until 0.2 s
        // later, when st4 loads, and the button sound plays only once.
        Do("wait 0.5", "press StageSelect.SelectSecene st4", "press StageSelect.SelectSecene st2");
        Assert.Equal("StageSelect", Application.loadedLevelName);
        Do("wait 0.2");
        Assert.Equal("st4", Application.loadedLevelName);
        Assert.Equal(1, Count("sound ボタン"));
    }

    [Fact]
    public void ComingBackFromTheBackgroundAsksForAnInterstitial()
    {
        Load("StageSelect");
        // Pausing alone asks for nothing, and only the resume reports an interstitial request.
        Do("pause");
        Assert.False(Reported("ad: interstitial"));
        Do("resume");
        Assert.True(Reported("ad: interstitial"));
    }

    [Fact]
    public void BottomToolbarSitsAtToolpos()
    {
        Do("pref toolpos 40");
        Load("StageSelect");
        // toolpos 40 is not used as the offset itself: the bottom toolbar's y offset comes out at
        // 140.
        Assert.Equal(140, Obj("Toolbar_B").GetComponent<UIAnchor>().pixelOffset.y);
    }
}
