// Stage 6: the crab's pose (eyes and arms) gives the spanner for the two door plates; the pot, faucet and stove fog the mirror.
using UnityEngine;

public static class Stage6
{
    public static void Build()
    {
        var gm = StageFrame.Build<GM_St6>();
        var rooms = StageFrame.Rooms;
        var plates = new[] { StageFrame.Gimmick("DoorPlate0", rooms[0]).gameObject, StageFrame.Gimmick("DoorPlate1", rooms[0]).gameObject };
        var item0 = StageFrame.Gimmick("Item0", rooms[2]).GetComponent<SpriteRenderer>();
        var faucet = StageFrame.Gimmick("Faucet", rooms[3]);
        var stove = StageFrame.Gimmick("Stove", rooms[5]);
        var mirror = StageFrame.Gimmick("Mirror", rooms[5]);

        // The steam: the pot and fire on the stove, four puffs of smoke, the fogged mirror and its drawing.
        var pot = Kit.Sprite("StovePot", rooms[5], -240, 300, -2).gameObject;
        var fire = Kit.Sprite("StoveFire", rooms[5], -240, 260, -2).gameObject;
        pot.SetActive(false);
        fire.SetActive(false);
        var smoke = new SpriteRenderer[4];
        for (int i = 0; i < 4; i++)
        {
            smoke[i] = Kit.Sprite("Smoke" + i, rooms[5], -200 + 40 * i, 200, -2);
            smoke[i].SetColor(0);
        }
        var fog = new[] { Kit.Sprite("MirrorSmoke0", rooms[5], -120, 300, -2), Kit.Sprite("MirrorSmoke1", rooms[5], -120, 300, -2.5f) };
        fog[0].SetColor(0);
        fog[1].enabled = false;

        // The crab in the drawer, and its eyes and arms in its item close-up.
        var item1 = StageFrame.Gimmick("Item1", StageFrame.CloseUps["DrawerShelf"]).GetComponent<SpriteRenderer>();
        item1.enabled = false;
        item1.collider2D.enabled = false;
        var kani = StageFrame.ItemCloseUp("item_kani_s");
        var eyes = new[] { StageFrame.Gimmick("KaniEye_L", kani), StageFrame.Gimmick("KaniEye_R", kani) };
        var arms = new GameObject[4];
        string[] armNames = { "KaniArmL0", "KaniArmL1", "KaniArmR0", "KaniArmR1" };
        for (int i = 0; i < 4; i++)
            arms[i] = StageFrame.Gimmick(armNames[i], kani).gameObject;

        Kit.Set(gm, "Item", new[] { item0, item1 });
        Kit.Set(gm, "ItemKaniObj", kani);
        Kit.Set(gm, "ItemPotObj", StageFrame.ItemCloseUp("item_pot_s"));
        Kit.Set(gm, "ItemPotWaterObj", StageFrame.ItemCloseUp("item_potwater_s"));
        Kit.Set(gm, "ItemSpannerObj", StageFrame.ItemCloseUp("item_spanner_s"));
        Kit.Set(gm, "KaniEyeObj", new[] { eyes[0].GetComponent<SpriteRenderer>(), eyes[1].GetComponent<SpriteRenderer>() });
        Kit.Set(gm, "KaniEyeSprite", Kit.Sprites("kani_eye0", "kani_eye1", "kani_eye2"));
        Kit.Set(gm, "KaniArmObj", arms);
        Kit.Set(gm, "StoveObj", stove.gameObject);
        Kit.Set(gm, "StovePot", pot);
        Kit.Set(gm, "StoveFire", fire);
        Kit.Set(gm, "MirrorObj", mirror.gameObject);
        Kit.Set(gm, "SmokeObj", smoke);
        Kit.Set(gm, "MirrorSmoke", fog);
        Kit.Set(gm, "DoorPlateObj", plates);
        Kit.Set(gm, "FaucetObj", faucet.gameObject);
    }
}
