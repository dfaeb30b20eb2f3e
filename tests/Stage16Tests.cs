/*
 * Plays stage 16 through the Play harness. ToTheRing takes the coin from the drawer bottom, uses
 * it to pull the box's four nails and opens the ring's close-up; each test then carries on from
 * there or from a fresh load. The ring is worked by tapping RingBtn buttons in the order held in
 * Solution. A correct run changes slot 0's sprite from item_ring1_s to item_ring2_s, and the
 * door's two hollows then take that ring before OK opens the door.
 */
using UnityEngine;
using Xunit;

// Stage 16: the coin, the nailed box, the puzzle ring and the two hollows on the door.
public class Stage16Tests : Play
{
    private static readonly string[] Solution = { "L", "L", "T", "T", "R", "R", "B", "L", "R" };

    // From the start to the puzzle ring examined in its close-up.
    private static void ToTheRing()
    {
        Load("st16");
        Do("wait 2.5", "press NGUIManager.StageArrow RightBtn", "wait 1.2", "tap DrawerShelf", "tap DrawerBottom");
        Assert.Equal(3, Line);
        Do("tap Item0");
        Close();
        Close();
        Do("press NGUIManager.StageArrow RightBtn", "wait 1.2", "tap Box", "press NGUIManager.UseItem ItemBox0");
        Do("tap BoxNail0", "tap BoxNail1", "tap BoxNail2", "tap BoxNail3", "tap BoxObj", "tap Item1");
        Assert.Equal(197, Line);
        Close();
        Close();
        // Pressing the same slot twice opens that item's close-up, and ItemCloseUp then reports
        // its sprite name.
        Do("press NGUIManager.UseItem ItemBox0", "press NGUIManager.UseItem ItemBox0");
        Assert.Equal("item_ring1_s", ItemCloseUp);
    }

    /// <summary>
    /// Taps one RingBtn per mark, in the order given.
    /// </summary>
    private static void Ring(params string[] marks)
    {
        foreach (var m in marks)
            Do("tap RingBtn" + m);
    }

    [Fact]
    public void CoinBoxRingAndHollowsOpenTheDoor()
    {
        ToTheRing();
        Ring(Solution);
        Assert.Equal(200, Line);
        // Slot 0 holds the same item afterwards, but its sprite changes, so the sprite name is
        // what shows the ring was solved.
        Assert.Equal("item_ring2_s", GM.toolT.ItemBox[0].spriteName);
        Close();
        Do("press NGUIManager.StageArrow LeftBtn", "wait 1.2", "press NGUIManager.StageArrow LeftBtn", "wait 1.2");
        Do("tap DoorTenkey", "press NGUIManager.UseItem ItemBox0", "tap Kubomi0", "tap Kubomi1", "tap OkBtn");
        Assert.Equal(5, Line);
        Close();
        ClearsThroughTheDoor(16);
        Assert.True(Obj("ClearPopup").activeSelf);
    }

    [Fact]
    public void ANailWithoutTheCoinGivesLine199()
    {
        Load("st16");
        Do("wait 2.5", "press NGUIManager.StageArrow RightBtn", "press NGUIManager.StageArrow RightBtn", "wait 1.2", "tap Box", "tap BoxNail2");
        Assert.Equal(199, Line);
        // The tapped nail stays in place and BoxObj's collider stays off, so the box cannot be
        // opened.
        Assert.True(Obj("BoxNail2").activeSelf);
        Assert.False(Obj("BoxObj").GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void AWrongRingSequenceGivesLineSixAndStartsAgain()
    {
        ToTheRing();
        Ring("L", "L", "T", "T", "R", "R", "B", "R", "L");
        Assert.Equal(6, Line);
        Assert.Equal("item_ring1_s", GM.toolT.ItemBox[0].spriteName);
        Ring(Solution);
        Assert.Equal(200, Line);
    }

    [Fact]
    public void OkNeedsTheRingInBothHollows()
    {
        ToTheRing();
        Ring(Solution);
        Close();
        Do("press NGUIManager.StageArrow LeftBtn", "wait 1.2", "press NGUIManager.StageArrow LeftBtn", "wait 1.2", "tap DoorTenkey");
        Do("tap Kubomi0");
        // Tapping a hollow with nothing selected shows no ring in it.
        Assert.False(Obj("RingDisp0").GetComponent<SpriteRenderer>().enabled);
        Do("press NGUIManager.UseItem ItemBox0", "tap Kubomi0", "tap OkBtn");
        Assert.Equal(6, Line);
        Assert.False(Obj("DoorOpen").activeSelf);
        // A failed OK leaves the solved ring in slot 0.
        Assert.Equal("item_ring2_s", GM.toolT.ItemBox[0].spriteName);
    }
}
