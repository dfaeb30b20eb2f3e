// Stage 7: the flag box (R, R, L, R, L, the last flag held) holds the key; the ladder, cushion, penlight and vent pattern.
using UnityEngine;

public static class Stage7
{
    public static void Build()
    {
        var gm = StageFrame.Build<GM_St7>();
        var rooms = StageFrame.Rooms;
        // The cushion sits at the height the script lifts it from (4.25 -> 4.65); the penlight under it shows when it is lifted.
        var cushion = StageFrame.Gimmick("Cushion", rooms[1], 0, 4.25f);
        var item2 = StageFrame.Gimmick("Item2", rooms[1]).GetComponent<SpriteRenderer>();
        item2.enabled = false;
        item2.collider2D.enabled = false;
        StageFrame.Gimmick("Box", rooms[2]);
        var item0 = StageFrame.Gimmick("Item0", rooms[3]).GetComponent<SpriteRenderer>();

        // The vent is out of reach: only the ladder hole (VentDummy) leads to it.
        var vent1 = StageFrame.Gimmicks["Vent1"].gameObject;
        vent1.GetComponent<Collider2D>().enabled = false;
        StageFrame.Gimmick("VentDummy", rooms[4]);
        var ladder = Kit.Sprite("Ladder", rooms[4], 0, 200, -0.5f);
        ladder.enabled = false;
        var ventUp = StageFrame.CloseUps["Vent1"];
        var vent1up = StageFrame.Gimmick("Vent1up", ventUp).gameObject;
        vent1up.GetComponent<Collider2D>().enabled = false;
        var pattern = Kit.Sprite("Vent1Hint", ventUp, 0, 0, -0.5f);
        pattern.SetColor(0.04f);

        // The box: two flag buttons, and the open box with the key inside.
        var box = StageFrame.CloseUp("Box");
        var buttons = new GameObject[2];
        string[] sides = { "L", "R" };
        for (int i = 0; i < 2; i++)
        {
            buttons[i] = StageFrame.Gimmick("BoxBtn" + sides[i], box).gameObject;
            var flag = buttons[i].AddComponent<St7_BoxBtn>();
            Kit.Set(flag, "GM", gm);
            Kit.Set(flag, "Flag", buttons[i].GetComponent<SpriteRenderer>());
            Kit.Set(flag, "FlagObj", Kit.Sprites("flag" + sides[i] + "_down", "flag" + sides[i] + "_up"));
        }
        var boxOpen = Kit.Sprite("BoxOpen", box, 0, -100, -0.5f).gameObject;
        var item1 = StageFrame.Gimmick("Item1", boxOpen, 0, 0).GetComponent<SpriteRenderer>();
        boxOpen.SetActive(false);

        Kit.Set(gm, "Item", new[] { item0, item1, item2 });
        Kit.Set(gm, "CushionObj", cushion.gameObject);
        Kit.Set(gm, "LadderObj", ladder);
        Kit.Set(gm, "Vent1Obj", vent1);
        Kit.Set(gm, "Vent1UpObj", vent1up);
        Kit.Set(gm, "Vent1HintObj", pattern);
        Kit.Set(gm, "ItemLadderObj", StageFrame.ItemCloseUp("item_ladder_s"));
        Kit.Set(gm, "ItemPenlightObj", StageFrame.ItemCloseUp("item_penlight_s"));
        Kit.Set(gm, "ItemKeyObj", StageFrame.ItemCloseUp("item_key_s"));
        Kit.Set(gm, "BoxOpenObj", boxOpen);
        Kit.Set(gm, "BoxBtns", buttons);
    }
}
