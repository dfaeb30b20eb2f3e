// Stage 8 played: the white arrow shows the painting's colours, the ship coloured (2, 4, 3) gives the red arrow, which frees the key.
using UnityEngine;
using Xunit;

public class Stage8Tests : Play
{
    private static void Start()
    {
        Load("st8");
        Do("wait 2.5");
    }

    /// <summary>Opens the ship from the room beside it and taps its parts.</summary>
    private static void Ship(int top, int center, int bottom)
    {
        Do("press NGUIManager.StageArrow RightBtn", "tap PictureShip");
        Assert.Equal(155, Line);
        // Taps go top first, then center, then bottom. For (2, 4, 3), i = 0–1 taps ShipTop, i =
        // 2–5 taps ShipCenter, and i = 6–8 taps ShipBottom, nine taps in all.
        for (int i = 0; i < top + center + bottom; i++)
            Do(i < top ? "tap ShipTop" : i < top + center ? "tap ShipCenter" : "tap ShipBottom");
        // Right after the last tap no Line is shown and PictureShip stays open. The 0.6 s wait
        // gives the result time to appear.
        Assert.Equal(-1, Line);
        Assert.Equal("PictureShip", CloseUp);
        Do("wait 0.6");
    }

    [Fact]
    public void ArrowsAndShipColoursFreeTheKeyThatOpensTheDoor()
    {
        Start();
        Do("press NGUIManager.StageArrow LeftBtn", "press NGUIManager.StageArrow LeftBtn", "tap Vent1", "tap VentCover1", "tap Item0");
        Assert.Equal(149, Line);
        Close();
        Close();
        Do("press NGUIManager.UseItem ItemBox0", "press NGUIManager.StageArrow LeftBtn", "press NGUIManager.StageArrow LeftBtn", "tap PictureArrow");
        Assert.Equal(153, Line);
        Do("tap PictureArrowUp", "wait 1.1");
        Assert.Equal(154, Line);
        Close();
        Ship(2, 4, 3);
        Assert.Equal(5, Line);
        Do("tap Item1");
        Assert.Equal(151, Line);
        Close();
        Close();
        Do("press NGUIManager.UseItem ItemBox0", "press NGUIManager.StageArrow LeftBtn", "tap PictureArrow");
        Assert.Equal(154, Line);
        Do("tap PictureArrowUp", "wait 1.1");
        Assert.Equal(157, Line);
        Do("tap Item2");
        Assert.Equal(16, Line);
        Close();
        Close();
        // The key goes from slot 0 to the door, two rooms left of PictureArrow.
        KeyOpensTheDoor(8, "ItemBox0", "press NGUIManager.StageArrow LeftBtn", "press NGUIManager.StageArrow LeftBtn");
    }

    [Fact]
    public void APartPastItsColourKeepsTheShipShutAndSixTapsWrapToWhite()
    {
        Start();
        Do("press NGUIManager.StageArrow RightBtn", "press NGUIManager.StageArrow RightBtn");
        // Three top taps are one past the top's colour, so after the wait no Line is shown and
        // Item1's collider stays off.
        Ship(3, 4, 3);
        Assert.Equal(-1, Line);
        Assert.False(Obj("Item1").GetComponent<Collider2D>().enabled);
        // Five more top taps make eight. Since six taps wrap back to white, 8 mod 6 = 2 matches
        // the winning top, and Item1 becomes tappable.
        Do("tap ShipTop", "tap ShipTop", "tap ShipTop", "tap ShipTop", "tap ShipTop", "wait 0.6");
        Assert.Equal(5, Line);
        Assert.True(Obj("Item1").GetComponent<Collider2D>().enabled);
        Close();
        Assert.True(Obj("ItemBox0").GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void WithoutTheirItemsThePaintingDoesNothingAndTheDoorGivesLine7()
    {
        Start();
        Do("press NGUIManager.StageArrow RightBtn", "press NGUIManager.StageArrow RightBtn", "tap PictureArrow", "tap PictureArrowUp", "wait 1.1");
        Assert.Equal(153, Line);
        Assert.False(Obj("ArrowWhite1").GetComponent<SpriteRenderer>().enabled);
        Close();
        Do("press NGUIManager.StageArrow LeftBtn", "press NGUIManager.StageArrow LeftBtn", "tap DoorClose");
        Assert.Equal(7, Line);
    }
}
