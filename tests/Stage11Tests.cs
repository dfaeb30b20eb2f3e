// Stage 11: the dial box, its key and the door; the rod, the USB and the PC hint.
using UnityEngine;
using Xunit;

public class Stage11Tests : Play
{
    private static void Start()
    {
        Load("st11");
        Do("wait 2.5");
    }

    /// <summary>Opens the box's dials and turns each dial the given number of times.</summary>
    private static void Dials(params int[] turns)
    {
        Do("press NGUIManager.StageArrow LeftBtn", "tap BoxTenkeyUp", "tap BoxTenkey");
        Assert.Equal(4, Line);
        for (int d = 0; d < turns.Length; d++)
            for (int i = 0; i < turns[d]; i++)
                Do("tap TenkeyBtn" + d);
    }

    [Fact]
    public void DialsOpenTheBoxAndItsKeyOpensTheDoor()
    {
        Start();
        Dials(0, 1, 6, 2);
        Do("tap OkBtn");
        Assert.Equal(5, Line);
        Do("wait 0.6");
        // At 0.6 s the view is back on BoxTenkeyUp with BoxOpen not yet shown; after a further 1.2
        // s Item2 can be tapped.
        Assert.Equal("BoxTenkeyUp", CloseUp);
        Assert.False(Obj("BoxOpen").activeSelf);
        Do("wait 1.2", "tap Item2");
        Assert.Equal(16, Line);
        Close();
        Assert.Equal(17, Line);
        Close();
        KeyOpensTheDoor(11, "ItemBox0", "press NGUIManager.StageArrow RightBtn");
    }

    [Fact]
    public void AWrongCodeGivesLineSixAndADialWrapsPastNine()
    {
        Start();
        Dials(1, 1, 6, 2);
        Assert.Equal("1", Obj("Font0").GetComponent<SpriteRenderer>().sprite.name);
        Do("tap OkBtn");
        Assert.Equal(6, Line);
        Assert.Equal("BoxTenkey", CloseUp);
        // Dial 0 reads 1 after the wrong code; nine more taps wrap it past 9 to 0, giving the
        // right code with the other dials unchanged.
        for (int i = 0; i < 9; i++)
            Do("tap TenkeyBtn0");
        Assert.Equal(4, Line);
        Assert.Equal("0", Obj("Font0").GetComponent<SpriteRenderer>().sprite.name);
        Do("tap OkBtn");
        Assert.Equal(5, Line);
    }

    [Fact]
    public void TheUsbNeedsTheExtendedRodAndShowsThePcHint()
    {
        Start();
        Do("press NGUIManager.StageArrow RightBtn", "tap DrawerShelf", "tap Item0");
        Assert.Equal(172, Line);
        Close();
        Close();
        Do("press NGUIManager.UseItem ItemBox0", "press NGUIManager.StageArrow RightBtn", "tap Item1");
        Assert.Equal(175, Line);
        Close();
        Do("press NGUIManager.UseItem ItemBox0", "tap Rod0", "press NGUIManager.GimmicItemUnDisp", "press NGUIManager.UseItem ItemBox0", "tap Item1");
        Assert.Equal(170, Line);
        Close();
        Close();
        Do("tap PC", "tap PCUp", "wait 0.3");
        Assert.Equal(9, Line);
        Do("press NGUIManager.UseItem ItemBox0", "tap PCWindow");
        Assert.Equal(15, Line);
        Do("wait 0.6");
        Assert.Equal(174, Line);
        Assert.Equal(1, Obj("PCHint").GetComponent<SpriteRenderer>().color.a);
    }
}
