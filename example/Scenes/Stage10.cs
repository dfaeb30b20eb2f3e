// Stage 10: the PC window's folders (F, R, E, E, reshuffled after each tap) open the door; the memo read through the magnifier.
using UnityEngine;

public static class Stage10
{
    public static void Build()
    {
        var gm = StageFrame.Build<GM_St10>();
        var rooms = StageFrame.Rooms;
        var item0 = StageFrame.Gimmick("Item0", rooms[5]).GetComponent<SpriteRenderer>();
        // The magnifier lies behind the vent cover.
        var item1 = StageFrame.Gimmick("Item1", StageFrame.CloseUps["Vent0"]).GetComponent<SpriteRenderer>();
        item1.collider2D.enabled = false;

        // The PC: its screen (PCUp) covers the window, which grows out of it with six folders;
        // the opened folder's note (PCOpen) slides up and fades in.
        var pc = StageFrame.CloseUp("PC");
        var pcUp = StageFrame.Gimmick("PCUp", pc, 0, 100, -2).gameObject;
        pcUp.GetComponent<Collider2D>().size = new Vector2(480, 360);
        var window = Kit.Sprite("PCWindow", pc, 0, 100, -0.5f).gameObject;
        Kit.Box(window, 460, 340, false);
        window.transform.localScale = new Vector3(0, 0, 1);
        var folders = new GameObject[6];
        string[] marks = { "A", "C", "E", "F", "R", "T" };
        for (int i = 0; i < 6; i++)
            folders[i] = StageFrame.Gimmick("Folder" + marks[i], window, -150 + 150 * (i % 3), 60 - 120 * (i / 3)).gameObject;
        var pcOpen = StageFrame.Gimmick("PCOpen", pc, 0, -300).GetComponent<SpriteRenderer>();
        pcOpen.collider2D.enabled = false;
        pcOpen.SetColor(0);

        var memoUp = StageFrame.ItemCloseUp("item_memo_re_s");
        var memo = StageFrame.Gimmick("Memo", memoUp).gameObject;
        var memoHint = Kit.Sprite("MemoHint", memoUp, 0, 0, -0.5f).gameObject;
        memoHint.SetActive(false);
        StageFrame.ItemCloseUp("item_mushimegane2_s");

        Kit.Set(gm, "Item", new[] { item0, item1 });
        Kit.Set(gm, "ItemMemoObj", memoUp);
        Kit.Set(gm, "PCUp", pcUp);
        Kit.Set(gm, "PCWindow", window);
        Kit.Set(gm, "MemoObj", memo);
        Kit.Set(gm, "MemoHintObj", memoHint);
        Kit.Set(gm, "FolderBtn", folders);
        Kit.Set(gm, "PCOpenObj", pcOpen);
    }
}
