// Stage 4: the arrow keypad on the door (R, T, L, T, R), the clock and the transparent sheet.
using UnityEngine;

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
        Kit.Set(StageFrame.Gimmicks["Clock"], "UpObj", null);

        var wall = StageFrame.CloseUp("WallHint");
        StageFrame.Gimmick("Hint", wall);
        var sheets = new[] { Kit.Sprite("HintSheet0", wall, -100, -300), Kit.Sprite("HintSheet1", wall, 100, -300) };
        foreach (var s in sheets)
            s.enabled = false;

        var keypad = StageFrame.CloseUp("DoorTenkey");
        var buttons = new GameObject[4];
        string[] marks = { "T", "L", "R", "B" };
        for (int i = 0; i < 4; i++)
            buttons[i] = StageFrame.Gimmick("TenkeyBtn" + marks[i], keypad).gameObject;
        StageFrame.Gimmick("DeleteBtn", keypad);
        StageFrame.Gimmick("OkBtn", keypad);
        var lamps = new[] { Kit.Obj("Lamp0", keypad, -60, -400), Kit.Obj("Lamp1", keypad, 60, -400) };
        lamps[1].SetActive(false);

        Kit.Set(gm, "Item", new[] { item0 });
        Kit.Set(gm, "ClockObj", clock);
        Kit.Set(gm, "ItemSheet", StageFrame.ItemCloseUp("item_sheet_s"));
        Kit.Set(gm, "HintSheetObj", sheets);
        Kit.Set(gm, "DoorTenkeyObj", StageFrame.Gimmicks["DoorTenkey"].gameObject);
        Kit.Set(gm, "TenkeyBtn", buttons);
        Kit.Set(gm, "Lamp", lamps);
    }
}
