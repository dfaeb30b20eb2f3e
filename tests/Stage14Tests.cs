// Stage 14: the shelf's dial lock, the key in its drawer and the door; the pencil, sharpener and memo.
using UnityEngine;
using Xunit;

public class Stage14Tests : Play
{
    /// <summary>Opens the lock's close-up from the shelf.</summary>
    private static void Lock()
    {
        Load("st14");
        Do("wait 2.5", "press NGUIManager.StageArrow RightBtn", "tap DrawerShelf");
        Assert.Equal(1, Line);
        Do("tap ShelfTenkey");
        Assert.Equal(4, Line);
        Assert.Equal("ShelfTenkey", CloseUp);
    }

    [Fact]
    public void DialsReopenTheDrawerOnTheKeyThatOpensTheDoor()
    {
        Lock();
        // Tap counts per dial, from dial 0 to dial 3; after them Font11 shows 3.
        int[] turns = { 5, 5, 4, 3 };
        for (int d = 0; d < 4; d++)
            for (int i = 0; i < turns[d]; i++)
                Do("tap TenkeyBtn" + d);
        Assert.Equal("3", Obj("Font11").GetComponent<SpriteRenderer>().sprite.name);
        Do("tap OkBtn");
        Assert.Equal(5, Line);
        Do("wait 1.3");
        Assert.Equal("DrawerShelf", CloseUp);
        Assert.True(Obj("DrawerOpen0").activeSelf);
        Do("tap Item4");
        Assert.Equal(16, Line);
        Close();
        Do("wait 0.5", "press NGUIManager.UseItem ItemBox0", "press NGUIManager.StageArrow LeftBtn", "tap DoorClose");
        Assert.Equal(15, Line);
        Close();
        ClearsThroughTheDoor(14);
    }

    [Fact]
    public void AWrongCodeGivesLineSixAndTheLockClosesBackToTheShelf()
    {
        Lock();
        Do("tap TenkeyBtn0", "tap OkBtn");
        Assert.Equal(6, Line);
        Close();
        Assert.Equal("DrawerShelf", CloseUp);
        Assert.Equal("DrawerShelf", GM.GimmicName);
        Do("tap Drawer0");
        Assert.Equal(4, Line);
        Assert.Equal("ShelfTenkey", CloseUp);
        Close();
        Assert.Equal("DrawerShelf", CloseUp);
        Assert.False(Obj("DrawerOpen0").activeSelf);
    }

    [Fact]
    public void TheSharpenedPencilRubsTheHintOntoTheMemo()
    {
        Lock();
        Close();
        Do("tap Drawer2", "tap Item2");
        Assert.Equal(186, Line);
        Close();
        Close();
        Do("press NGUIManager.StageArrow RightBtn", "tap Item1");
        Assert.Equal(183, Line);
        Close();
        Close();
        Do("press NGUIManager.UseItem ItemBox1", "press NGUIManager.UseItem ItemBox1", "press NGUIManager.UseItem ItemBox0", "tap Pen1");
        Assert.Equal(185, Line);
        Assert.Equal("item_pen2_s", GM.toolT.ItemBox[0].spriteName);
        Close();
        Do("press NGUIManager.StageArrow RightBtn", "press NGUIManager.StageArrow RightBtn", "press NGUIManager.StageArrow RightBtn", "tap Item0");
        Assert.Equal(162, Line);
        Close();
        Close();
        Do("press NGUIManager.UseItem ItemBox1", "press NGUIManager.UseItem ItemBox1");
        Assert.Equal(181, Line);
        Do("press NGUIManager.UseItem ItemBox0", "tap Memo", "wait 1.1");
        Assert.Equal(182, Line);
        Assert.Equal(1, Obj("MemoHint").GetComponent<SpriteRenderer>().color.a);
    }
}
