// Stage 2: the door keypad (7, 0, 3, 1) and the knife, the USB stick hidden in it and the PC window.
using UnityEngine;

public static class Stage2
{
    public static void Build()
    {
        var gm = StageFrame.Build<GM_St2>();
        var rooms = StageFrame.Rooms;
        var item0 = StageFrame.Gimmick("Item0", rooms[3]).GetComponent<SpriteRenderer>();

        // The PC close-up: the screen to switch on, the window that grows out of it, the hint.
        var pc = StageFrame.CloseUp("PC");
        var pcup = StageFrame.Gimmick("PCUp", pc).gameObject;
        var window = StageFrame.Gimmick("PCWindow", pc).gameObject;
        window.GetComponent<Collider2D>().enabled = false;
        window.transform.localScale = new Vector3(0, 0, 1);
        var hint = Kit.Sprite("PCHint", pc, 0, -200);
        hint.color = new Color(1, 1, 1, 0);

        // The knife, examined, shows the USB stick in its handle.
        var knife = StageFrame.ItemCloseUp("item_nife_s");
        StageFrame.Gimmick("Item1", knife);
        StageFrame.ItemCloseUp("item_usb_s");

        // The door keypad: ten digits, Delete, OK; the entered digits are children of Num.
        StageFrame.DoorKeypad(gm, true, StageFrame.Numbers(0, 10));

        Kit.Set(gm, "Item", new[] { item0 });
        Kit.Set(gm, "PCUp", pcup);
        Kit.Set(gm, "PCWindow", window);
        Kit.Set(gm, "PCHint", hint);
    }
}
