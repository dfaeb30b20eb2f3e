// Stage 5: the box with the colour keypad (R, B, P, O), the penlight, the light in the box and the
// key; the Ferris wheel model that turns on the wall of numbers (the hint).
using UnityEngine;

public static class Stage5
{
    public static void Build()
    {
        var gm = StageFrame.Build<GM_St5>();
        var rooms = StageFrame.Rooms;
        StageFrame.Gimmick("Ferris", rooms[2]);
        StageFrame.Gimmick("BoxTenkeyUp", rooms[3]);
        var item0 = StageFrame.Gimmick("Item0", rooms[4]).GetComponent<SpriteRenderer>();

        // The wall of numbers: the place for the wheel, the wheel set on it (a circle to turn and
        // its ten cars), hidden until the wheel is put there.
        var ferris = StageFrame.CloseUp("Ferris");
        var ferrisnum = StageFrame.Gimmick("FerrisNum", ferris).gameObject;
        var dummy = Kit.Sprite("FerrisDummy", ferris, 0, 0, -1);
        dummy.enabled = false;
        var circle = StageFrame.Gimmick("FerrisCircle0", ferris, 0, 0, -3).gameObject;
        circle.SetActive(false);
        var ferriss = Kit.Obj("Ferriss", ferris, 0, 0, -2);
        var cars = Cars(ferriss, "FerrisCar");

        // The wheel as an item: the same circle and cars.
        var itemferris = StageFrame.ItemCloseUp("item_ferris_s");
        var itemcircle = StageFrame.Gimmick("FerrisCircle1", itemferris, 0, 0, -3).gameObject;
        var itemcars = Cars(Kit.Obj("ItemFerriss", itemferris, 0, 0, -2), "ItemFerrisCar");

        // The box: its keypad, and once open the light to shine in and the key it shows.
        var boxup = StageFrame.CloseUp("BoxTenkeyUp");
        var boxtenkey = StageFrame.Gimmick("BoxTenkey", boxup).gameObject;
        var boxopen = Kit.Obj("BoxOpen", boxup, 0, 0, -0.5f);
        boxopen.SetActive(false);
        StageFrame.Gimmick("Light", boxopen, 0, 100);
        var beam = Kit.Sprite("LightBeam", boxopen, 0, -100, -1);
        beam.enabled = false;
        var item2 = StageFrame.Gimmick("Item2", boxopen, 0, -100, -2).GetComponent<SpriteRenderer>();
        item2.enabled = false;
        item2.GetComponent<Collider2D>().enabled = false;

        var keypad = StageFrame.CloseUp("BoxTenkey");
        var buttons = new GameObject[4];
        string[] colours = { "P", "B", "O", "R" };
        for (int i = 0; i < 4; i++)
            buttons[i] = StageFrame.Gimmick("TenkeyBtn" + colours[i], keypad).gameObject;
        var lamps = new[] { Kit.Obj("Lamp0", keypad, -60, -400), Kit.Obj("Lamp1", keypad, 60, -400) };
        lamps[1].SetActive(false);

        // The penlight lies at the bottom of the drawer shelf.
        var item1 = StageFrame.Gimmick("Item1", StageFrame.CloseUps["DrawerBottom"]).GetComponent<SpriteRenderer>();

        Kit.Set(gm, "Item", new[] { item0, item1, item2 });
        Kit.Set(gm, "FerrisDummy", dummy);
        Kit.Set(gm, "Ferriss", ferriss);
        Kit.Set(gm, "FerrisCircle", circle);
        Kit.Set(gm, "ItemFerrisCircle", itemcircle);
        Kit.Set(gm, "FerrisNum", ferrisnum);
        Kit.Set(gm, "FerrisObj", cars);
        Kit.Set(gm, "ItemFerrisObj", itemcars);
        Kit.Set(gm, "BoxTenkeyObj", boxtenkey);
        Kit.Set(gm, "BoxTenkeyUpObj", boxup);
        Kit.Set(gm, "BoxOpenObj", boxopen);
        Kit.Set(gm, "TenkeyBtn", buttons);
        Kit.Set(gm, "Lamp", lamps);
        Kit.Set(gm, "ItemFerris", itemferris);
        Kit.Set(gm, "ItemPenlight", StageFrame.ItemCloseUp("item_penlight_s"));
        Kit.Set(gm, "ItemKeyObj", StageFrame.ItemCloseUp("item_key_s"));
        Kit.Set(gm, "LightObj", beam);
    }

    /// <summary>Ten cars round the wheel, 36 degrees apart.</summary>
    private static SpriteRenderer[] Cars(GameObject wheel, string name)
    {
        var cars = new SpriteRenderer[10];
        for (int i = 0; i < 10; i++)
        {
            double a = i * System.Math.PI / 5;
            cars[i] = Kit.Sprite(name + i, wheel, (float)(200 * System.Math.Sin(a)), (float)(200 * System.Math.Cos(a)));
        }
        return cars;
    }
}
