// Stage 13: the kana keypad on the door (buttons 2, 7, 9: き, り, ん); the pipe, the memo and the poster.
using UnityEngine;
using Xunit;

public class Stage13Tests : Play
{
    private static void Start()
    {
        Load("st13");
        Do("wait 2.5");
    }

    private static void Keys(string buttons)
    {
        Do("tap DoorTenkey");
        foreach (char c in buttons)
            Do("tap TenkeyBtn" + c);
        Do("tap OkBtn");
    }

    [Fact]
    public void KirinOpensTheDoor()
    {
        Start();
        Do("tap DoorTenkey");
        Assert.Equal(4, Line);
        Do("tap TenkeyBtn2", "tap TenkeyBtn7", "tap TenkeyBtn9");
        // Each pressed button shows its kana as a child of Num; the third, No2, shows ん for button
        // 9.
        Assert.Equal("ん", Obj("Num").transform.FindChild("No2").GetComponent<SpriteRenderer>().sprite.name);
        Do("tap OkBtn");
        Assert.Equal(5, Line);
        Assert.True(Obj("DoorOpen").activeSelf);
        Close();
        ClearsThroughTheDoor(13);
    }

    [Fact]
    public void TooFewOrWrongKanaGiveLineSixAndClearTheEntry()
    {
        Start();
        Keys("27");
        Assert.Equal(6, Line);
        Assert.Equal(0, Obj("Num").transform.childCount);
        Close();
        Keys("729");
        Assert.Equal(6, Line);
        Assert.False(Obj("DoorOpen").activeSelf);
    }

    [Fact]
    public void ThePipeFromTheDrawerHidesTheMemo()
    {
        Start();
        Do("press NGUIManager.StageArrow RightBtn", "tap DrawerShelf", "tap Drawer0");
        Assert.Equal(3, Line);
        Do("tap Item0");
        Assert.Equal(176, Line);
        Close();
        Assert.Equal(177, Line);
        Close();
        Do("press NGUIManager.UseItem ItemBox0", "press NGUIManager.UseItem ItemBox0", "tap Pipe0");
        Assert.Equal(178, Line);
        Do("tap Item1");
        Assert.Equal(162, Line);
        Assert.Equal("item_memo_face_s", GM.toolT.ItemBox[0].spriteName);
        Close();
        Assert.Equal(179, Line);
        Close();
        Do("press NGUIManager.StageArrow LeftBtn", "press NGUIManager.StageArrow LeftBtn", "tap Poster");
        Assert.Equal(180, Line);
    }
}
