// Stage 9 played: the door keypad (0, 8, 3); the memo under the magnifier, the compact and the clock.
using System.Linq;
using UnityEngine;
using Xunit;

public class Stage9Tests : Play
{
    private static void Keypad(params string[] keys)
    {
        Load("st9");
        Do("wait 2.5", "tap DoorTenkey");
        Assert.Equal(4, Line);
        Do(keys.Select(k => "tap " + (k == "OK" ? "OkBtn" : k == "Del" ? "DeleteBtn" : "TenkeyBtn" + k)).ToArray());
    }

    /// <summary>
    /// Reads the displayed digit count as the number of children under Num.
    /// </summary>
    private static int Digits
    {
        get { return Obj("Num").transform.childCount; }
    }

    [Fact]
    public void TheCode083OpensTheDoor()
    {
        Keypad("0", "8", "3", "OK");
        Assert.Equal(5, Line);
        Assert.True(Obj("DoorOpen").activeSelf);
        Close();
        ClearsThroughTheDoor(9);
    }

    [Fact]
    public void AShortOrWrongCodeGivesLine6AndEmptiesTheDisplay()
    {
        Keypad("0", "8", "OK");
        Assert.Equal(6, Line);
        Assert.Equal(0, Digits);
        Do("tap TenkeyBtn0");
        Assert.Equal(4, Line);
        Do("tap TenkeyBtn8", "tap TenkeyBtn4", "tap OkBtn");
        Assert.Equal(6, Line);
        Assert.False(Obj("DoorOpen").activeSelf);
    }

    [Fact]
    public void AFourthDigitIsIgnoredAndDeleteEmptiesTheDisplay()
    {
        // Del removes the 1. Then 0, 8 and 3 fill the three places, and the fourth digit, 4, never
        // reaches the display, so No0, No1 and No2 show 0, 8, 3 and OK opens the door.
        Keypad("1", "Del", "0", "8", "3", "4");
        Assert.Equal(new[] { "0", "8", "3" }, Enumerable.Range(0, 3).Select(i => Obj("Num").transform.FindChild("No" + i).GetComponent<SpriteRenderer>().sprite.name));
        Do("tap OkBtn");
        Assert.Equal(5, Line);
    }

    [Fact]
    public void TheMagnifierReadsTheMemoTheCompactOpensAndTheClockHasALine()
    {
        Load("st9");
        Do("wait 2.5", "press NGUIManager.StageArrow LeftBtn", "tap Item2");
        Assert.Equal(162, Line);
        Close();
        Close();
        Do("press NGUIManager.StageArrow RightBtn", "press NGUIManager.StageArrow RightBtn", "tap DrawerShelf", "tap DrawerBottom", "tap Item1");
        Assert.Equal(160, Line);
        Close();
        Close();
        Do("press NGUIManager.UseItem ItemBox0", "press NGUIManager.UseItem ItemBox0", "press NGUIManager.UseItem ItemBox1", "tap Memo");
        Assert.Equal(164, Line);
        Assert.True(Obj("MemoHint").activeSelf);
        Close();
        Do("press NGUIManager.StageArrow RightBtn", "press NGUIManager.StageArrow RightBtn", "tap Item0");
        Assert.Equal(158, Line);
        Close();
        Do("press NGUIManager.UseItem ItemBox1", "press NGUIManager.UseItem ItemBox1", "tap Compact0");
        Assert.Equal(159, Line);
        Close();
        Do("press NGUIManager.StageArrow LeftBtn", "tap Clock");
        Assert.Equal(165, Line);
    }
}
