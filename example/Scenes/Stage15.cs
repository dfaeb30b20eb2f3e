// Stage 15: the door keypad (1, 2, 9, 5); candle, wire bird, hammer, hole, and the box poured by a tilt.
using UnityEngine;

public static class Stage15
{
    public static void Build()
    {
        var gm = StageFrame.Build<GM_St15>();
        var rooms = StageFrame.Rooms;
        var item0 = StageFrame.Gimmick("Item0", rooms[1]).GetComponent<SpriteRenderer>();

        // The wire bird in front of the fireplace; the fire and the lit bird fade in.
        var bird0 = StageFrame.Gimmick("Bird0", rooms[2]).gameObject;
        var bird1 = Kit.Sprite("Bird1", bird0, 0, 0, -0.1f);
        var fire = Kit.Sprite("Fire", StageFrame.Gimmicks["Danro"].gameObject, 0, 0, -0.1f);
        bird1.color = new Color(1, 1, 1, 0);
        fire.color = new Color(1, 1, 1, 0);

        // The floor that the hammer breaks, and the box under it; both hidden at first.
        var hole = StageFrame.Gimmick("Hole", rooms[3]).GetComponent<SpriteRenderer>();
        var item2 = StageFrame.Gimmick("Item2", rooms[3]).GetComponent<SpriteRenderer>();
        foreach (var hidden in new[] { hole, item2 })
        {
            hidden.enabled = false;
            hidden.collider2D.enabled = false;
        }

        // The hammer in the middle drawer, shown when it opens.
        var item1 = StageFrame.Gimmick("Item1", StageFrame.CloseUps["DrawerShelf"]).GetComponent<SpriteRenderer>();
        item1.enabled = false;
        item1.collider2D.enabled = false;

        // Button N shows the digit of "GraphicN".
        StageFrame.DoorKeypad(gm, true, StageFrame.Numbers(1, 9));

        // The box's close-up: its cover comes off, and the water inside pours out when tilted.
        var boxup = StageFrame.ItemCloseUp("item_box1_s");
        var cover = StageFrame.Gimmick("BoxCover", boxup).gameObject;
        cover.collider2D.enabled = false;
        var water = Kit.Sprite("Water", boxup, 0, -200);
        water.transform.localScale = new Vector3(1, 20, 1);

        Kit.Set(gm, "Item", new[] { item0, item1, item2 });
        Kit.Set(gm, "ItemCandleObj", StageFrame.ItemCloseUp("item_candle_s"));
        Kit.Set(gm, "ItemHammerObj", StageFrame.ItemCloseUp("item_hammer_s"));
        Kit.Set(gm, "ItemBoxObj", new[] { boxup });
        StageFrame.ItemCloseUp("item_box2_s");
        Kit.Set(gm, "FireObj", fire);
        Kit.Set(gm, "Bird0Obj", bird0);
        Kit.Set(gm, "Bird1Obj", bird1);
        Kit.Set(gm, "HoleObj", hole);
        Kit.Set(gm, "BoxCoverObj", cover);
        Kit.Set(gm, "WaterObj", water);
    }
}
