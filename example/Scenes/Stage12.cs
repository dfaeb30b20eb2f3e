// Stage 12: the Ferris wheel keypad (2, 0, 3, 6, 4) that opens to the key, and the memo.
using UnityEngine;

public static class Stage12
{
    public static void Build()
    {
        var gm = StageFrame.Build<GM_St12>();
        var rooms = StageFrame.Rooms;
        StageFrame.Gimmick("Ferris", rooms[1]);
        var tenkey = StageFrame.Gimmick("FerrisTenkey", rooms[5]);
        // The opened keypad takes the keypad's place once the code is solved.
        var open = StageFrame.Gimmick("TenkeyOpen", rooms[5], tenkey.transform.localPosition.x, tenkey.transform.localPosition.y, -1.5f).gameObject;
        open.SetActive(false);

        // The memo lies by the Ferris wheel.
        var item0 = StageFrame.Gimmick("Item0", StageFrame.CloseUp("Ferris")).GetComponent<SpriteRenderer>();

        var keypad = StageFrame.CloseUp("FerrisTenkey");
        var buttons = new GameObject[8];
        for (int i = 0; i < 8; i++)
            buttons[i] = StageFrame.Gimmick("TenkeyBtn" + i, keypad).gameObject;

        var item1 = StageFrame.Gimmick("Item1", StageFrame.CloseUp("TenkeyOpen")).GetComponent<SpriteRenderer>();

        Kit.Set(gm, "Item", new[] { item0, item1 });
        Kit.Set(gm, "ItemMemoObj", StageFrame.ItemCloseUp("item_memo_color_s"));
        Kit.Set(gm, "ItemKeyObj", StageFrame.ItemCloseUp("item_key_s"));
        Kit.Set(gm, "TenkeyBtn", buttons);
        Kit.Set(gm, "FerrisTenkeyObj", tenkey.gameObject);
        Kit.Set(gm, "TenkeyOpenObj", open);
    }
}
