// Stage 7 played: the flag box (R, R, L, R, L with the last flag held) gives the key; the ladder, cushion and vent pattern.
using UnityEngine;
using Xunit;

public class Stage7Tests : Play
{
    /// <summary>
    /// Presses right room times after the opening wait. A value of 0 stays in the starting room.
    /// </summary>
    private static void Start(int room)
    {
        Load("st7");
        Do("wait 2.5");
        for (int i = 0; i < room; i++)
            Do("press NGUIManager.StageArrow RightBtn");
    }

    /// <summary>Opens the box close-up and raises the first four flags.</summary>
    private static void FourFlags()
    {
        Start(2);
        // These four taps are the first four flags of R, R, L, R, L. Each caller decides how the
        // fifth flag, L, is entered.
        Do("tap Box", "tap BoxBtnR", "tap BoxBtnR", "tap BoxBtnL", "tap BoxBtnR");
    }

    [Fact]
    public void TheFlagCodeOpensTheBoxAndItsKeyTheDoor()
    {
        FourFlags();
        Do("hold BoxBtnL 1.1");
        Assert.Equal(5, Line);
        Do("tap Item1");
        Assert.Equal(16, Line);
        Close();
        Close();
        // The key is in slot 0, and two left presses lead from room 2 back to the door's room.
        KeyOpensTheDoor(7, "ItemBox0", "press NGUIManager.StageArrow LeftBtn", "press NGUIManager.StageArrow LeftBtn");
    }

    [Fact]
    public void ReleasingTheLastFlagEarlyOrAWrongSequenceGivesLine6()
    {
        FourFlags();
        Do("tap BoxBtnL");
        Assert.Equal(6, Line);
        Assert.False(Obj("BoxOpen").activeSelf);
        Do("tap BoxBtnR");
        Assert.Equal(4, Line);
        Do("tap BoxBtnL", "tap BoxBtnL", "tap BoxBtnR", "hold BoxBtnL 1.1");
        Assert.Equal(6, Line);
        Assert.False(Obj("BoxOpen").activeSelf);
    }

    [Fact]
    public void WithoutTheirItemsTheLadderHoleAndTheDoorGiveTheirLines()
    {
        Start(4);
        Do("tap VentDummy");
        Assert.Equal(145, Line);
        Assert.Null(CloseUp);
        Close();
        // From room 4, two right presses wrap past the last room to DoorClose in room 0.
        Do("press NGUIManager.StageArrow RightBtn", "press NGUIManager.StageArrow RightBtn", "tap DoorClose");
        Assert.Equal(7, Line);
    }

    [Fact]
    public void TheLadderReachesTheVentAndThePenlightShowsItsPattern()
    {
        Start(1);
        Do("tap Cushion", "tap Item2");
        Assert.Equal(40, Line);
        Close();
        Close();
        Do("press NGUIManager.StageArrow RightBtn", "press NGUIManager.StageArrow RightBtn", "tap Item0");
        Assert.Equal(146, Line);
        Close();
        Close();
        // Slot 1 is selected before tapping VentDummy, which now opens the Vent1 close-up.
        Do("press NGUIManager.UseItem ItemBox1", "press NGUIManager.StageArrow RightBtn", "tap VentDummy");
        Assert.Equal("Vent1", CloseUp);
        Do("tap VentCover1", "press NGUIManager.UseItem ItemBox0", "tap Vent1up", "wait 0.2");
        Assert.Equal(148, Line);
        Assert.Equal(1, Obj("Vent1Hint").GetComponent<SpriteRenderer>().color.a);
    }
}
