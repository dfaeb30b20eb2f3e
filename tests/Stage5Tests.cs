using UnityEngine;
using Xunit;

// Stage 5: the box's colour keypad (R, B, P, O), the penlight, the light, the key, the door; the Ferris wheel hint.
public class Stage5Tests : Play
{
    /// <summary>
    /// Presses the arrow that many times, with no wait between presses.
    /// </summary>
    private static void Room(string arrow, int steps)
    {
        for (int i = 0; i < steps; i++)
            Do("press NGUIManager.StageArrow " + arrow);
    }

    private static void Keypad(params string[] colours)
    {
        Load("st5");
        Do("wait 2.5");
        Room("RightBtn", 3);
        Do("tap BoxTenkeyUp", "tap BoxTenkey");
        foreach (var c in colours)
            Do("tap TenkeyBtn" + c);
    }

    /// <summary>From the opened box's room: the penlight from the drawer bottom, then back.</summary>
    private static void Penlight()
    {
        Room("LeftBtn", 2);
        Do("tap DrawerShelf", "tap DrawerBottom", "tap Item1");
        Assert.Equal(40, Line);
        Close();
        Assert.Equal(41, Line);
        Close();
        Room("RightBtn", 2);
    }

    [Fact]
    public void TheColourCodeOpensTheBoxWhoseKeyOpensTheDoor()
    {
        Keypad("R", "B", "P", "O");
        Assert.Equal(5, Line);
        // The box shows as open 1.8 seconds after the correct code.
        Do("wait 1.8");
        Assert.True(Obj("BoxOpen").activeSelf);
        Close();
        Penlight();
        // ItemBox0 holds the penlight here, since the code needs no item.
        Do("press NGUIManager.UseItem ItemBox0", "tap BoxTenkeyUp", "tap Light", "tap Item2");
        Assert.Equal(16, Line);
        Close();
        Close();
        Room("LeftBtn", 3);
        KeyOpensTheDoor(5, "ItemBox0");
    }

    [Fact]
    public void AWrongOrderIsJudgedOnTheFourthPressAndStartsOver()
    {
        Keypad("R", "B", "O");
        Assert.Equal(4, Line);
        Do("tap TenkeyBtnP");
        Assert.Equal(6, Line);
        Do("tap TenkeyBtnR");
        Assert.Equal(4, Line);
        Do("tap TenkeyBtnB", "tap TenkeyBtnP", "tap TenkeyBtnO");
        Assert.Equal(5, Line);
    }

    [Fact]
    public void TheKeypadsTextAndCloseButtonGoBackToTheBox()
    {
        Keypad();
        // Closing the keypad with nothing entered goes back to BoxTenkeyUp, which is also GM's
        // GimmicName.
        Close();
        Assert.Equal("BoxTenkeyUp", CloseUp);
        Assert.Equal("BoxTenkeyUp", GM.GimmicName);
        Do("press NGUIManager.GimmicUnDisp");
        Penlight();
        // An item examined in the keypad view and closed leaves the keypad with its close button.
        Do("tap BoxTenkeyUp", "tap BoxTenkey", "press NGUIManager.UseItem ItemBox0", "press NGUIManager.UseItem ItemBox0",
            "press NGUIManager.GimmicItemUnDisp");
        // Closing the item close-up opened from the keypad leaves CloseUp at BoxTenkey with
        // UpCloseBtn shown; GimmicUnDisp then steps back one view to BoxTenkeyUp.
        Assert.Equal("BoxTenkey", CloseUp);
        Assert.True(GM.toolB.UpCloseBtn.activeSelf);
        Do("press NGUIManager.GimmicUnDisp");
        Assert.Equal("BoxTenkeyUp", CloseUp);
    }

    [Fact]
    public void TheLightWantsThePenlightAndTheDoorTheKey()
    {
        Keypad("R", "B", "P", "O");
        Do("wait 1.8", "tap Light");
        // Without the penlight selected, tapping Light does not make the key tappable.
        Assert.False(Obj("Item2").GetComponent<Collider2D>().enabled);
        Close();
        Room("RightBtn", 3);
        Do("tap DoorClose");
        Assert.Equal(7, Line);
        Assert.False(Obj("DoorOpen").activeSelf);
    }

    [Fact]
    public void TheWheelSetOnTheWallTurnsItsCars()
    {
        Load("st5");
        Do("wait 2.5");
        Room("LeftBtn", 2);
        Do("tap Item0");
        Assert.Equal(42, Line);
        Close();
        Assert.Equal(43, Line);
        Close();
        Room("LeftBtn", 2);
        Do("tap Ferris");
        Assert.Equal(44, Line);
        // Tapping FerrisNum with nothing selected does not show the wheel. With slot 0 selected it
        // does, and the slot is emptied.
        Do("tap FerrisNum");
        Assert.False(Obj("Ferriss").activeSelf);
        Do("press NGUIManager.UseItem ItemBox0", "tap FerrisNum");
        Assert.True(Obj("Ferriss").activeSelf);
        Assert.False(GM.toolT.ItemBox[0].enabled);
        Vector3 car0 = Obj("FerrisCar0").transform.localPosition, car1 = Obj("FerrisCar1").transform.localPosition;
        // One tap on FerrisCircle0 moves car 0 to where car 1 was.
        Do("tap FerrisCircle0");
        Assert.Equal(car1, Obj("FerrisCar0").transform.localPosition);
        Do("press NGUIManager.GimmicUnDisp", "tap Ferris");
        Assert.Equal(-1, Line);
    }
}
