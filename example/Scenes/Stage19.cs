// Stage 19: the faucet handle under the rubble, the dial lock on the middle drawer (0, 3, 7), the hose, and the vase the water floats the key up in.
using UnityEngine;

public static class Stage19
{
    public static void Build()
    {
        var gm = StageFrame.Build<GM_St19>();
        var rooms = StageFrame.Rooms;
        StageFrame.Gimmick("WallHint", rooms[4]);
        StageFrame.Gimmick("Poster", rooms[5]);

        // The rubble (pushed aside to x = 1) and the faucet handle, untouchable until the rubble has moved.
        var gareki = StageFrame.Gimmick("GarekiObj", rooms[3], -200, -200).gameObject;
        var item0 = StageFrame.Gimmick("Item0", rooms[3]).GetComponent<SpriteRenderer>();
        item0.GetComponent<Collider2D>().enabled = false;

        // The faucet and the vase beside it; the handle and hose show on the faucet once fitted.
        var faucet = StageFrame.Gimmick("Faucet", rooms[2]).gameObject;
        var handle = Kit.Sprite("FaucetHandle", faucet, 0, 50, -0.5f);
        var hose = Kit.Sprite("FaucetHose", faucet, 0, -50, -0.5f);
        handle.enabled = false;
        hose.enabled = false;
        var vase = StageFrame.Gimmick("Vase", rooms[2]).gameObject;
        var water = new[] { Kit.Sprite("VaseWater0", vase, 0, 0, -0.5f), Kit.Sprite("VaseWater1", vase, 0, 0, -0.6f) };
        var flowers = new[] { Kit.Sprite("DummyItem0", vase, 0, 50, -0.5f), Kit.Sprite("DummyItem1", vase, 0, 50, -0.6f), Kit.Sprite("DummyItem2", vase, 0, 50, -0.7f) };
        foreach (var s in new[] { water[0], water[1], flowers[1], flowers[2] })
            s.SetColor(0);

        // Inside the vase: the key out of reach, then floated up by the water.
        var vaseup = StageFrame.CloseUp("Vase");
        var views = new[] { Kit.Obj("VaseUp0", vaseup, 0, 0, -0.5f), Kit.Obj("VaseUp1", vaseup, 0, 0, -0.5f) };
        views[1].SetActive(false);
        var item2 = StageFrame.Gimmick("Item2", vaseup).GetComponent<SpriteRenderer>();
        item2.enabled = false;
        item2.GetComponent<Collider2D>().enabled = false;

        // The dial lock on the middle drawer and the hose inside that drawer.
        var shelf = StageFrame.CloseUps["DrawerShelf"];
        var lockobj = StageFrame.Gimmick("ShelfTenkey", shelf).gameObject;
        var item1 = StageFrame.Gimmick("Item1", shelf, null, null, -2).GetComponent<SpriteRenderer>();
        item1.enabled = false;
        item1.GetComponent<Collider2D>().enabled = false;
        var keypad = StageFrame.CloseUp("ShelfTenkey");
        var dials = new GameObject[3];
        for (int i = 0; i < 3; i++)
            dials[i] = StageFrame.Gimmick("TenkeyBtn" + i, keypad).gameObject;
        StageFrame.Gimmick("OkBtn", keypad);
        var digits = new SpriteRenderer[9];
        for (int i = 0; i < 9; i++)
            digits[i] = Kit.Sprite("Font" + i, keypad, -120 + 120 * (i % 3), -100 - 100 * (i / 3), -1, "0");
        var lamps = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            lamps[i] = Kit.Obj("Lamp" + i, keypad, -120 + 120 * (i % 3), 480);
            lamps[i].SetActive(i < 3);
        }

        Kit.Set(gm, "Item", new[] { item0, item1, item2 });
        Kit.Set(gm, "ItemFaucetObj", StageFrame.ItemCloseUp("item_faucet_s"));
        Kit.Set(gm, "ItemHoseObj", StageFrame.ItemCloseUp("item_hose_s"));
        StageFrame.ItemCloseUp("item_key_s");
        Kit.Set(gm, "GarekiObj", gareki);
        Kit.Set(gm, "ShelfTenkeyObj", lockobj);
        Kit.Set(gm, "Lamp", lamps);
        Kit.Set(gm, "TenkeyBtn", dials);
        Kit.Set(gm, "FontObj", digits);
        Kit.Set(gm, "FontString", Kit.Sprites("0", "1", "2", "3", "4", "5", "6", "7", "8", "9"));
        Kit.Set(gm, "FaucetObj", faucet);
        Kit.Set(gm, "FaucetHandleObj", handle);
        Kit.Set(gm, "FaucetHoseObj", hose);
        Kit.Set(gm, "VaseObj", vase);
        Kit.Set(gm, "VaseUpObj", views);
        Kit.Set(gm, "VaseWaterObj", water);
        Kit.Set(gm, "DummyItemObj", flowers);
    }
}
