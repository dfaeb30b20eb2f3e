// Stage 18: the scratch newspaper in the top drawer, the coin in the vent, and the kana keypad on the door (く, う, こ, う).
using System.Linq;
using UnityEngine;

public static class Stage18
{
    public static void Build()
    {
        var gm = StageFrame.Build<GM_St18>();
        var rooms = StageFrame.Rooms;
        StageFrame.Gimmick("WallHint", rooms[3]);
        StageFrame.CloseUp("WallHint");

        // The newspaper lies in the top drawer: hidden and untouchable until the drawer is open.
        var item1 = StageFrame.Gimmick("Item1", StageFrame.CloseUps["DrawerShelf"], null, null, -2).GetComponent<SpriteRenderer>();
        item1.enabled = false;
        item1.GetComponent<Collider2D>().enabled = false;
        // The coin is in the vent.
        var item0 = StageFrame.Gimmick("Item0", StageFrame.CloseUps["Vent0"]).GetComponent<SpriteRenderer>();

        // The scratch newspaper: nine pieces to scratch off with the coin.
        var paper = StageFrame.ItemCloseUp("item_newspaper1_s");
        var pieces = new SpriteRenderer[9];
        for (int i = 0; i < 9; i++)
            pieces[i] = StageFrame.Gimmick("Newspaper" + i, paper, -120 + 120 * (i % 3), 200 - 120 * (i / 3)).GetComponent<SpriteRenderer>();

        // The door keypad: kana keys 1-9 (st18_Font1..9), delete, OK, the entry and the lamps.
        StageFrame.DoorKeypad(gm, true, StageFrame.Numbers(1, 9));

        // The scratching switches the item close button's collider, so the button has one here.
        Kit.Box(Engine.AllObjects().First(g => g.name == "UpItemCloseBtn"), 80, 80);

        Kit.Set(gm, "Item", new[] { item0, item1 });
        Kit.Set(gm, "ItemCoinObj", StageFrame.ItemCloseUp("item_coin_s"));
        Kit.Set(gm, "ItemNewspaperObj", new[] { paper });
        Kit.Set(gm, "NewspaperObj", pieces);
    }
}
