// Stage 4: the arrow keypad on the door (R, T, L, T, R), the clock and the transparent sheet.
using UnityEngine;

/// <summary>
/// Builds stage 4 on the shared frame: a clock, a wall hint and an item in three rooms, a wall
/// close-up with two hidden sheets, and a four-arrow door keypad, then passes these objects to the
/// GM_St4 fields.
/// </summary>
public static class Stage4
{
    public static void Build()
    {
        var gm = StageFrame.Build<GM_St4>();
        var rooms = StageFrame.Rooms;
        StageFrame.Gimmick("Clock", rooms[2]);
        StageFrame.Gimmick("WallHint", rooms[3]);
        var item0 = StageFrame.Gimmick("Item0", rooms[5]).GetComponent<SpriteRenderer>();
        var clock = StageFrame.CloseUp("Clock");
        // CloseUp just set this link, so clearing it means the clock close-up reaches the game
        // manager only as ClockObj.
        Kit.Set(StageFrame.Gimmicks["Clock"], "UpObj", null);

        var wall = StageFrame.CloseUp("WallHint");
        StageFrame.Gimmick("Hint", wall);
        var sheets = new[] { Kit.Sprite("HintSheet0", wall, -100, -300), Kit.Sprite("HintSheet1", wall, 100, -300) };
        foreach (var s in sheets)
            s.enabled = false;

        // The false flag means no Num object is made, so entered keys get no display.
        StageFrame.DoorKeypad(gm, false, "T", "L", "R", "B");

        Kit.Set(gm, "Item", new[] { item0 });
        Kit.Set(gm, "ClockObj", clock);
        Kit.Set(gm, "ItemSheet", StageFrame.ItemCloseUp("item_sheet_s"));
        Kit.Set(gm, "HintSheetObj", sheets);
    }
}
