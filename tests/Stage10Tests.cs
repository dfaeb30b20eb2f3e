// Stage 10 played: the PC's folders F, R, E, E (reshuffled after each tap) open the door; the memo under the magnifier.
using System.Linq;
using UnityEngine;
using Xunit;

public class Stage10Tests : Play
{
    /// <summary>Opens the PC window and taps the folders given.</summary>
    private static void Folders(params string[] marks)
    {
        Load("st10");
        Do("wait 2.5", "press NGUIManager.StageArrow RightBtn", "press NGUIManager.StageArrow RightBtn", "tap PC", "tap PCUp", "wait 0.3");
        Assert.Equal(167, Line);
        Do(marks.Select(m => "tap Folder" + m).ToArray());
    }

    [Fact]
    public void FoldersFREEShowTheNoteThatOpensTheDoor()
    {
        Folders("F", "R", "E", "E");
        Assert.Equal(5, Line);
        Assert.False(Obj("PCOpen").GetComponent<Collider2D>().enabled);
        Do("wait 1.1", "tap PCOpen");
        Assert.Equal(169, Line);
        Close();
        Do("press NGUIManager.StageArrow LeftBtn", "press NGUIManager.StageArrow LeftBtn");
        ClearsThroughTheDoor(10);
    }

    [Fact]
    public void FoldersReshuffleAndAWrongOrderGivesLine6AndStartsOver()
    {
        Folders();
        var before = Obj("FolderF").transform.position;
        Do("tap FolderF", "tap FolderE", "tap FolderR");
        // FolderF has moved after the taps, which shows the reshuffle.
        Assert.NotEqual(before, Obj("FolderF").transform.position);
        Do("tap FolderE");
        Assert.Equal(6, Line);
        Do("tap FolderF");
        Assert.Equal(4, Line);
        Do("tap FolderR", "tap FolderE", "tap FolderE");
        Assert.Equal(5, Line);
    }

    [Fact]
    public void TheMagnifierFromTheVentReadsTheMemo()
    {
        Load("st10");
        Do("wait 2.5", "press NGUIManager.StageArrow LeftBtn", "tap Item0");
        Assert.Equal(162, Line);
        Close();
        Close();
        Do("press NGUIManager.StageArrow LeftBtn", "press NGUIManager.StageArrow LeftBtn", "tap Vent0", "tap VentCover0");
        Assert.Equal(3, Line);
        Do("tap Item1");
        Assert.Equal(160, Line);
        Close();
        Do("press NGUIManager.UseItem ItemBox0", "press NGUIManager.UseItem ItemBox0", "press NGUIManager.UseItem ItemBox1", "tap Memo");
        Assert.Equal(168, Line);
        Assert.True(Obj("MemoHint").activeSelf);
    }
}
