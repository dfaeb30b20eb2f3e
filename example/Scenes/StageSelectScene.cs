// The "StageSelect" scene: the stage buttons st1..st21 on two pages, arrows, fade and films.
using UnityEngine;

public static class StageSelectScene
{
    /// <summary>
    /// Drives the button loop below; with twelve buttons per page, 21 stages leave nine, in three
    /// rows, for the second page.
    /// </summary>
    public const int Stages = 21;

    public static void Build()
    {
        var root = Kit.Obj("UI Root");
        var select = Kit.Add<StageSelect>("StageSelect", root);
        var fead = Kit.Obj("Fead", root, 0, 0, -10);
        var feadbg = Kit.Add<UISprite>("FeadOutBG", fead, 320, 568);
        feadbg.color = new Color(0, 0, 0, 1);
        Kit.Set(select, "Fead", fead);
        Kit.Set(select, "FeadOutBG", feadbg);
        Kit.Set(select, "Toolbar_B", Kit.Add<UIAnchor>("Toolbar_B", root, 320, 0));

        // Twelve stages on the first page, the rest on the second, 800 to the right.
        var page = Kit.Obj("Stage", root);
        for (int no = 1; no <= Stages; no++)
        {
            // Each page is a grid of three columns by four rows. onpage % 3 picks the column, 200
            // apart from x 120, and onpage / 3 picks the row, 160 apart down from y 950. For
            // example, stage 12 (i 11) lands at x 520, y 470, and stage 14 (i 13, onpage 1) at 800
            // + 120 + 200 = 1120, y 950.
            int i = no - 1, onpage = i % 12;
            float x = (i < 12 ? 0 : 800) + 120 + 200 * (onpage % 3);
            var button = Kit.Obj("st" + no, page, x, 950 - 160 * (onpage / 3));
            var sprite = Kit.Add<UI2DSprite>(button);
            // Stage 1 alone passes true and is drawn at full white; every other stage gets false
            // and a 0.4 grey.
            Kit.Box(button, 150, 120, no == 1);
            sprite.color = no == 1 ? new Color(1, 1, 1, 1) : new Color(0.4f, 0.4f, 0.4f, 1);
            button.AddComponent<MyStageSelect>();
            Kit.Button(button, "StageSelect.SelectSecene", "st" + no);
        }
        var right = Kit.Obj("RightBtn", root, 600, 150);
        var left = Kit.Obj("LeftBtn", root, 40, 150);
        left.SetActive(false);
        Kit.Button(right, "StageSelect.MoveVectol", "RightBtn");
        Kit.Button(left, "StageSelect.MoveVectol", "LeftBtn");
        var movebg = Kit.Obj("MoveBG", root, 320, 568, -5);
        movebg.SetActive(false);
        Kit.Set(select, "Stage", page);
        Kit.Set(select, "RightBtn", right);
        Kit.Set(select, "LeftBtn", left);
        Kit.Set(select, "MoveBG", movebg);
        foreach (var row in new[] { "FilmR", "FilmC", "FilmL" })
        {
            var films = new GameObject[2];
            for (int i = 0; i < 2; i++)
                films[i] = Kit.Obj(row + i, root, 0, 1080 - 1040 * i);
            Kit.Set(select, row, films);
        }
        Kit.AdManager();
    }
}
