/*
 * Plays stage 19. HandleFitted clears the rubble for the handle and fits it on the faucet. The
 * main test then sets the drawer's three dials, takes the hose, runs the water with the hose
 * selected and lifts the key from the vase. Each dial is a TenkeyBtn whose taps count its digit up
 * and wrap after 9. OK checks all three dials, and wrong values stay on them.
 */
using UnityEngine;
using Xunit;

// Stage 19: the rubble, the faucet handle, the drawer dials 0, 3, 7, the hose, the water, the vase, the key, the door.
public class Stage19Tests : Play
{
    /// <summary>
    /// Presses the arrow that many times, with a 1.2 second wait after each.
    /// </summary>
    private static void Room(string arrow, int times)
    {
        for (int i = 0; i < times; i++)
            Do("press NGUIManager.StageArrow " + arrow, "wait 1.2");
    }

    private static void Dial(int dial, int times)
    {
        for (int i = 0; i < times; i++)
            Do("tap TenkeyBtn" + dial);
    }

    // From the start to the faucet handle fitted, standing in room 2 by the faucet and the vase.
    private static void HandleFitted()
    {
        Load("st19");
        Do("wait 2.5");
        Room("LeftBtn", 3);
        Do("tap GarekiObj", "wait 0.6", "tap Item0");
        Assert.Equal(213, Line);
        Close();
        Close();
        Room("LeftBtn", 1);
        Do("press NGUIManager.UseItem ItemBox0", "tap Faucet");
        Assert.True(Obj("FaucetHandle").GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void HandleHoseAndWaterFloatTheKeyThatOpensTheDoor()
    {
        HandleFitted();
        Room("LeftBtn", 1);
        Do("tap DrawerShelf", "tap Drawer1");
        Assert.Equal("ShelfTenkey", CloseUp);
        // Dial 0 is left at its start value and dials 1 and 2 are tapped to 3 and 7.
        Dial(1, 3);
        Dial(2, 7);
        Do("tap OkBtn", "wait 1.8");
        Assert.Equal(3, Line);
        Assert.Equal("DrawerShelf", CloseUp);
        Do("tap Item1");
        Assert.Equal(212, Line);
        Close();
        Room("RightBtn", 1);
        // The hose is selected when the faucet is tapped. The vase stays untappable at 3.9
        // seconds, and by 4.2 seconds the left arrow is back.
        Do("press NGUIManager.UseItem ItemBox0", "tap Faucet", "wait 3.9");
        Assert.False(Obj("Vase").GetComponent<Collider2D>().enabled);
        Do("wait 0.3");
        Assert.True(GM.toolB.LeftBtn.activeSelf);
        Do("tap Vase", "tap Item2");
        Assert.Equal(16, Line);
        Close();
        Room("LeftBtn", 2);
        KeyOpensTheDoor(19, "ItemBox0");
        Assert.True(Obj("ClearPopup").activeSelf);
    }

    [Fact]
    public void WrongDialsGiveLineSixAndKeepTheirDigitsWhichWrapAtTen()
    {
        Load("st19");
        Do("wait 2.5");
        Room("RightBtn", 1);
        Do("tap DrawerShelf", "tap ShelfTenkey");
        Dial(0, 1);
        Dial(1, 3);
        Dial(2, 7);
        Do("tap OkBtn");
        Assert.Equal(6, Line);
        Assert.True(Obj("Lamp0").activeSelf);
        Dial(0, 9);
        Assert.Equal(4, Line);
        Assert.Equal("0", Obj("Font0").GetComponent<SpriteRenderer>().sprite.name);
        Do("tap OkBtn");
        Assert.Equal(5, Line);
    }

    [Fact]
    public void TheVaseShowsTheKeyOnlyOnceTheWaterHasRun()
    {
        HandleFitted();
        Do("tap Vase");
        Assert.Equal(215, Line);
        Assert.False(Obj("Item2").GetComponent<Collider2D>().enabled);
        Close();
        Assert.True(Obj("Faucet").GetComponent<Collider2D>().enabled);
        Assert.Equal(0, Obj("VaseWater0").GetComponent<SpriteRenderer>().color.a);
    }
}
