// Stage 12: the Ferris wheel keypad, the key behind it and the door; the stage number.
using UnityEngine;
using Xunit;

public class Stage12Tests : Play
{
    /// <summary>Opens the Ferris keypad.</summary>
    private static void Keypad()
    {
        Load("st12");
        Do("wait 2.5", "press NGUIManager.StageArrow LeftBtn", "tap FerrisTenkey");
    }

    private static void Keys(string digits)
    {
        foreach (char c in digits)
            Do("tap TenkeyBtn" + c);
    }

    [Fact]
    public void FerrisCodeOpensTheKeypadOnTheKeyThatOpensTheDoor()
    {
        Keypad();
        Keys("20364");
        Assert.Equal(5, Line);
        Do("wait 0.6");
        Assert.Equal("TenkeyOpen", CloseUp);
        Do("wait 0.5", "tap Item1");
        Assert.Equal(16, Line);
        Close();
        Assert.Equal(17, Line);
        Close();
        KeyOpensTheDoor(12, "ItemBox0", "press NGUIManager.StageArrow RightBtn");
    }

    [Fact]
    public void FiveWrongDigitsGiveLineSixAndTheEntryStartsOver()
    {
        Keypad();
        Keys("20365");
        Assert.Equal(6, Line);
        Assert.False(Obj("TenkeyOpen").activeSelf);
        Keys("2");
        Assert.Equal(4, Line);
        Keys("0364");
        Assert.Equal(5, Line);
    }

    [Fact]
    public void TheStageNumberShowsItsTensAndUnits()
    {
        Load("st12");
        Do("wait 0.1");
        // Stage number 12 is split into a tens digit on StageNo0 and a units digit on StageNo1.
        Assert.Equal("1", Obj("StageNo0").GetComponent<UISprite>().spriteName);
        Assert.Equal("2", Obj("StageNo1").GetComponent<UISprite>().spriteName);
        Assert.True(Obj("StageNo1").activeSelf);
    }
}
