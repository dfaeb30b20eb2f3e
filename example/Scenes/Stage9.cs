// Stage 9: the door's number keypad (0, 8, 3); the memo read through the magnifier, the compact and the clock.
using UnityEngine;

public static class Stage9
{
    public static void Build()
    {
        var gm = StageFrame.Build<GM_St9>();
        var rooms = StageFrame.Rooms;
        StageFrame.Gimmick("Clock", rooms[2]);
        var item0 = StageFrame.Gimmick("Item0", rooms[3]).GetComponent<SpriteRenderer>();
        var item2 = StageFrame.Gimmick("Item2", rooms[5]).GetComponent<SpriteRenderer>();
        // The magnifier lies in the bottom drawer.
        var item1 = StageFrame.Gimmick("Item1", StageFrame.CloseUps["DrawerBottom"]).GetComponent<SpriteRenderer>();

        // The keypad: ten digits, delete and OK; the entered digits are children of Num.
        StageFrame.DoorKeypad(gm, true, StageFrame.Numbers(0, 10));

        // The compact opens and shuts; the memo shows its number under the magnifier.
        var compactUp = StageFrame.ItemCloseUp("item_compact_s");
        var compact = new[] { StageFrame.Gimmick("Compact0", compactUp).gameObject, StageFrame.Gimmick("Compact1", compactUp).gameObject };
        compact[1].SetActive(false);
        var memoUp = StageFrame.ItemCloseUp("item_memo_s");
        var memo = StageFrame.Gimmick("Memo", memoUp).gameObject;
        var memoHint = Kit.Sprite("MemoHint", memoUp, 0, 0, -0.5f).gameObject;
        memoHint.SetActive(false);

        Kit.Set(gm, "Item", new[] { item0, item1, item2 });
        Kit.Set(gm, "ItemMeganeObj", StageFrame.ItemCloseUp("item_mushimegane_s"));
        Kit.Set(gm, "ItemMemoObj", memoUp);
        Kit.Set(gm, "CompactObj", compact);
        Kit.Set(gm, "MemoObj", memo);
        Kit.Set(gm, "MemoHintObj", memoHint);
    }
}
