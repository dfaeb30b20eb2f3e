// Stage 20: the story to the rescue puzzle, the puzzle's slots and reset, and both endings.
using System.Linq;
using UnityEngine;
using Xunit;

public class Stage20Tests : Play
{
    /// <summary>
    /// Text of the only active NameText label; Single throws if none or more than one is active.
    /// </summary>
    private static string Speaker
    {
        get { return GM.toolB.NameText.Single(n => n.gameObject.activeSelf).text; }
    }

    /// <summary>
    /// rescueclear holds one string per slot: empty with no piece, or the piece's number once one
    /// is dropped there.
    /// </summary>
    private static string[] Slots
    {
        get { return ((GM_St20)GM).rescueclear; }
    }

    private static bool On(string name)
    {
        return Obj(name).GetComponent<Collider2D>().enabled;
    }

    private static float Alpha(string name)
    {
        return Obj(name).GetComponent<SpriteRenderer>().color.a;
    }

    /// <summary>Closes each line as it shows and waits while none does, until line no shows.</summary>
    private static void Until(int no)
    {
        // Runs at most 400 rounds. A shown message is closed, and while none shows (-1) half a
        // second passes. If message no never comes up, the final assert fails, so a stuck story
        // cannot loop forever.
        for (int i = 0; i < 400 && Line != no; i++)
        {
            if (Line == -1)
                Do("wait 0.5");
            else
                Close();
        }
        Assert.Equal(no, Line);
    }

    private static void Puzzle()
    {
        // Message 259 leads into the puzzle; after it closes, 2.5 seconds pass before any piece is
        // dragged.
        Until(259);
        Close();
        Do("wait 2.5");
    }

    private static void Drop(int piece, int col)
    {
        // The drag goes to the slot's world position cut to int, so it lands on the slot wherever
        // the layout puts it.
        Vector3 p = Obj("Col" + col).transform.position;
        Do("drag Piece" + piece + " " + (int)p.x + " " + (int)p.y);
    }

    /// <summary>Drags the pieces given onto Col0, Col1, ... in turn.</summary>
    private static void Fill(params int[] pieces)
    {
        for (int col = 0; col < pieces.Length; col++)
            Drop(pieces[col], col);
    }

    private static void Saved()
    {
        // Clearing stage 20 is recorded in PlayerPrefs under ClearStageNo and ClearStage_20.
        Assert.Equal(20, PlayerPrefs.GetInt("ClearStageNo"));
        Assert.Equal("clear", PlayerPrefs.GetString("ClearStage_20"));
    }

    [Fact]
    public void PiecesInTheOrder3421SaveAiAndTheHappyLogoFollows()
    {
        Load("st20");
        Do("wait 2.6");
        Assert.Equal(216, Line);
        Until(226);
        Assert.Equal("犯人", Speaker);
        Until(227);
        Assert.Equal("にこ", Speaker);
        Until(251);
        Assert.Equal("にこ", Speaker);
        Puzzle();
        // Pieces 3, 4, 2, 1 on slots 0 to 3 reach message 265, while the order 1, 2, 3, 4 in the
        // next test leads to 263.
        Fill(3, 4, 2, 1);
        Do("tap RescueOkBtn");
        Until(265);
        Until(307);
        Close();
        Saved();
        Assert.True(Reported("sound エンディング"));
        // The home button stays off until the logo has faded in. After 5.5 seconds Logo0 is fully
        // shown, Logo2 is hidden and the button takes taps.
        Assert.False(On("EndHomeBtn"));
        Do("wait 5.5");
        Assert.Equal(1, Alpha("Logo0"));
        Assert.Equal(0, Alpha("Logo2"));
        Assert.True(On("EndHomeBtn"));
    }

    [Fact]
    public void AnyOtherOrderEndsThroughTheFlowersAndTheHintInTheBadLogo()
    {
        Load("st20");
        Puzzle();
        Fill(1, 2, 3, 4);
        Do("tap RescueOkBtn");
        Until(263);
        Close();
        Do("wait 0.5");
        Assert.True(Obj("Flower0").activeSelf);
        // While Flower0 plays, no message shows; its AnimationEnd event brings message 264 and
        // hides it.
        Assert.Equal(-1, Line);
        Do("event Flower0 AnimationEnd");
        Assert.Equal(264, Line);
        Assert.False(Obj("Flower0").activeSelf);
        Close();
        Assert.Equal(274, Line);
        Assert.Equal("ヒント", Speaker);
        Close();
        Saved();
        // In this ending, Logo2 shows instead of Logo0 after Flower1's loop event, by which time
        // Flower1's animation has been played twice.
        Do("wait 3.5", "event Flower1 AnimationLoop");
        Assert.Equal(1, Alpha("Logo2"));
        Assert.Equal(0, Alpha("Logo0"));
        Assert.True(On("EndHomeBtn"));
        Assert.Equal(2, Count("animation Flower1 plays st20_flower1"));
    }

    [Fact]
    public void APieceDroppedOutsideTheSlotsOrDraggedAcrossOneEasesBack()
    {
        Load("st20");
        Puzzle();
        Vector3 start = Obj("Piece1").transform.position;
        // A piece dropped away from every slot first moves, then eases back to its start within
        // 0.6 seconds.
        Do("drag Piece1 240 568");
        Assert.NotEqual(start, Obj("Piece1").transform.position);
        Do("wait 0.6");
        Assert.Equal(start, Obj("Piece1").transform.position);
        Assert.All(Slots, s => Assert.Equal("", s));
        Assert.True(On("Col0"));
        Vector3 col = Obj("Col0").transform.position;
        // A piece dropped 300 units above Col0 is dragged across the slot and still goes back,
        // filling nothing.
        Do("drag Piece1 " + (int)col.x + " " + (int)(col.y + 300), "wait 0.6");
        Assert.Equal(start, Obj("Piece1").transform.position);
        Assert.All(Slots, s => Assert.Equal("", s));
    }

    [Fact]
    public void OkWaitsForAllFourSlotsAndResetEmptiesThem()
    {
        Load("st20");
        Puzzle();
        Vector3 start = Obj("Piece3").transform.position;
        Fill(3, 4, 2);
        // With three slots filled, OK stays off; the fourth drop turns it on.
        Assert.False(On("RescueOkBtn"));
        Drop(1, 3);
        Assert.True(On("RescueOkBtn"));
        Do("tap RescueResetBtn", "wait 0.6");
        Assert.All(Slots, s => Assert.Equal("", s));
        Assert.False(On("RescueOkBtn"));
        // Reset turns every slot's collider back on and returns the pieces to where they started.
        Assert.True(Enumerable.Range(0, 4).All(i => On("Col" + i)));
        Assert.Equal(start, Obj("Piece3").transform.position);
        Fill(1, 2, 3, 4);
        Assert.Equal(new[] { "1", "2", "3", "4" }, Slots);
    }
}
