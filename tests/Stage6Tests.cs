// Stage 6 played: the crab's pose gives the spanner, both plates free the door; the steamed mirror.
using UnityEngine;
using Xunit;

/// <summary>
/// Every test loads st6, either directly or through Crab, and then waits 2.5 s before its first
/// tap. StageFrameTests shows that taps made during the opening fade give no Line.
/// </summary>
public class Stage6Tests : Play
{
    /// <summary>Takes the crab from the drawer and opens its close-up.</summary>
    private static void Crab()
    {
        Load("st6");
        Do("wait 2.5", "press NGUIManager.StageArrow RightBtn", "tap DrawerShelf", "tap Drawer1", "tap Item1");
        Assert.Equal(45, Line);
        // Both Close calls are needed before ItemBox0 will respond. StageFrameTests shows that a
        // slot refuses presses while a pickup's lines are still open.
        Close();
        Close();
        // The first press selects slot 0 and the second opens its close-up. That is why
        // ItemCloseUp then names item_kani_s.
        Do("press NGUIManager.UseItem ItemBox0", "press NGUIManager.UseItem ItemBox0");
        Assert.Equal("item_kani_s", ItemCloseUp);
    }

    [Fact]
    public void CrabPoseGivesTheSpannerAndBothPlatesOpenTheDoor()
    {
        Crab();
        Do("tap KaniEye_R", "tap KaniEye_R", "tap KaniArmL0", "tap KaniArmL1", "tap KaniArmL1",
            "tap KaniArmR0", "tap KaniArmR0", "tap KaniArmR1");
        Assert.Equal(47, Line);
        Close();
        Close();
        // The spanner is selected from slot 0 and carried one room left to the plates. After
        // DoorPlate0 alone, DoorOpen stays inactive, so both plates are needed.
        Do("press NGUIManager.UseItem ItemBox0", "press NGUIManager.StageArrow LeftBtn", "tap DoorPlate0");
        Assert.False(Obj("DoorOpen").activeSelf);
        Do("tap DoorPlate1");
        ClearsThroughTheDoor(6);
    }

    [Fact]
    public void ThePoseIsJudgedWholeAndEachPartWrapsAfterThreePoses()
    {
        Crab();
        // Five eye taps should land where two do, because each part wraps after three poses (5 mod
        // 3 = 2). The arms match the winning pose except that KaniArmR1 is still untouched.
        Do("tap KaniEye_R", "tap KaniEye_R", "tap KaniEye_R", "tap KaniEye_R", "tap KaniEye_R",
            "tap KaniArmL0", "tap KaniArmL1", "tap KaniArmL1", "tap KaniArmR0", "tap KaniArmR0");
        // With one part still wrong, slot 0 keeps the crab sprite. The pose is only judged once
        // every part is right.
        Assert.Equal("item_kani_s", GM.toolT.ItemBox[0].spriteName);
        // The last part completes the pose, and the same slot now shows item_spanner_s.
        Do("tap KaniArmR1");
        Assert.Equal(47, Line);
        Assert.Equal("item_spanner_s", GM.toolT.ItemBox[0].spriteName);
    }

    [Fact]
    public void APlateWithoutTheSpannerGivesLine52()
    {
        Load("st6");
        Do("wait 2.5", "tap DoorPlate0");
        Assert.Equal(52, Line);
        // DoorPlate0 stays active, so a tap without the spanner only shows text.
        Assert.True(Obj("DoorPlate0").activeSelf);
    }

    [Fact]
    public void ThePotFilledAtTheFaucetAndHeatedOnTheStoveFogsTheMirror()
    {
        Load("st6");
        Do("wait 2.5", "press NGUIManager.StageArrow LeftBtn", "tap Mirror");
        Assert.Equal(53, Line);
        Close();
        Do("tap Stove");
        Assert.Equal(309, Line);
        Close();
        Do("press NGUIManager.StageArrow RightBtn", "press NGUIManager.StageArrow RightBtn", "press NGUIManager.StageArrow RightBtn", "tap Item0");
        Close();
        Close();
        Do("press NGUIManager.UseItem ItemBox0", "press NGUIManager.StageArrow RightBtn", "tap Faucet");
        Assert.Equal(50, Line);
        Close();
        Close();
        Do("press NGUIManager.UseItem ItemBox0", "press NGUIManager.StageArrow RightBtn", "press NGUIManager.StageArrow RightBtn", "tap Stove", "wait 1.9");
        Assert.Equal(-1, Line);
        Do("wait 0.2");
        Assert.Equal(54, Line);
        Close();
        Do("tap Mirror");
        Assert.Equal(54, Line);
    }
}
