// Stage 11: the four-dial box (0, 1, 6, 2) holding the key, the rod that reaches the USB, and the PC hint.
using UnityEngine;

public static class Stage11
{
    public static void Build()
    {
        var gm = StageFrame.Build<GM_St11>();
        var rooms = StageFrame.Rooms;
        StageFrame.Gimmick("BoxTenkeyUp", rooms[5]);
        var item1 = StageFrame.Gimmick("Item1", rooms[2]).GetComponent<SpriteRenderer>();

        // The rod lies on the shelf.
        var item0 = StageFrame.Gimmick("Item0", StageFrame.CloseUps["DrawerShelf"]).GetComponent<SpriteRenderer>();

        // The box top: its dial lock, and the open box (with the key) shown once the lock is solved.
        var boxup = StageFrame.CloseUp("BoxTenkeyUp");
        var boxtenkey = StageFrame.Gimmick("BoxTenkey", boxup).gameObject;
        var boxopen = StageFrame.Place("BoxOpen", boxup);
        boxopen.AddComponent<SpriteRenderer>().sprite = new Sprite("BoxOpen");
        var item2 = StageFrame.Gimmick("Item2", boxopen, 0, 0).GetComponent<SpriteRenderer>();
        boxopen.SetActive(false);

        var dials = StageFrame.CloseUp("BoxTenkey");
        var buttons = new GameObject[4];
        var fonts = new SpriteRenderer[4];
        for (int i = 0; i < 4; i++)
        {
            buttons[i] = StageFrame.Gimmick("TenkeyBtn" + i, dials).gameObject;
            fonts[i] = Kit.Sprite("Font" + i, buttons[i], 0, 60, 0, "0");
        }
        StageFrame.Gimmick("OkBtn", dials);

        // The PC: its screen zooms up when tapped; the hint fades in on the window.
        var pc = StageFrame.CloseUp("PC");
        var pcup = StageFrame.Gimmick("PCUp", pc).gameObject;
        var window = StageFrame.Gimmick("PCWindow", pc).gameObject;
        window.collider2D.enabled = false;
        window.transform.localScale = new Vector3(0, 0, 1);
        var hint = Kit.Sprite("PCHint", window);
        hint.color = new Color(1, 1, 1, 0);

        // Item close-ups; the rod's close-up toggles between short (Rod0) and extended (Rod1).
        var rodup = StageFrame.ItemCloseUp("item_rod_s");
        var rod0 = StageFrame.Gimmick("Rod0", rodup).gameObject;
        var rod1 = StageFrame.Gimmick("Rod1", rodup, rod0.transform.localPosition.x, rod0.transform.localPosition.y).gameObject;
        rod1.SetActive(false);

        Kit.Set(gm, "Item", new[] { item0, item1, item2 });
        Kit.Set(gm, "ItemRodObj", rodup);
        Kit.Set(gm, "ItemUsbObj", StageFrame.ItemCloseUp("item_usb_black_s"));
        Kit.Set(gm, "ItemKeyObj", StageFrame.ItemCloseUp("item_key_usa_s"));
        Kit.Set(gm, "RodObj", new[] { rod0, rod1 });
        Kit.Set(gm, "PCUp", pcup);
        Kit.Set(gm, "PCWindow", window);
        Kit.Set(gm, "PCHint", hint);
        Kit.Set(gm, "BoxTenkeyObj", boxtenkey);
        Kit.Set(gm, "BoxTenkeyUpObj", boxup);
        Kit.Set(gm, "BoxOpenObj", boxopen);
        Kit.Set(gm, "TenkeyBtn", buttons);
        Kit.Set(gm, "FontObj", fonts);
        Kit.Set(gm, "FontString", Kit.Sprites("0", "1", "2", "3", "4", "5", "6", "7", "8", "9"));
    }
}
