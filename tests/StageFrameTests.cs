/*
 * Drives the frame shared by all stages through st4, using the same scripted input as the stage
 * tests. Start writes the given preference lines, loads the scene and waits out the opening fade,
 * and Room then steps right. The tests read back results from Line, the open close-up, scene
 * objects, saved preferences and the reported ad, web and scene messages. Some tests call Start
 * several times to try different preferences in turn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The frame that every stage shares, played in stage 4.
public class StageFrameTests : Play
{
    private static void Start(params string[] prefs)
    {
        foreach (var p in prefs)
            Do("pref " + p);
        Load("st4");
        Do("wait 2.5");
    }

    /// <summary>
    /// Moves right room times from the current room, so callers pass a step count rather than a
    /// room number.
    /// </summary>
    private static void Room(int room)
    {
        for (int i = 0; i < room; i++)
            Do("press NGUIManager.StageArrow RightBtn");
    }

    [Fact]
    public void TapsWaitForTheOpeningFade()
    {
        Load("st4");
        Do("wait 1", "tap DoorClose");
        Assert.Equal(-1, Line);
        Do("wait 1.5", "tap DoorClose");
        Assert.Equal(7, Line);
    }

    [Fact]
    public void ATapAboveADoorIsNotATapOnIt()
    {
        Start();
        // ItemBox0 lies over the door in the starting room, and the tap must not reach DoorClose,
        // so Line stays at -1.
        Do("tap ItemBox0");
        Assert.Equal(-1, Line);
    }

    [Fact]
    public void RoomObjectsShowTheirLines()
    {
        Start();
        // Each entry is a room, an object and the expected Line. Rooms are listed in ascending
        // order because Room only steps right by the difference: room 2 to room 3 is one press,
        // and two entries in room 2 need none.
        var lines = new[] { new object[] { 0, "DoorClose", 7 }, new object[] { 1, "Bottole", 13 }, new object[] { 2, "Danro", 12 },
            new object[] { 2, "PC", 10 }, new object[] { 3, "Bed", 14 }, new object[] { 4, "Leaky", 11 } };
        int room = 0;
        foreach (var l in lines)
        {
            Room((int)l[0] - room);
            room = (int)l[0];
            Do("tap " + l[1]);
            Assert.Equal((int)l[2], Line);
            Close();
        }
        Do("press NGUIManager.StageArrow LeftBtn", "tap Vent0");
        Assert.Equal(1, Line);
        Assert.Equal("Vent0", CloseUp);
    }

    [Fact]
    public void DoorKeypadOpensItsCloseUpAndClosingItsLineClosesIt()
    {
        Start();
        Do("tap DoorTenkey");
        Assert.Equal(4, Line);
        Assert.Equal("DoorTenkey", CloseUp);
        Close();
        Assert.Null(CloseUp);
    }

    [Fact]
    public void DrawersOpenAndCloseAndTheBottomReturnsToTheShelfWhoseCloseButtonClosesIt()
    {
        Start();
        Room(1);
        Do("tap DrawerShelf");
        Assert.Equal(1, Line);
        // An open drawer shows DrawerOpen1 and turns off Drawer1's collider, so the next tap hits
        // the open drawer and closes it again.
        Do("tap Drawer1");
        Assert.Equal(2, Line);
        Assert.True(Obj("DrawerOpen1").activeSelf);
        Assert.False(Obj("Drawer1").GetComponent<Collider2D>().enabled);
        Do("tap DrawerOpen1");
        Assert.Equal(1, Line);
        Assert.False(Obj("DrawerOpen1").activeSelf);
        // DrawerBottom opens on top of DrawerShelf. Close goes back to the shelf with GimmicName
        // still set, and only GimmicUnDisp clears both the close-up and the name.
        Do("tap DrawerBottom");
        Assert.Equal(2, Line);
        Assert.Equal("DrawerBottom", CloseUp);
        Close();
        Assert.Equal("DrawerShelf", CloseUp);
        Assert.Equal("DrawerShelf", GM.GimmicName);
        Do("press NGUIManager.GimmicUnDisp");
        Assert.Null(CloseUp);
        Assert.Equal("", GM.GimmicName);
    }

    [Fact]
    public void VentCoversComeOff()
    {
        Start();
        Room(4);
        // Vent1 is in room 4, and tapping VentCover1 after opening the vent deactivates the cover.
        Do("tap Vent1", "tap VentCover1");
        Assert.False(Obj("VentCover1").activeSelf);
    }

    [Fact]
    public void ArrowsStepThroughTheRoomsAndWrapAround()
    {
        Start();
        // Left from room 0 wraps to room 5. The room shown is the one whose BG object sits at
        // (320, 600, 10), while the other BG objects are elsewhere.
        Do("press NGUIManager.StageArrow LeftBtn");
        Assert.Equal(5, GM.toolB.StageState);
        Assert.Equal(new Vector3(320, 600, 10), Obj("BG5").transform.position);
        Assert.NotEqual(new Vector3(320, 600, 10), Obj("BG0").transform.position);
        // Right from room 5 wraps back to room 0, and one more press reaches room 1.
        Do("press NGUIManager.StageArrow RightBtn");
        Assert.Equal(0, GM.toolB.StageState);
        Assert.Equal(new Vector3(320, 600, 10), Obj("BG0").transform.position);
        Do("press NGUIManager.StageArrow RightBtn");
        Assert.Equal(1, GM.toolB.StageState);
    }

    [Fact]
    public void TextTypesInThenTheFirstPressCompletesAndTheSecondCloses()
    {
        Start();
        // After 0.1 s the text is still typing: TextBeeline is set and only 1 to 4 characters are
        // shown. Assert.StartsWith takes the expected start first, so this checks that the full
        // text begins with the partial text.
        Do("tap DoorClose", "wait 0.1");
        Assert.True(GM.toolB.TextBeeline);
        Assert.StartsWith(GM.toolB.Text.text, "開かないわ");
        Assert.InRange(GM.toolB.Text.text.Length, 1, 4);
        // The first TextUnDisp completes the text without closing it. The second closes it, which
        // sets Line to -1 and shows LeftBtn again.
        Do("press NGUIManager.TextUnDisp");
        Assert.Equal("開かないわ", GM.toolB.Text.text);
        Assert.Equal(7, Line);
        Do("press NGUIManager.TextUnDisp");
        Assert.Equal(-1, Line);
        Assert.True(GM.toolB.LeftBtn.activeSelf);
    }

    [Fact]
    public void SpeakersAndPortraitsFollowTheFormOfTheLine()
    {
        Start();
        var ui = Singleton<NGUIManager>.Instance;
        var names = GM.toolB.NameText;
        var charas = GM.toolB.Chara;
        // With two arguments, speaker 0's name shows without a portrait. With (8, 1, 2, 4),
        // speaker 1's name and portrait show with chara1_body2 and chara1_face4, so the last two
        // numbers choose the body and face.
        ui.TextDisp(19, 0);
        Assert.True(names[0].gameObject.activeSelf);
        Assert.False(charas[0].gameObject.activeSelf);
        ui.TextDisp(8, 1, 2, 4);
        Assert.False(names[0].gameObject.activeSelf);
        Assert.True(names[1].gameObject.activeSelf);
        Assert.True(charas[1].gameObject.activeSelf);
        var body = (UI2DSprite)Kit.Get(charas[1], "Chara");
        var face = (UI2DSprite)Kit.Get(charas[1], "Face");
        Assert.Equal("chara1_body2", body.sprite2D.name);
        Assert.Equal("chara1_face4", face.sprite2D.name);
        // In the form with a trailing side, Right lights speaker 1 (portrait White) and darkens
        // portrait 0 (Black). Left lights name 0 and turns portrait 1's body and face Black.
        ui.TextDisp(9, 0, 0, 1, 1, 2, 7, "Right");
        Assert.True(names[1].gameObject.activeSelf);
        Assert.False(names[0].gameObject.activeSelf);
        Assert.Equal(charas[1].White, body.color);
        Assert.Equal(charas[0].Black, ((UI2DSprite)Kit.Get(charas[0], "Chara")).color);
        ui.TextDisp(9, 0, 0, 1, 1, 2, 7, "Left");
        Assert.True(names[0].gameObject.activeSelf);
        Assert.Equal(charas[1].Black, body.color);
        Assert.Equal(charas[1].Black, face.color);
    }

    [Fact]
    public void ItemIsPickedUpLockedUntilItsLinesCloseThenSelectedExaminedAndDeselected()
    {
        Start();
        Room(5);
        Do("tap Item0");
        Assert.Equal("item_sheet_s", GM.toolT.ItemBox[0].spriteName);
        Assert.True(GM.toolT.ItemBox[0].enabled);
        Assert.Equal("item_sheet_s", ItemCloseUp);
        Assert.Equal(34, Line);
        Assert.False(GM.toolT.UseItemBox[0].collider2D.enabled);
        Player.Run("press NGUIManager.UseItem ItemBox0");
        Assert.True(Reported("NGUIManager.UseItem ItemBox0 can't be pressed now"));
        Assert.False(GM.toolT.ItemPushFlg[0]);
        // The pickup has two lines, 34 and 35. Only the second Close clears the close-up and
        // re-enables the slot.
        Close();
        Assert.Equal("item_sheet_s", ItemCloseUp);
        Assert.Equal(35, Line);
        Close();
        Assert.True(GM.toolT.UseItemBox[0].collider2D.enabled);
        Assert.Null(ItemCloseUp);
        // Three presses cycle the slot: the first selects it (item_box_on), the second examines it
        // (ItemUpFlg and the close-up), and the third deselects it (item_box_off).
        Do("press NGUIManager.UseItem ItemBox0");
        Assert.True(GM.toolT.ItemPushFlg[0]);
        Assert.Equal("item_box_on", GM.toolT.UseItemBox[0].spriteName);
        Do("press NGUIManager.UseItem ItemBox0");
        Assert.True(GM.toolT.ItemUpFlg[0]);
        Assert.Equal("item_sheet_s", ItemCloseUp);
        Do("press NGUIManager.UseItem ItemBox0");
        Assert.False(GM.toolT.ItemPushFlg[0]);
        Assert.Equal("item_box_off", GM.toolT.UseItemBox[0].spriteName);
    }

    [Fact]
    public void PressingAnotherSlotResetsTheOthersAndDeletingEmptiesTheSlot()
    {
        Start();
        var ui = Singleton<NGUIManager>.Instance;
        // ItemGet fills the first free slot, so item_a_s goes to slot 0 and item_b_s to slot 1.
        ui.ItemGet("item_a_s");
        ui.ItemGet("item_b_s");
        Assert.Equal("item_b_s", GM.toolT.ItemBox[1].spriteName);
        // Selecting and examining slot 0 and then pressing slot 1 clears both of slot 0's flags
        // and restores its off sprite.
        Do("press NGUIManager.UseItem ItemBox0", "press NGUIManager.UseItem ItemBox0", "press NGUIManager.UseItem ItemBox1");
        Assert.False(GM.toolT.ItemPushFlg[0]);
        Assert.False(GM.toolT.ItemUpFlg[0]);
        Assert.Equal("item_box_off", GM.toolT.UseItemBox[0].spriteName);
        Assert.True(GM.toolT.ItemPushFlg[1]);
        // ItemDelete empties slot 1 and clears its selection, and the next ItemGet reuses that
        // slot.
        ui.ItemDelete("item_b_s");
        Assert.False(GM.toolT.ItemBox[1].enabled);
        Assert.False(GM.toolT.ItemPushFlg[1]);
        ui.ItemGet("item_c_s");
        Assert.Equal("item_c_s", GM.toolT.ItemBox[1].spriteName);
    }

    [Fact]
    public void SheetUsedOnTheWallShowsTheHintAndClosingTheItemReturnsToTheWall()
    {
        Start();
        Room(5);
        Do("tap Item0");
        Close();
        Close();
        Do("press NGUIManager.StageArrow LeftBtn", "press NGUIManager.StageArrow LeftBtn", "tap WallHint");
        Assert.Equal(36, Line);
        Assert.Equal("WallHint", CloseUp);
        // Examining the sheet replaces the WallHint close-up. GimmicItemUnDisp then brings the
        // wall close-up back instead of closing everything.
        Do("press NGUIManager.UseItem ItemBox0", "press NGUIManager.UseItem ItemBox0");
        Assert.Equal("item_sheet_s", ItemCloseUp);
        Assert.Null(CloseUp);
        Do("press NGUIManager.GimmicItemUnDisp");
        Assert.Null(ItemCloseUp);
        Assert.Equal("WallHint", CloseUp);
        Do("press NGUIManager.UseItem ItemBox0", "tap Hint");
        Assert.Equal(37, Line);
        Assert.True(Obj("HintSheet0").GetComponent<SpriteRenderer>().enabled);
        Assert.False(GM.toolT.ItemBox[0].enabled);
    }

    [Fact]
    public void ClockLinesOpenTheClockCloseUp()
    {
        Start();
        Room(2);
        Do("tap Clock");
        Assert.Equal(38, Line);
        Close();
        Assert.Equal("Clock", CloseUp);
        Assert.Equal(39, Line);
        Close();
        Assert.Null(CloseUp);
    }

    [Fact]
    public void MenuSwapsTheBannersAndMayShowTheMenuInterstitial()
    {
        // With the rate at 100, the menu reports the interstitial named by the second
        // interstitialmode entry. Opening the menu removes both named banners from
        // AdManager.Banners, and closing it puts them back.
        Start("interstitialmenurate 100", "interstitialmode nend,goodad");
        Do("press NGUIManager.MenuDisp");
        Assert.True(Obj("Menu").activeSelf);
        Assert.True(Obj("MenuCollider").activeSelf);
        Assert.True(Reported("ad: goodad interstitial"));
        Assert.DoesNotContain("下段バナー", Singleton<AdManager>.Instance.Banners);
        Assert.DoesNotContain("上段バナー", Singleton<AdManager>.Instance.Banners);
        Do("press NGUIManager.MenuUnDisp");
        Assert.False(Obj("Menu").activeSelf);
        Assert.Contains("下段バナー", Singleton<AdManager>.Instance.Banners);
        Assert.Contains("上段バナー", Singleton<AdManager>.Instance.Banners);
    }

    [Fact]
    public void MenuInterstitialNeedsTheRateAdsOnAndAMode()
    {
        // Each reload changes one condition, and each of these blocks the interstitial: rate 0,
        // adenable adoff, or a mode with only one entry. Only the last setup, with rate 100, ads
        // not switched off and two entries, reports the second entry's interstitial.
        Start("interstitialmenurate 0", "interstitialmode nend,nend");
        Do("press NGUIManager.MenuDisp");
        Assert.False(Reported("ad: nend interstitial"));
        Start("interstitialmenurate 100", "interstitialmode nend,nend", "adenable adoff");
        Do("press NGUIManager.MenuDisp");
        Assert.False(Reported("ad: nend interstitial"));
        Start("interstitialmenurate 100", "interstitialmode nend", "adenable adon");
        Do("press NGUIManager.MenuDisp");
        Assert.False(Reported("ad: nend interstitial"));
        Start("interstitialmenurate 100", "interstitialmode goodad,nend");
        Do("press NGUIManager.MenuDisp");
        Assert.True(Reported("ad: nend interstitial"));
    }

    [Fact]
    public void HintLoadsTheStagePageAndShowingItHidesTheBannerAndPostsTheHash()
    {
        // Loading the stage already points the hint web view at a page whose query carries os,
        // stage 4 and the adenable value, with a top margin of 136.
        Start("hash abc", "adenable adoff");
        Assert.True(Reported("web view loads http://127.0.0.1//hint.php?os=android&stage=4&adenable=adoff"));
        Assert.True(Reported("web view margins 0,136,0,0"));
        // HintShow(4) is called directly. Opening the hint then shows the view and the hint panel,
        // hides MenuCloseBtn, reports the bottom banner hidden twice and posts the saved hash.
        Obj("HintView").GetComponent<AdWebViewHint>().HintShow(4);
        Do("press NGUIManager.MenuDisp", "press NGUIManager.HintDisp");
        // Assert.Single also checks that exactly one webViewObjectHint exists.
        var view = Assert.Single(Engine.AllObjects(), g => g.name == "webViewObjectHint").GetComponent<WebViewObject>();
        Assert.True(view.visible);
        Assert.True(Obj("HintPanel").activeSelf);
        Assert.True(Obj("HintCollider").activeSelf);
        Assert.False(Obj("MenuCloseBtn").activeSelf);
        Assert.Equal(2, Count("ad: banner hidden 下段バナー"));
        Assert.True(Reported("post http://127.0.0.1/hint_update.php hash=abc&os=1"));
        Assert.True(Reported("web view shown"));
        // HintUnDisp turns HintCollider off, brings MenuCloseBtn back, restores the bottom banner
        // and hides the view.
        Do("press NGUIManager.HintUnDisp");
        Assert.False(Obj("HintCollider").activeSelf);
        Assert.True(Obj("MenuCloseBtn").activeSelf);
        Assert.Contains("下段バナー", Singleton<AdManager>.Instance.Banners);
        Assert.True(Reported("web view hidden"));
    }

    [Fact]
    public void HintInACloseUpSwapsTheCloseUpBanner()
    {
        Start();
        // Inside the DoorTenkey close-up, the hint hides the close-up banner instead. It is
        // reported twice and restored when the hint closes.
        Do("tap DoorTenkey", "press NGUIManager.MenuDisp", "press NGUIManager.HintDisp");
        Assert.Equal(2, Count("ad: banner hidden アップ画面バナー"));
        Do("press NGUIManager.HintUnDisp");
        Assert.Contains("アップ画面バナー", Singleton<AdManager>.Instance.Banners);
    }

    private static void Clear()
    {
        Do("tap DoorTenkey", "tap TenkeyBtnR", "tap TenkeyBtnT", "tap TenkeyBtnL", "tap TenkeyBtnT", "tap TenkeyBtnR", "tap OkBtn");
        Assert.Equal(5, Line);
        Close();
        Do("tap DoorOpen");
    }

    [Fact]
    public void StageFourIsClearedByTheArrowCode()
    {
        Start();
        Clear();
        // FeadCollider turns on at once, but nothing is saved yet. By 1.6 s, ClearStageNo is 4,
        // ClearStage_4 is clear and the log post is reported, while the popup is still hidden.
        Assert.True(Obj("FeadCollider").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("ClearStageNo"));
        Do("wait 1.6");
        Assert.Equal(4, PlayerPrefs.GetInt("ClearStageNo"));
        Assert.Equal("clear", PlayerPrefs.GetString("ClearStage_4"));
        Assert.True(Reported("post http://127.0.0.1/log.php clearstage=4"));
        Assert.False(Obj("ClearPopup").activeSelf);
        // Within another 0.5 s, the rectangle ad is reported, AdManager.Banners is empty and
        // ClearPopup is shown.
        Do("wait 0.5");
        Assert.True(Reported("ad: rectangle クリア"));
        Assert.Empty(Singleton<AdManager>.Instance.Banners);
        Assert.True(Obj("ClearPopup").activeSelf);
    }

    [Fact]
    public void WithoutAnAdManagerTheClearStillShowsThePopup()
    {
        Start();
        // With the AdManager object destroyed, the clear must still reach ClearPopup and turn
        // FeadBG off.
        Object.Destroy(Obj("AdManager"));
        Clear();
        Do("wait 2.5");
        Assert.True(Obj("ClearPopup").activeSelf);
        Assert.False(Obj("FeadBG").activeSelf);
    }

    [Fact]
    public void ClearNeverLowersTheSavedStageAndNeedsAdsOnForTheRectangle()
    {
        // A saved 9 is kept rather than lowered to 4, yet ClearStage_4 is still written. With
        // adenable adoff no rectangle is reported, but the popup still shows.
        Start("ClearStageNo 9", "adenable adoff");
        Clear();
        Do("wait 2.5");
        Assert.Equal(9, PlayerPrefs.GetInt("ClearStageNo"));
        Assert.Equal("clear", PlayerPrefs.GetString("ClearStage_4"));
        Assert.False(Reported("ad: rectangle クリア"));
        Assert.True(Obj("ClearPopup").activeSelf);
    }

    [Theory]
    [InlineData("SceneHome", "Title")]
    [InlineData("SceneSelect", "StageSelect")]
    [InlineData("SceneRetry", "st4")]
    [InlineData("SceneNext", "st5")]
    public void ClearPopupButtonsFadeToTheirScene(string button, string scene)
    {
        Start();
        Clear();
        // Each popup button turns SceneFead on and loads its scene 0.5 s later. SceneRetry reloads
        // st4, so its scene report counts two: one from Start and one from the retry.
        Do("wait 2.5", "press NGUIManager." + button);
        Assert.True(Obj("SceneFead").activeSelf);
        Do("wait 0.5");
        Assert.Equal(scene, Application.loadedLevelName);
        Assert.Equal(scene == "st4" ? 2 : 1, Count("scene: " + scene));
    }

    [Fact]
    public void WrongCodeGivesLineSixAndTheNextKeyLineFour()
    {
        Start();
        Do("tap DoorTenkey", "tap TenkeyBtnR", "tap TenkeyBtnT", "tap TenkeyBtnL", "tap TenkeyBtnT", "tap TenkeyBtnB", "tap OkBtn");
        Assert.Equal(6, Line);
        Assert.True(Obj("Lamp0").activeSelf);
        Do("tap TenkeyBtnR");
        Assert.Equal(4, Line);
    }

    [Fact]
    public void ASixthPressRestartsTheEntry()
    {
        Start();
        Do("tap DoorTenkey", "tap TenkeyBtnB", "tap TenkeyBtnR", "tap TenkeyBtnT", "tap TenkeyBtnL", "tap TenkeyBtnT", "tap TenkeyBtnR",
            "tap TenkeyBtnT", "tap TenkeyBtnL", "tap TenkeyBtnT", "tap TenkeyBtnR", "tap OkBtn");
        Assert.Equal(5, Line);
        Assert.True(Obj("Lamp1").activeSelf);
    }

    [Fact]
    public void ShareAndSupportButtonsOpenTheirPages()
    {
        // One menu visit presses four buttons. The report mail subject is URL-escaped with +
        // turned into %20 and the version appended, and the share text is escaped without that
        // swap.
        Start("lineurl http://x.example/", "reviewurl market://review");
        Do("press NGUIManager.MenuDisp", "press NGUIManager.BtnReportPush", "press NGUIManager.MoreAppBtnPush", "press NGUIManager.BtnLinePush", "press NGUIManager.ReviewPush");
        Assert.True(Reported("open URL mailto:support@studio.example?subject=" + WWW.EscapeURL("謎解き探偵：不具合報告").Replace("+", "%20") + "ver101"));
        Assert.True(Reported("ad: more apps"));
        Assert.True(Reported("open URL http://line.me/R/msg/text/?" + WWW.EscapeURL("『謎解き探偵』→http://x.example/")));
        // The review button saves Fin to ReviewFin and opens the reviewurl preference.
        Assert.Equal("Fin", PlayerPrefs.GetString("ReviewFin"));
        Assert.True(Reported("open URL market://review"));
    }

    [Fact]
    public void BackFromTheBackgroundShowsTheFirstModeInterstitial()
    {
        Start("interstitialmode nend,goodad");
        // On resume, the first interstitialmode entry is shown. With adenable adoff, nothing is
        // reported for the first entry.
        Do("pause", "resume");
        Assert.True(Reported("ad: nend interstitial"));
        Start("interstitialmode goodad,nend", "adenable adoff");
        Do("pause", "resume");
        Assert.False(Reported("ad: goodad interstitial"));
    }

    [Fact]
    public void ChapterCutInShowsTheChapterThenGoesAndTheStageNumberShows()
    {
        Load("st4");
        Do("wait 1");
        // At 1 s, the cut-in shows the chapter label and a single digit for stage 4, with StageNo1
        // hidden. By 2.5 s, both Cutin and CutinCollider are gone.
        Assert.Equal("第四章", Obj("CutinLabel").GetComponent<UILabel>().text);
        Assert.Equal("4", Obj("StageNo0").GetComponent<UISprite>().spriteName);
        Assert.False(Obj("StageNo1").activeSelf);
        Do("wait 1.5");
        Assert.Null(Player.Find("Cutin"));
        Assert.Null(Player.Find("CutinCollider"));
    }

    [Fact]
    public void TutorialPagesFlipBothWaysAndClose()
    {
        Start();
        // Left from page 0 wraps to page 2, and two right presses go 2 → 0 → 1, so the tutorial
        // has three pages.
        Do("press NGUITutorial.ArrowBtnPush LeftBtn");
        Assert.True(Obj("TutorialPage2").activeSelf);
        Assert.False(Obj("TutorialPage0").activeSelf);
        Do("press NGUITutorial.ArrowBtnPush RightBtn", "press NGUITutorial.ArrowBtnPush RightBtn");
        Assert.True(Obj("TutorialPage1").activeSelf);
        Do("press NGUITutorial.Close");
        Assert.False(Obj("Tutorial").activeSelf);
    }

    [Fact]
    public void PressedButtonsTweenSwapTheirSpriteAndTheLabelFollows()
    {
        Start();
        Do("tap DoorTenkey", "tap TenkeyBtnR");
        // A tapped key grows past scale 1 and is back at exactly 1 after 0.2 s.
        Assert.True(Obj("TenkeyBtnR").transform.localScale.x > 1);
        Do("wait 0.2");
        Assert.Equal(1, Obj("TenkeyBtnR").transform.localScale.x);
        var ok = Obj("OkBtn");
        Assert.Equal(ok.transform.position, Obj("OkLabel").transform.position);
        // The mouse is driven one frame at a time: moving over OkBtn, holding shows OkBtn_down,
        // and releasing restores OkBtn. OkLabel shares the button's position.
        Engine.MousePosition = ok.transform.position;
        Engine.Frame();
        Engine.MouseHeld = true;
        Engine.Frame();
        Assert.Equal("OkBtn_down", ok.GetComponent<SpriteRenderer>().sprite.name);
        Engine.MouseHeld = false;
        Engine.Frame();
        Assert.Equal("OkBtn", ok.GetComponent<SpriteRenderer>().sprite.name);
    }
}
