/*
 * Plays stage 17. BookAndMatch takes the book and, from its close-up, the unlit match; the tests
 * then move between rooms with Room and use slot 1 on the star and the candle. Lighting the match
 * on the star turns slot 1 to item_match2_s, and only then does the candle light. The candle's
 * fire frees the key (Item3) after a delay, and KeyOpensTheDoor finishes the stage from the door's
 * room.
 */
using UnityEngine;
using Xunit;

// Stage 17: the book, the match lit on the star, the candles that reveal the key, the door.
public class Stage17Tests : Play
{
    // From the start to the book (slot 0) and the unlit match (slot 1), taken in room 0.
    private static void BookAndMatch()
    {
        Load("st17");
        Do("wait 2.5", "tap Item0");
        Assert.Equal(203, Line);
        Close();
        Close();
        Do("press NGUIManager.UseItem ItemBox0", "press NGUIManager.UseItem ItemBox0", "tap Book0", "tap Item1");
        Assert.Equal(201, Line);
        Close();
        Close();
    }

    /// <summary>
    /// Presses the given stage arrow that many times, with a 1.2 second wait after each press.
    /// </summary>
    private static void Room(string arrow, int times)
    {
        for (int i = 0; i < times; i++)
            Do("press NGUIManager.StageArrow " + arrow, "wait 1.2");
    }

    [Fact]
    public void MatchLitOnTheStarLightsTheCandlesAndTheKeyOpensTheDoor()
    {
        BookAndMatch();
        Room("LeftBtn", 2);
        Do("press NGUIManager.UseItem ItemBox1", "tap Poster", "tap Star");
        Assert.Equal(207, Line);
        Assert.Equal("item_match2_s", GM.toolT.ItemBox[1].spriteName);
        Close();
        Room("LeftBtn", 2);
        Do("tap Candle", "press NGUIManager.UseItem ItemBox1", "tap CandleFire", "wait 2.5");
        // At 2.5 seconds the key still can't be tapped; 0.6 seconds more makes it tappable.
        Assert.False(Obj("Item3").GetComponent<Collider2D>().enabled);
        Do("wait 0.6", "tap Item3");
        Assert.Equal(16, Line);
        Close();
        Room("LeftBtn", 2);
        KeyOpensTheDoor(17, "ItemBox1");
        Assert.True(Obj("ClearPopup").activeSelf);
    }

    [Fact]
    public void TheBookFollowsTheRoomAndItsOtherViewAlsoHoldsTheMatch()
    {
        Load("st17");
        Do("wait 2.5", "tap Item0");
        Close();
        Close();
        Room("RightBtn", 1);
        // The book's sprite follows the room: one step right shows item_book2_s, and one step back
        // left shows item_book1_s.
        Assert.Equal("item_book2_s", GM.toolT.ItemBox[0].spriteName);
        Do("press NGUIManager.UseItem ItemBox0", "press NGUIManager.UseItem ItemBox0");
        Assert.Equal("item_book2_s", ItemCloseUp);
        // In this view the match is Item2 inside Book2 rather than Item1, yet it still lands in
        // slot 1 as the unlit match.
        Do("tap Book2", "tap Item2");
        Assert.Equal(201, Line);
        Assert.Equal("item_match_s", GM.toolT.ItemBox[1].spriteName);
        Close();
        Close();
        Room("LeftBtn", 1);
        Assert.Equal("item_book1_s", GM.toolT.ItemBox[0].spriteName);
    }

    [Fact]
    public void OnlyTheLitMatchLightsTheCandleAndOnlyTheKeyOpensTheDoor()
    {
        BookAndMatch();
        Do("tap DoorClose");
        Assert.Equal(7, Line);
        Assert.False(Obj("DoorOpen").activeSelf);
        Close();
        Room("RightBtn", 2);
        Do("tap Candle", "press NGUIManager.UseItem ItemBox1", "tap CandleFire");
        // The unlit match leaves the candle fire's collider on and slot 1's sprite unchanged.
        Assert.True(Obj("CandleFire").GetComponent<Collider2D>().enabled);
        Assert.Equal("item_match_s", GM.toolT.ItemBox[1].spriteName);
    }
}
