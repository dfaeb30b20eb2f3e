// Stage 13: the kana keypad on the door (き, り, ん), the pipe in the drawer that hides the memo, and the poster.
using UnityEngine;

public static class Stage13
{
    public static void Build()
    {
        var gm = StageFrame.Build<GM_St13>();
        var rooms = StageFrame.Rooms;
        StageFrame.Gimmick("Poster", rooms[5]);

        // The pipe lies in the top drawer, hidden until the drawer opens.
        var item0 = StageFrame.Gimmick("Item0", StageFrame.CloseUps["DrawerShelf"]).GetComponent<SpriteRenderer>();
        item0.enabled = false;
        item0.collider2D.enabled = false;

        // Button N shows the kana of "st13_FontN" (う き こ さ ぞ ね り る ん).
        StageFrame.DoorKeypad(gm, true, StageFrame.Numbers(1, 9));

        // The pipe's close-up: turning it (Pipe0 -> Pipe1) lets the memo inside be taken.
        var pipeup = StageFrame.ItemCloseUp("item_pipe_s");
        var pipe0 = StageFrame.Gimmick("Pipe0", pipeup).gameObject;
        pipe0.collider2D.enabled = false;
        var pipe1 = StageFrame.Gimmick("Pipe1", pipeup, pipe0.transform.localPosition.x, pipe0.transform.localPosition.y).gameObject;
        pipe1.SetActive(false);
        var item1 = StageFrame.Gimmick("Item1", pipeup).GetComponent<SpriteRenderer>();
        item1.collider2D.enabled = false;

        Kit.Set(gm, "Item", new[] { item0, item1 });
        Kit.Set(gm, "ItemPipeObj", pipeup);
        Kit.Set(gm, "ItemMemoObj", StageFrame.ItemCloseUp("item_memo_face_s"));
        Kit.Set(gm, "PipeObj", new[] { pipe0, pipe1 });
    }
}
