using System.Linq;
using UnityEngine;
using Xunit;

// Stage 2: the door keypad (7, 0, 3, 1) and the knife -> USB -> PC window route.
public class Stage2Tests : Play
{
    private static void Keys(params int[] digits)
    {
        Load("st2");
        Do("wait 2.5", "tap DoorTenkey");
        foreach (var d in digits)
            Do("tap TenkeyBtn" + d);
    }

    private static string[] Digits()
    {
        // Children are sorted by name and each is read by its sprite's name; the first test
        // expects 7, 0, 3, 1 back for that entry.
        return Obj("Num").transform.Cast<Transform>().OrderBy(t => t.name).Select(t => t.GetComponent<SpriteRenderer>().sprite.name).ToArray();
    }

    [Fact]
    public void TheDoorCodeOpensTheDoorAndClears()
    {
        Keys(7, 0, 3, 1);
        Assert.Equal(new[] { "7", "0", "3", "1" }, Digits());
        Do("tap OkBtn");
        Assert.Equal(5, Line);
        Assert.True(Obj("Lamp1").activeSelf);
        Close();
        ClearsThroughTheDoor(2);
    }

    [Fact]
    public void AWrongOrShortCodeClearsTheDigitsAndTheNextKeyPromptsAgain()
    {
        Keys(7, 0, 1, 3);
        Do("tap OkBtn");
        Assert.Equal(6, Line);
        Assert.Empty(Digits());
        Assert.False(Obj("DoorOpen").activeSelf);
        Do("tap TenkeyBtn7");
        Assert.Equal(4, Line);
        Assert.Equal(new[] { "7" }, Digits());
        Do("tap OkBtn");
        Assert.Equal(6, Line);
        Assert.Empty(Digits());
    }

    [Fact]
    public void TheUsbFromTheKnifeShowsTheHintOnThePcWindow()
    {
        Load("st2");
        Do("wait 2.5", "press NGUIManager.StageArrow LeftBtn", "press NGUIManager.StageArrow LeftBtn",
            "press NGUIManager.StageArrow LeftBtn", "tap Item0");
        Assert.Equal(18, Line);
        Close();
        Assert.Equal(19, Line);
        Close();
        Do("press NGUIManager.UseItem ItemBox0", "press NGUIManager.UseItem ItemBox0", "tap Item1");
        Assert.Equal(20, Line);
        Assert.Equal("item_usb_s", GM.toolT.SpriteName[0]);
        Close();
        Do("press NGUIManager.StageArrow LeftBtn", "tap PC");
        Assert.Equal(-1, Line);
        Do("tap PCUp", "wait 0.3");
        Assert.Equal(9, Line);
        // The window without the USB selected does nothing.
        Do("tap PCWindow");
        Assert.Equal(9, Line);
        Do("press NGUIManager.UseItem ItemBox0", "tap PCWindow");
        Assert.Equal(15, Line);
        Assert.False(GM.toolT.ItemBox[0].enabled);
        Do("wait 0.6");
        Assert.Equal(21, Line);
        Assert.Equal(1, Obj("PCHint").GetComponent<SpriteRenderer>().color.a);
    }
}
