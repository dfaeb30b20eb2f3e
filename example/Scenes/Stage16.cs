// Stage 16: the coin in the bottom drawer, the nailed box, the puzzle ring and the two hollows on the door.
using UnityEngine;

public static class Stage16
{
    public static void Build()
    {
        var gm = StageFrame.Build<GM_St16>();
        var rooms = StageFrame.Rooms;
        StageFrame.Gimmick("Box", rooms[2]);
        StageFrame.Gimmick("Poster", rooms[3]);

        // The coin lies in the bottom drawer.
        var item0 = StageFrame.Gimmick("Item0", StageFrame.CloseUps["DrawerBottom"]).GetComponent<SpriteRenderer>();

        // The box: four nails, the lid (tappable once the nails are out) and the open box with the ring.
        var box = StageFrame.CloseUp("Box");
        var nails = new GameObject[4];
        for (int i = 0; i < 4; i++)
            nails[i] = StageFrame.Gimmick("BoxNail" + i, box).gameObject;
        var boxobj = StageFrame.Gimmick("BoxObj", box).gameObject;
        boxobj.GetComponent<Collider2D>().enabled = false;
        var boxopen = StageFrame.Place("BoxOpen", box);
        boxopen.AddComponent<SpriteRenderer>().sprite = new Sprite("BoxOpen");
        boxopen.SetActive(false);
        var item1 = StageFrame.Gimmick("Item1", boxopen, 0, 0, -0.5f).GetComponent<SpriteRenderer>();

        // The puzzle ring's close-up holds its four direction buttons, off until the ring's lines close.
        var ring1 = StageFrame.ItemCloseUp("item_ring1_s");
        var ring = Kit.Sprite("Ring", ring1, 0, 200, -1, "ring0");
        var ringbtns = new GameObject[4];
        string[] marks = { "T", "R", "B", "L" };
        for (int i = 0; i < 4; i++)
        {
            ringbtns[i] = StageFrame.Gimmick("RingBtn" + marks[i], ring1).gameObject;
            ringbtns[i].GetComponent<Collider2D>().enabled = false;
        }

        // The door's recesses: an empty hollow ([2], [3]) until the ring sits in it ([0], [1]).
        var keypad = StageFrame.CloseUp("DoorTenkey");
        var hollows = new[] { StageFrame.Gimmick("Kubomi0", keypad).gameObject, StageFrame.Gimmick("Kubomi1", keypad).gameObject };
        var rings = new SpriteRenderer[4];
        for (int i = 0; i < 4; i++)
        {
            var at = hollows[i % 2].transform.localPosition;
            rings[i] = Kit.Sprite("RingDisp" + i, keypad, at.x, at.y, -0.5f, i < 2 ? "ring_in" : "hollow");
            rings[i].enabled = i >= 2;
        }
        StageFrame.Gimmick("OkBtn", keypad);
        var lamps = new[] { Kit.Obj("Lamp0", keypad, -60, -400), Kit.Obj("Lamp1", keypad, 60, -400) };
        lamps[1].SetActive(false);

        Kit.Set(gm, "Item", new[] { item0, item1 });
        Kit.Set(gm, "ItemCoinObj", StageFrame.ItemCloseUp("item_coin_s"));
        Kit.Set(gm, "ItemRingObj", new[] { ring1 });
        StageFrame.ItemCloseUp("item_ring2_s");
        Kit.Set(gm, "BoxObj", boxobj);
        Kit.Set(gm, "BoxOpenObj", boxopen);
        Kit.Set(gm, "BoxNailObj", nails);
        Kit.Set(gm, "RingDispObj", rings);
        Kit.Set(gm, "KubomiObj", hollows);
        Kit.Set(gm, "RingObj", ring);
        Kit.Set(gm, "RingSptire", Kit.Sprites("ring0", "ring1"));
        Kit.Set(gm, "RingBtn", ringbtns);
        Kit.Set(gm, "Lamp", lamps);
    }
}
