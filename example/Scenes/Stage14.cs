// Stage 14: the shelf drawer's dial lock (5, 5, 4, 3) over the key; the pencil, sharpener and rubbed memo.
using UnityEngine;

public static class Stage14
{
    public static void Build()
    {
        var gm = StageFrame.Build<GM_St14>();
        var rooms = StageFrame.Rooms;
        var cushion = StageFrame.Gimmick("Cushion", rooms[2]);
        var item0 = StageFrame.Gimmick("Item0", rooms[5]).GetComponent<SpriteRenderer>();
        var item1 = StageFrame.Gimmick("Item1", rooms[2]).GetComponent<SpriteRenderer>();
        var cushiontop = Kit.Sprite("CushionTop", cushion.gameObject, 0, 4.25f);

        // The lock sits on the top drawer: its dials and lamps show on the shelf in the room, on the
        // drawer in the shelf's close-up, and in the lock's own close-up.
        var shelf = StageFrame.CloseUps["DrawerShelf"];
        var item2 = StageFrame.Gimmick("Item2", shelf).GetComponent<SpriteRenderer>();
        var item4 = StageFrame.Gimmick("Item4", shelf).GetComponent<SpriteRenderer>();
        // Placed after the items, so that the lock's OK button does not lie where the lock was tapped.
        var shelftenkey = StageFrame.Gimmick("ShelfTenkey", shelf).gameObject;
        foreach (var hidden in new[] { item2, item4 })
        {
            hidden.enabled = false;
            hidden.collider2D.enabled = false;
        }

        var keypad = StageFrame.CloseUp("ShelfTenkey");
        var buttons = new GameObject[4];
        var fonts = new SpriteRenderer[12];
        for (int i = 0; i < 4; i++)
        {
            buttons[i] = StageFrame.Gimmick("TenkeyBtn" + i, keypad).gameObject;
            fonts[i] = Kit.Sprite("Font" + i, buttons[i], 0, 60, 0, "0");
        }
        StageFrame.Gimmick("OkBtn", keypad);
        GameObject[] holders = { keypad, shelftenkey, StageFrame.Gimmicks["DrawerShelf"].gameObject };
        var lamps = new GameObject[6];
        for (int h = 0; h < 3; h++)
        {
            for (int i = 0; i < 4 && h > 0; i++)
                fonts[i + 4 * h] = Kit.Sprite("Font" + (i + 4 * h), holders[h], -30 + 20 * i, 0, -0.1f, "0");
            lamps[h] = Kit.Obj("Lamp" + h, holders[h], -60, h == 0 ? -400 : 30);
            lamps[h + 3] = Kit.Obj("Lamp" + (h + 3), holders[h], 60, h == 0 ? -400 : 30);
            lamps[h + 3].SetActive(false);
        }

        // Item close-ups: the pencil and the sharpener combine; the pen rubs the hint onto the memo.
        var memoup = StageFrame.ItemCloseUp("item_memo_none_s");
        var memo = StageFrame.Gimmick("Memo", memoup).gameObject;
        var memohint = Kit.Sprite("MemoHint", memo);
        memohint.color = new Color(1, 1, 1, 0);
        var pen1up = StageFrame.ItemCloseUp("item_pen1_s");
        StageFrame.Gimmick("Pen1", pen1up);
        var sharpenerup = StageFrame.ItemCloseUp("item_sharpener_s");
        StageFrame.Gimmick("Sharpener", sharpenerup);

        Kit.Set(gm, "Item", new[] { item0, item1, item2, item4 });
        Kit.Set(gm, "ItemMemoObj", memoup);
        Kit.Set(gm, "ItemPen1Obj", pen1up);
        Kit.Set(gm, "ItemPen2Obj", StageFrame.ItemCloseUp("item_pen2_s"));
        Kit.Set(gm, "ItemSharpenerObj", sharpenerup);
        Kit.Set(gm, "ItemKeyObj", StageFrame.ItemCloseUp("item_key_s"));
        Kit.Set(gm, "CushionObj", cushiontop.gameObject);
        Kit.Set(gm, "MemoObj", memo);
        Kit.Set(gm, "MemoHintObj", memohint);
        Kit.Set(gm, "ShelfTenkeyObj", shelftenkey);
        Kit.Set(gm, "Lamp", lamps);
        Kit.Set(gm, "TenkeyBtn", buttons);
        Kit.Set(gm, "FontObj", fonts);
        Kit.Set(gm, "FontString", Kit.Sprites("0", "1", "2", "3", "4", "5", "6", "7", "8", "9"));
    }
}
