// Stage 15: the door keypad (1, 2, 9, 5); candle, bird, hammer, hole and the box poured by a tilt.
using UnityEngine;
using Xunit;

public class Stage15Tests : Play
{
    private static void Start()
    {
        Load("st15");
        Do("wait 2.5");
    }

    private static void Keys(string digits)
    {
        foreach (char c in digits)
            Do("tap TenkeyBtn" + c);
        Do("tap OkBtn");
    }

    [Fact]
    public void TheCodeOpensTheDoor()
    {
        Start();
        Do("tap DoorTenkey");
        Assert.Equal(4, Line);
        Keys("1295");
        Assert.Equal(5, Line);
        Assert.True(Obj("DoorOpen").activeSelf);
        Close();
        ClearsThroughTheDoor(15);
    }

    [Fact]
    public void AShortOrWrongCodeGivesLineSix()
    {
        Start();
        Do("tap DoorTenkey");
        Keys("129");
        Assert.Equal(6, Line);
        Keys("1296");
        Assert.Equal(6, Line);
        // The failed entry leaves Num with no children, so the next code starts empty.
        Assert.Equal(0, Obj("Num").transform.childCount);
        Assert.False(Obj("DoorOpen").activeSelf);
    }

    [Fact]
    public void TheBoxPoursOnlyWhileItsCloseUpIsOpen()
    {
        Start();
        Do("press NGUIManager.StageArrow RightBtn", "tap Item0");
        Assert.Equal(190, Line);
        Close();
        Close();
        Do("tap DrawerShelf", "tap Drawer1", "tap Item1");
        Assert.Equal(188, Line);
        Close();
        Close();
        Do("press NGUIManager.StageArrow RightBtn", "tap Bird0");
        Assert.Equal(192, Line);
        Close();
        Do("press NGUIManager.UseItem ItemBox0", "tap Bird0", "wait 1.1", "press NGUIManager.StageArrow RightBtn",
            "press NGUIManager.UseItem ItemBox1", "tap Hole", "tap Item2");
        Assert.Equal(193, Line);
        Close();
        Close();
        Do("press NGUIManager.UseItem ItemBox0", "press NGUIManager.UseItem ItemBox0", "tap BoxCover", "press NGUIManager.GimmicItemUnDisp",
            "tilt 1", "wait 2");
        // Tilt 1 held for 2 s after the close-up was closed leaves the box unchanged.
        Assert.Equal("item_box1_s", GM.toolT.ItemBox[0].spriteName);
        Do("tilt 0", "press NGUIManager.UseItem ItemBox0", "press NGUIManager.UseItem ItemBox0", "tilt 0.75");
        // With the close-up reopened, tilt 0.75 is still not enough; 0.8 held for 1.6 s pours it,
        // and the close-up shows the new sprite.
        Assert.Equal("item_box1_s", GM.toolT.ItemBox[0].spriteName);
        Do("tilt 0.8", "wait 1.6");
        Assert.Equal("item_box2_s", GM.toolT.ItemBox[0].spriteName);
        Assert.Equal("item_box2_s", ItemCloseUp);
    }
}
