/*
 * Plays stage 3. Keys reloads the stage, enters the digits on the door keypad and taps OK, so each
 * test sees the verdict straight away. The third test walks the room arrows with no waits. It
 * takes the rod, turns it into yarn, joins the magnet to the yarn, and uses the yarn with the
 * magnet on the vase to bring up the metal plate.
 */
using UnityEngine;
using Xunit;

// Stage 3: the door keypad (2, 6, 7, 1) and the rod -> yarn -> magnet -> vase -> metal plate route.
public class Stage3Tests : Play
{
    private static void Keys(params int[] digits)
    {
        Load("st3");
        Do("wait 2.5", "tap DoorTenkey");
        foreach (var d in digits)
            Do("tap TenkeyBtn" + d);
        Do("tap OkBtn");
    }

    /// <summary>
    /// Presses the arrow that many times; no wait follows each press.
    /// </summary>
    private static void Room(string arrow, int steps)
    {
        for (int i = 0; i < steps; i++)
            Do("press NGUIManager.StageArrow " + arrow);
    }

    [Fact]
    public void TheDoorCodeOpensTheDoorAndClears()
    {
        Keys(2, 6, 7, 1);
        Assert.Equal(5, Line);
        Close();
        ClearsThroughTheDoor(3);
    }

    [Fact]
    public void TheRightDigitsInAnotherOrderAreWrong()
    {
        Keys(2, 6, 1, 7);
        Assert.Equal(6, Line);
        Assert.False(Obj("DoorOpen").activeSelf);
        Do("tap TenkeyBtn2");
        Assert.Equal(4, Line);
    }

    [Fact]
    public void TheYarnWithTheMagnetFetchesThePlateFromTheVase()
    {
        Load("st3");
        Do("wait 2.5");
        Room("LeftBtn", 3);
        Do("tap Item0");
        Assert.Equal(29, Line);
        Close();
        Assert.Equal(30, Line);
        Close();
        Do("press NGUIManager.UseItem ItemBox0", "press NGUIManager.UseItem ItemBox0", "tap FishingRod");
        Assert.Equal(31, Line);
        Close();
        Assert.Equal("item_yarn_s", ItemCloseUp);
        Close();
        Room("LeftBtn", 2);
        Do("tap DrawerShelf", "tap Drawer2", "tap Item1");
        Assert.Equal(27, Line);
        // The magnet lands in slot 1 because slot 0 already holds the yarn.
        Assert.Equal("item_magnet_s", GM.toolT.SpriteName[1]);
        Close();
        // The yarn with nothing else selected stays as it is.
        Do("press NGUIManager.UseItem ItemBox0", "press NGUIManager.UseItem ItemBox0", "tap Yarn");
        // Tapping the yarn while its own slot is selected leaves it unchanged. Only with the
        // magnet in slot 1 selected does it become item_yarn_magnet_s, and slot 1 is then emptied.
        Assert.Equal("item_yarn_s", GM.toolT.SpriteName[0]);
        Do("press NGUIManager.UseItem ItemBox1", "tap Yarn");
        Assert.Equal(33, Line);
        Assert.Equal("item_yarn_magnet_s", GM.toolT.SpriteName[0]);
        Assert.False(GM.toolT.ItemBox[1].enabled);
        Close();
        Room("RightBtn", 3);
        Do("tap Vase");
        Assert.Equal(22, Line);
        Close();
        Assert.Equal(23, Line);
        Close();
        Do("press NGUIManager.UseItem ItemBox0", "tap Vase", "tap VaseUp");
        Assert.Equal(25, Line);
        Close();
        Assert.Equal(26, Line);
        Assert.Equal("item_metal_s", ItemCloseUp);
    }
}
