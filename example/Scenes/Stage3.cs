// Stage 3: the door keypad (2, 6, 7, 1) and the broken rod, its yarn, the magnet and the vase
// with the metal plate at its bottom.
using UnityEngine;

public static class Stage3
{
    public static void Build()
    {
        var gm = StageFrame.Build<GM_St3>();
        var rooms = StageFrame.Rooms;
        StageFrame.Gimmick("Vase", rooms[4]);
        var item0 = StageFrame.Gimmick("Item0", rooms[3]).GetComponent<SpriteRenderer>();

        // The vase close-up: its dark inside, reached after texts 22 and 23.
        var vase = StageFrame.CloseUp("Vase");
        var vaseup = StageFrame.Gimmick("VaseUp", vase).gameObject;
        vaseup.GetComponent<Collider2D>().enabled = false;

        // The magnet lies in the bottom drawer, hidden until it is pulled out.
        var item1 = StageFrame.Gimmick("Item1", StageFrame.CloseUps["DrawerShelf"]).GetComponent<SpriteRenderer>();
        item1.enabled = false;
        item1.GetComponent<Collider2D>().enabled = false;

        // Item close-ups: the rod (its yarn comes off), the yarn, the magnet, the two joined, the plate.
        var rodup = StageFrame.ItemCloseUp("item_fishing_rod_s");
        var rod = StageFrame.Gimmick("FishingRod", rodup).gameObject;
        rod.GetComponent<Collider2D>().enabled = false;
        var yarnup = StageFrame.ItemCloseUp("item_yarn_s");
        var yarn = StageFrame.Gimmick("Yarn", yarnup).gameObject;
        yarn.GetComponent<Collider2D>().enabled = false;
        StageFrame.Gimmick("Magenet", StageFrame.ItemCloseUp("item_magnet_s"));
        StageFrame.ItemCloseUp("item_yarn_magnet_s");
        var metal = StageFrame.ItemCloseUp("item_metal_s");
        Kit.Sprite("Metal2671", metal, 0, 0, -1);

        // The door keypad: ten digits, Delete, OK; the entered digits are children of Num.
        StageFrame.DoorKeypad(gm, true, StageFrame.Numbers(0, 10));

        Kit.Set(gm, "Item", new[] { item0, item1 });
        Kit.Set(gm, "VaseObj", vase);
        Kit.Set(gm, "VaseUpObj", vaseup);
        Kit.Set(gm, "FishingRod", rod);
        Kit.Set(gm, "Yarn", yarn);
        Kit.Set(gm, "ItemFishingRod", rodup);
        Kit.Set(gm, "ItemYarn", yarnup);
        Kit.Set(gm, "ItemMetal", metal);
    }
}
