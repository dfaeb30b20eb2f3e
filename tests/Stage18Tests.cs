using UnityEngine;
using Xunit;

// Stage 18: the newspaper scratched with the coin, the kana keypad く, う, こ, う (keys 7, 2, 9, 2), the door.
public class Stage18Tests : Play
{
    private static void Start()
    {
        Load("st18");
        Do("wait 2.5");
    }

    private static void Room(string arrow, int times)
    {
        for (int i = 0; i < times; i++)
            Do("press NGUIManager.StageArrow " + arrow, "wait 1.2");
    }

    private static void Keys(params int[] keys)
    {
        foreach (var k in keys)
            Do("tap TenkeyBtn" + k);
    }

    [Fact]
    public void ScratchedNewspaperAndTheKanaCodeOpenTheDoor()
    {
        Start();
        Room("RightBtn", 1);
        Do("tap DrawerShelf", "tap Drawer0", "tap Item1");
        Assert.Equal(208, Line);
        Close();
        Close();
        Room("RightBtn", 2);
        Do("tap Vent0", "tap Item0");
        Assert.Equal(195, Line);
        Close();
        Close();
        // Slot 0 (the newspaper) is opened in close-up and slot 1 (the coin) is then selected, so
        // every Newspaper tap below is a scratch.
        Do("press NGUIManager.UseItem ItemBox0", "press NGUIManager.UseItem ItemBox0", "press NGUIManager.UseItem ItemBox1");
        for (int i = 0; i < 9; i++)
            Do("tap Newspaper" + i);
        Assert.False(GM.toolT.ItemBox[1].enabled);
        Assert.False(GM.toolB.UpItemCloseBtn.GetComponent<Collider2D>().enabled);
        Do("wait 1.1");
        Assert.Equal(210, Line);
        Assert.True(GM.toolB.UpItemCloseBtn.GetComponent<Collider2D>().enabled);
        Close();
        Room("LeftBtn", 3);
        Do("tap DoorTenkey");
        Keys(7, 2, 9, 2);
        Do("tap OkBtn");
        Assert.Equal(5, Line);
        Close();
        ClearsThroughTheDoor(18);
        Assert.True(Obj("ClearPopup").activeSelf);
    }

    [Fact]
    public void AShortOrWrongEntryGivesLineSixAndClearsTheEntry()
    {
        Start();
        Do("tap DoorTenkey");
        Keys(7, 2, 9);
        Do("tap OkBtn");
        Assert.Equal(6, Line);
        // Num holds one child per entered digit, so zero children means the entry was cleared.
        Assert.Equal(0, Obj("Num").transform.childCount);
        Keys(7, 2, 9, 3);
        Assert.Equal(4, Line);
        Do("tap OkBtn");
        Assert.Equal(6, Line);
        Assert.Equal(0, Obj("Num").transform.childCount);
        Assert.False(Obj("DoorOpen").activeSelf);
    }

    [Fact]
    public void TheNewspaperIsTakenFromTheOpenDrawerAndOnlyTheCoinScratchesIt()
    {
        Start();
        Room("RightBtn", 1);
        Do("tap DrawerShelf", "tap Drawer0", "tap DrawerOpen0");
        // Tapping DrawerOpen0 turns Item1's collider off; tapping Drawer0 again makes the
        // newspaper takeable.
        Assert.False(Obj("Item1").GetComponent<Collider2D>().enabled);
        Do("tap Drawer0", "tap Item1");
        Close();
        Close();
        Do("press NGUIManager.UseItem ItemBox0", "press NGUIManager.UseItem ItemBox0", "tap Newspaper4");
        // Without the coin selected, the scratched part keeps its collider.
        Assert.True(Obj("Newspaper4").GetComponent<Collider2D>().enabled);
    }
}
