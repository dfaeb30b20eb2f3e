// The ending scene: fade, log post, the cutscene chain of both routes, logo, buttons, popups and ads.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the Result scene with fixed waits and animation events: Intro ends the three Normal
/// cutscenes, and the AllClear pref then picks the route, Bad when unset and True when set. Text
/// reads the dialogue label (null while it is hidden), Alpha reads a sprite's opacity, and InOrder
/// checks that report lines come in sequence. ToButtons plays the bad route until its buttons are
/// enabled, for tests that need only that end state. The interstitialmode and adenable prefs decide
/// whether an ad shows on resume.
/// </summary>
public class ResultTests : Play
{
    // The Normal cutscenes, each ended by its clip's event, up to the route's first cutscene.
    private static readonly string[] Intro = { "wait 1.1", "event Normal0 AnimationEnd", "wait 2.5", "event Normal1 AnimationEnd", "wait 9", "event Normal3 AnimationEnd", "wait 2.5" };

    /// <summary>Plays the bad route until its buttons are tappable.</summary>
    private static void ToButtons()
    {
        Load("Result");
        Do(Intro);
        // The 62.5 s wait covers the Bad0 text, and the 22.5 s after Bad1 ends matches the 21 s
        // plus 1.5 s at which the fade-in test finds all three buttons tappable.
        Do("event Bad0 TextStart", "wait 62.5", "event Bad1 ShootStart", "event Bad1 AnimationEnd", "wait 22.5");
    }

    private static string Text
    {
        // Returns null rather than the label's last text while Text is inactive, so a hidden line
        // can be told apart from any shown one.
        get { return Obj("Text").activeSelf ? Obj("Text").GetComponent<UILabel>().text : null; }
    }

    private static float Alpha(string name)
    {
        return Obj(name).GetComponent<SpriteRenderer>().color.a;
    }

    private static void InOrder(params string[] lines)
    {
        // Each search starts one past the previous match, so other reports may come between the
        // lines but the order must hold. For example, a first line found at index 4 means the
        // second is looked for from index 5; a missing line fails with that line as the message.
        int at = -1;
        foreach (var l in lines)
        {
            at = Engine.Reports.IndexOf(l, at + 1);
            Assert.True(at >= 0, l);
        }
    }

    [Fact]
    public void FadesInUnderBannersToTheFirstCutscene()
    {
        Load("Result");
        // Both banners are shown at load, before any wait.
        Assert.True(Reported("ad: banner shown 上段バナー") && Reported("ad: banner shown 下段バナー"));
        Assert.True(Obj("FeadOutBG").activeSelf);
        Do("wait 1.1");
        // The fade background is still up at load and is gone after 1.1 s, when Normal0 starts.
        Assert.False(Obj("FeadOutBG").activeSelf);
        Assert.True(Reported("animation Normal0 plays Normal0"));
    }

    [Fact]
    public void LogPostFollowsAllClear()
    {
        Load("Result");
        // Without AllClear the log post carries the bad field; after AllClear True and a reload it
        // carries the true field.
        Assert.True(Reported("post http://127.0.0.1/log.php bad=Bad"));
        Do("pref AllClear True");
        Load("Result");
        Assert.True(Reported("post http://127.0.0.1/log.php true=True"));
    }

    [Fact]
    public void BadRouteRunsToTheLogo()
    {
        Load("Result");
        Do(Intro);
        InOrder("animation Normal1 plays Normal1", "log: アニメーション終了 ==3", "animation Normal3 plays Normal3", "sound 艦内", "animation Bad0 plays Bad0");
        Do("event Bad0 TextStart", "wait 30");
        // 30 s into the Bad0 text the first line shows over TextBG; by 59.8 s the background is
        // gone.
        Assert.Equal("『…、…撃て』", Text);
        Assert.True(Obj("TextBG").activeSelf);
        Do("wait 29.8");
        Assert.False(Obj("TextBG").activeSelf);
        // One line shows on the black before the shooting cutscene.
        Assert.Equal("「ハッ!」", Text);
        Do("wait 2.7", "event Bad1 ShootStart");
        Assert.Equal("ドォオオ・・・ン!!", Text);
        Do("event Bad1 AnimationEnd", "wait 7.5");
        InOrder("sound 爆発", "sound ゴゴゴ", "animation Bad2 plays Bad2", "sound 艦内");
        Assert.Equal("「艦長…」", Text);
        Do("wait 12.5");
        // 12.5 s after Bad2's line the text is hidden, Bad3BG is drawn, Logo1 is partway through
        // fading in (opacity 0.05 to 0.5) and Logo0 is still transparent.
        Assert.Null(Text);
        Assert.True(Obj("Bad3BG").GetComponent<SpriteRenderer>().enabled);
        Assert.InRange(Alpha("Logo1"), 0.05f, 0.5f);
        Assert.Equal(0, Alpha("Logo0"));
    }

