// Stage 1 played: the opening, the deduction puzzle, the letter, the tutorial, the rubble, the key and the door.
using UnityEngine;
using Xunit;

public class Stage1Tests : Play
{
    /// <summary>
    /// Asserts that each message from from to to shows in turn, closing each one; a skipped or
    /// extra message fails at the first mismatch.
    /// </summary>
    private static void Lines(int from, int to)
    {
        for (int n = from; n <= to; n++)
        {
            Assert.Equal(n, Line);
            Close();
        }
    }

    /// <summary>
    /// Reads the third NameText label, which the tests compare with the speaker names expected at
    /// given messages.
    /// </summary>
    private static string Speaker
    {
        get { return GM.toolB.NameText[2].text; }
    }

    /// <summary>From the start to the puzzle, the first drop and the two instruction steps done.</summary>
    private static void ToThePuzzle()
    {
        Load("st1");
        Do("wait 3.2");
        Lines(56, 66);
        Assert.Equal("テレビ", Speaker);
        Lines(67, 82);
        Assert.Equal("宅配人", Speaker);
        Lines(83, 86);
        // Dragging Pro0 to 80, 700 drops it on the first slot, the same spot Arrange uses for i =
        // 0.
        Do("wait 2.2", "drag Pro0 80 700", "tap Logo1", "tap Logo2", "wait 0.6");
    }

    /// <summary>Drops the pieces given on slots Col0.. in turn.</summary>
    private static void Arrange(params int[] pieces)
    {
        // Slot i sits at x = 80 + 160 * i, y = 700, so four pieces land at 80, 240, 400 and 560.
        for (int i = 0; i < pieces.Length; i++)
            Do("drag Pro" + pieces[i] + " " + (80 + 160 * i) + " 700");
    }

    /// <summary>The right answer, the story after it, the letter and the tutorial, closed.</summary>
    private static void ToTheRoom()
    {
        ToThePuzzle();
        // The order 4, 1, 2, 0 leads to messages 87 to 90 and then 93; the wrong order in the
        // second test goes 87, 88, 91, 92.
        Arrange(4, 1, 2, 0);
        Do("tap CoffeeOkBtn", "wait 1.1");
        Lines(87, 90);
        Lines(93, 99);
        // The letter is paged and closed through GM_St1 before message 100 shows.
        Do("press GM_St1.LetterNext", "press GM_St1.LetterTextClose");
        Lines(100, 107);
        Do("wait 2.1");
        Lines(108, 109);
        Assert.Equal("スピーカー", Speaker);
        Lines(110, 117);
        Do("wait 1.1");
        Lines(118, 144);
        Assert.True(Obj("St1Tuto").activeSelf);
        Do("press GM_St1.TutoArrow RightBtn", "press GM_St1.TutoClose");
        // Once the tutorial closes, the top toolbar shows and the right arrow takes taps.
        Assert.True(Obj("Toolbar_T").activeSelf);
        Assert.True(GM.toolB.RightBtn.GetComponent<Collider2D>().enabled);
    }

    private static void Rubble()
    {
        // The three rubble pieces are tapped in order, with short waits between them, before the
        // key (Item0) is taken.
        Do("tap Gareki0", "wait 0.2", "tap Gareki1", "wait 0.1", "tap Gareki2", "wait 0.15", "tap Item0");
    }

    [Fact]
    public void ClearsFromTheOpeningToTheDoor()
    {
        ToTheRoom();
        Assert.True(Reported("sound 推理"));
        Rubble();
        Assert.Equal("item_key_s", ItemCloseUp);
        Lines(16, 17);
        KeyOpensTheDoor(1, "ItemBox0");
    }

    [Fact]
    public void APieceDraggedAcrossASlotOrOntoAFullOneGoesBackResetEmptiesThemAndAWrongAnswerTakes91And92()
    {
        ToThePuzzle();
        // Dropped at y 900 instead of on the slot row, the piece goes back and slot 1 stays empty.
        Do("drag Pro1 240 900", "wait 0.6");
        Assert.Equal("", ((GM_St1)GM).coffeeclear[1]);
        Arrange(0, 1, 2);
        // Pro3 dropped on the third slot, which is already full, goes back; dropped on the fourth,
        // it fills it. The slots then read 0, 1, 2, 3 and OK is enabled.
        Do("drag Pro3 400 700", "wait 0.6", "drag Pro3 560 700");
        Assert.True(Obj("CoffeeOkBtn").GetComponent<Collider2D>().enabled);
        Assert.Equal(new[] { "0", "1", "2", "3" }, ((GM_St1)GM).coffeeclear);
        Do("tap CoffeeResetBtn", "wait 0.6");
        Assert.False(Obj("CoffeeOkBtn").GetComponent<Collider2D>().enabled);
        Arrange(0, 1, 2, 4);
        Do("tap CoffeeOkBtn", "wait 1.1");
        Lines(87, 88);
        Lines(91, 92);
        Assert.Equal(93, Line);
    }

    [Fact]
    public void RoomWaitsForTheTutorialRubbleGoesInOrderAndTheDoorWantsTheKeySelected()
    {
        Load("st1");
        // Tapping the door during the opening leaves message 56 showing.
        Do("wait 3.2", "tap DoorClose");
        Assert.Equal(56, Line);
        ToTheRoom();
        Do("tap Gareki1", "tap Item0", "wait 0.2");
        // Tapping Gareki1 out of order gives no message and no close-up, and the piece stays at
        // local y 380.
        Assert.Equal(-1, Line);
        Assert.Null(ItemCloseUp);
        Assert.Equal(380, Obj("Gareki1").transform.localPosition.y);
        Rubble();
        Lines(16, 17);
        Do("tap DoorClose");
        // With the key taken but not selected, the door gives message 7 and stays shut.
        Assert.Equal(7, Line);
        Assert.False(Obj("DoorOpen").activeSelf);
    }
}
