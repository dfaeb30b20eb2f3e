// Stage 8: the white arrow on the painting shows the colours, the ship's parts coloured (2, 4, 3 taps) give the red arrow, which frees the key.
using UnityEngine;

public static class Stage8
{
    public static void Build()
    {
        var gm = StageFrame.Build<GM_St8>();
        var rooms = StageFrame.Rooms;
        StageFrame.Gimmick("PictureArrow", rooms[2]);
        StageFrame.Gimmick("PictureShip", rooms[3]);

        // The white arrow behind the vent cover.
        var item0 = StageFrame.Gimmick("Item0", StageFrame.CloseUps["Vent1"]).GetComponent<SpriteRenderer>();
        item0.collider2D.enabled = false;

        // Each picture has a room view ([0]) and a close-up view ([1]).
        var arrowUp = StageFrame.CloseUp("PictureArrow");
        var arrowClosed = new[] { Kit.Sprite("PictureArrowClose", rooms[2], -240, 260, -0.5f).gameObject, StageFrame.Gimmick("PictureArrowUp", arrowUp, 0, 200).gameObject };
        // The key lies behind the painting: it can be reached once the painting is gone.
        var item2 = StageFrame.Gimmick("Item2", arrowUp, 0, 200, -0.5f).GetComponent<SpriteRenderer>();
        var arrowOpen = Kit.Sprite("PictureArrowOpen", rooms[2], -240, 260, -0.6f);
        arrowOpen.gameObject.SetActive(false);
        var dummy2 = Kit.Sprite("DummyItem2", rooms[2], -240, 140, -0.5f);
        dummy2.enabled = false;
        var white = new[] { Kit.Sprite("ArrowWhite0", rooms[2], -200, 260, -0.7f), Kit.Sprite("ArrowWhite1", arrowUp, 0, 0, -0.7f) };
        var colours = new[] { Kit.Sprite("PicColor0", rooms[2], -280, 260, -0.7f), Kit.Sprite("PicColor1", arrowUp, 0, -100, -0.7f) };
        var red = new[] { Kit.Sprite("ArrowRed0", rooms[2], -200, 260, -0.8f), Kit.Sprite("ArrowRed1", arrowUp, 0, 0, -0.8f) };
        foreach (var s in white)
            s.enabled = false;
        foreach (var s in colours)
            s.SetColor(0);
        foreach (var s in red)
            s.enabled = false;
        // The painting around the arrow, which fades as the painting comes off.
        var frame = new[] { Kit.Sprite("PictureFrame0", arrowUp, -200, -300, -0.5f), Kit.Sprite("PictureFrame1", arrowUp, 200, -300, -0.5f) };

        var shipUp = StageFrame.CloseUp("PictureShip");
        string[] parts = { "ShipTop", "ShipCenter", "ShipBottom" };
        for (int i = 0; i < parts.Length; i++)
        {
            var inRoom = Kit.Sprite(parts[i] + "Room", rooms[3], -240, 260 - 40 * i, -0.5f);
            Kit.Set(gm, parts[i], new[] { inRoom, StageFrame.Gimmick(parts[i], shipUp).GetComponent<SpriteRenderer>() });
        }
        var bgClose = new[] { Kit.Sprite("BGClose0", rooms[3], 200, 0, 1).gameObject, Kit.Sprite("BGClose1", shipUp, 0, -200, 0.5f).gameObject };
        var bgOpen = new[] { Kit.Sprite("BGOpen0", rooms[3], 200, 0, 1).gameObject, Kit.Sprite("BGOpen1", shipUp, 0, -200, 0.5f).gameObject };
        foreach (var bg in bgOpen)
            bg.SetActive(false);
        var dummy1 = Kit.Sprite("DummyItem1", rooms[3], 200, 0, 0.5f);
        dummy1.enabled = false;
        // The red arrow shows in the opened wall of the ship close-up.
        var item1 = StageFrame.Gimmick("Item1", shipUp, 0, -200).GetComponent<SpriteRenderer>();
        item1.enabled = false;
        item1.collider2D.enabled = false;

        Kit.Set(gm, "Item", new[] { item0, item1, item2 });
        Kit.Set(gm, "ItemArrowObj", StageFrame.ItemCloseUp("item_arrow_s"));
        Kit.Set(gm, "ItemArrowRedObj", StageFrame.ItemCloseUp("item_red_s"));
        Kit.Set(gm, "ItemKeyObj", StageFrame.ItemCloseUp("item_key_s"));
        Kit.Set(gm, "ArrowWhiteObj", white);
        Kit.Set(gm, "PicColorObj", colours);
        Kit.Set(gm, "BGCloseObj", bgClose);
        Kit.Set(gm, "BGOpenObj", bgOpen);
        Kit.Set(gm, "DummyItem1", dummy1);
        Kit.Set(gm, "ArrowRed", red);
        Kit.Set(gm, "PictureArrowCloseObj", arrowClosed);
        Kit.Set(gm, "PictureArrowOpenObj", new[] { arrowOpen });
        Kit.Set(gm, "DummyItem2", dummy2);
        Kit.Set(gm, "UnDispObj", frame);
    }
}