    [Fact]
    public void TrueRouteWaitsForEachEventUpToTheReviewWhichIsSavedDoneAndOpened()
    {
        Do("pref AllClear True", "pref reviewurl http://r");
        Load("Result");
        Do(Intro);
        Do("event True0 TextStart", "wait 58.5");
        // On the true route no line shows after 58.5 s until True0's TrueTextStart event arrives.
        Assert.Null(Text);
        Do("event True0 TrueTextStart");
        Assert.Equal("「艦長！通信室より報告！」", Text);
        Do("wait 61.5", "event True0 TrueAnime2End", "wait 15");
        InOrder("animation True0 plays True1", "animation True0 plays True2", "sound 艦内 stopped", "animation True1 plays TrueEnd");
        Assert.Equal("「がんばれ！いいぞ！」", Text);
        Do("event True1 TrueTextEnd", "wait 7.6");
        // After TrueTextEnd and 7.6 s, Logo0 is fully opaque and the review popup is up.
        Assert.Equal(1, Alpha("Logo0"));
        Assert.True(Obj("ReviewPopUp").activeSelf);
        Do("press Result.ReviewPush");
        // ReviewPush plays the button sound, saves ReviewFin, then opens the address from the
        // reviewurl pref, in that order.
        InOrder("sound ボタン", "saved ReviewFin = \"Fin\"", "open URL http://r");
        Do("press Result.ReviewPopUpUnDisp");
        Assert.False(Obj("ReviewPopUp").activeSelf);
    }

    [Fact]
    public void ButtonsFadeInThenTurnTappableUnderAClosablePopup()
    {
        Load("Result");
        Do(Intro);
        Do("event Bad0 TextStart", "wait 62.5", "event Bad1 ShootStart", "event Bad1 AnimationEnd", "wait 21");
        // At 21 s the buttons are between half and 0.95 opaque with their colliders still off.
        Assert.InRange(Obj("TweetBtn").GetComponent<UI2DSprite>().color.a, 0.5f, 0.95f);
        Assert.False(Obj("TweetBtn").GetComponent<Collider2D>().enabled);
        Do("wait 1.5");
        foreach (var b in new[] { "TweetBtn", "LineBtn", "TitleBtn" })
            Assert.True(Obj(b).GetComponent<Collider2D>().enabled, b);
        Assert.True(Obj("BadPopUp").activeSelf);
        Do("press Result.PopupUnDisp");
        Assert.False(Obj("BadPopUp").activeSelf);
    }

    [Fact]
    public void LineOpensTheEscapedTextWithTheLinkAndTweetOnlySounds()
    {
        Do("pref lineurl http://l");
        ToButtons();
        Do("press Result.BtnLinePush");
        // The link from the lineurl pref is added to the message, and the whole text is
        // percent-escaped in lowercase hex before it goes into LINE's message URL.
        Assert.True(Reported("open URL http://line.me/R/msg/text/?%e3%80%8e%e8%ac%8e%e8%a7%a3%e3%81%8d%e6%8e%a2%e5%81%b5%e3%80%8f%e2%86%92http%3a%2f%2fl"));
        Do("press Result.BtnTweetPush");
        // Tweet only plays the button sound, which is the last report, so no URL is opened after
        // it.
        Assert.Equal("sound ボタン", Engine.Reports.Last());
    }

    [Fact]
    public void SceneChangeFadesThenLoads()
    {
        ToButtons();
        // The change fades first: Result is still loaded 0.4 s after the press, and Title is
        // loaded by 0.6 s.
        Do("press Result.SceneChange Title", "wait 0.4");
        Assert.Equal("Result", Application.loadedLevelName);
        Do("wait 0.2");
        Assert.Equal("Title", Application.loadedLevelName);
    }

    [Fact]
    public void ResumingShowsTheInterstitialOfTheMode()
    {
        // The mode before the comma picks the interstitial, nend here; it shows on resume and not
        // on pause.
        Do("pref interstitialmode nend,goodad");
        Load("Result");
        Do("pause");
        Assert.False(Reported("ad: nend interstitial"));
        Do("resume");
        Assert.True(Reported("ad: nend interstitial"));
    }

    [Fact]
    public void InterstitialNeedsAdsOnAndAModeBeforeAComma()
    {
        Do("pref interstitialmode goodad,nend");
        Load("Result");
        Do("resume", "pref interstitialmode goodad");
        Load("Result");
        Do("resume", "pref interstitialmode goodad,nend", "pref adenable adoff");
        Load("Result");
        Do("resume");
        // Of the three resumes only the first shows goodad's interstitial: a mode with no comma
        // shows none, and adenable adoff blocks even a valid mode.
        Assert.Equal(1, Count("ad: goodad interstitial"));
    }
}
