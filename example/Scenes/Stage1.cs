// Stage 1: the opening (dialogue, backgrounds, the deduction puzzle, the letter, the tutorial), then the rubble, the key and the door.
using UnityEngine;

public static class Stage1
{
    public static void Build()
    {
        var gm = StageFrame.Build<GM_St1>();
        var rooms = StageFrame.Rooms;
        var root = GameObject.Find("UI Root");
        var toolB = GameObject.FindGameObjectWithTag("Toolbar_B").GetComponent<NGUI_Toolbar_B>();

        // The room: rubble in front of the key, each piece tappable only after the one before has moved.
        var gareki = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            gareki[i] = StageFrame.Gimmick("Gareki" + i, rooms[0]).gameObject;
            gareki[i].GetComponent<Collider2D>().enabled = i == 0;
        }
        var item0 = StageFrame.Gimmick("Item0", rooms[0]).GetComponent<SpriteRenderer>();
        item0.GetComponent<Collider2D>().enabled = false;

        // The opening: backgrounds over the rooms, the puzzle intro and the puzzle, in a group of the stage.
        var opening = Kit.Obj("Opening", rooms[0].transform.parent.gameObject, 320, 600, -6);
        opening.AddComponent<ObjGroup>();
        var opbg = new SpriteRenderer[4];
        for (int i = 0; i < 4; i++)
        {
            opbg[i] = Kit.Sprite("OpBg" + i, opening, 0, 0, 0.5f - 0.1f * i);
            opbg[i].color = new Color(1, 1, 1, i == 0 ? 1 : 0);
        }
        var clock = Kit.Sprite("ItemClock", opening, 0, 100, -0.5f).gameObject;
        var letter = Kit.Sprite("ItemLetter", opening, 0, 100, -0.5f).gameObject;
        var coffee = Kit.Obj("CoffeeObj", opening, 0, 0, -1);
        var question = Kit.Obj("CoffeeQuestion", opening, 0, 0, -1);
        var coffeetext = Kit.Sprite("CoffeeText", coffee, -6.4f, -2.15f, -0.01f);
        var films = new GameObject[3][];
        string[] rows = { "R", "C", "L" };
        for (int r = 0; r < 3; r++)
        {
            films[r] = new GameObject[4];
            for (int i = 0; i < 4; i++)
                films[r][i] = Kit.Sprite("St1Film" + rows[r] + i, i < 2 ? coffee : question, 0, 450 - 900 * (i % 2), 0.2f).gameObject;
        }

        var logos = new GameObject[4];
        logos[0] = Kit.Sprite("Logo0", question, 0, 320).gameObject;
        logos[1] = StageFrame.Gimmick("Logo1", question, -120, 320).gameObject;
        logos[2] = StageFrame.Gimmick("Logo2", question, 120, 320).gameObject;
        logos[3] = Kit.Sprite("Logo3", question, 0, 320).gameObject;
        // On the screen: slots Col0..Col3 at x 80, 240, 400, 560 (y 700), pieces Pro0..Pro4 at x 100..540 (y 500);
        // only piece 0 and slot 0 take the first drop, Logo2 opens the rest.
        var cols = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            cols[i] = Kit.Sprite("Col" + i, question, -240 + 160 * i, 100, -0.5f).gameObject;
            Kit.Box(cols[i], 60, 60, i == 0);
        }
        var pieces = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            pieces[i] = Kit.Sprite("Pro" + i, question, -220 + 110 * i, -100).gameObject;
            Kit.Box(pieces[i], 100, 100, i == 0);
            var pro = pieces[i].AddComponent<ProCollision>();
            Kit.Set(pro, "GM", gm);
            Kit.Set(pro, "Col", cols);
        }
        var reset = StageFrame.Gimmick("CoffeeResetBtn", question, -120, -300).gameObject;
        var ok = StageFrame.Gimmick("CoffeeOkBtn", question, 120, -300).gameObject;
        reset.GetComponent<Collider2D>().enabled = false;
        ok.GetComponent<Collider2D>().enabled = false;
        var arrow = Kit.Add<Animation>("Arrow", question, -220, 0);
        arrow.clip = "ArrowMove";
        foreach (var go in new[] { clock, letter, coffee, question, logos[0], logos[1], logos[2], logos[3] })
            Kit.Shown.Add(go);

        // Until the tutorial closes: a cover over the rooms, no top toolbar, no arrows.
        var tutocollider = Kit.Obj("TutoCollider", null, 320, 568, -5);
        Kit.Box(tutocollider, 640, 1136);
        foreach (var button in new[] { toolB.LeftBtn, toolB.RightBtn })
        {
            button.GetComponent<Collider2D>().enabled = false;
            button.AddComponent<UISprite>().enabled = false;
        }
        GameObject.Find("Tutorial").SetActive(false);

        // The stage's own UI: the fading cover, the letter pages and the tutorial pages, with their buttons.
        var feadbg = Kit.Add<UISprite>("St1FeadBG", root, 320, 568);
        feadbg.gameObject.layer = StageFrame.UILayer;
        feadbg.color = new Color(0, 0, 0, 1);
        Kit.Box(feadbg.gameObject, 640, 1136);
        var letters = new GameObject[2];
        for (int i = 0; i < 2; i++)
            letters[i] = UI("LetterPage" + i, root, false);
        var tuto = UI("St1Tuto", root, false);
        var tutos = new[] { tuto, UI("St1TutoPage0", tuto, true), UI("St1TutoPage1", tuto, false) };
        Kit.Button(UI("LetterNextBtn", letters[0], true), "GM_St1.LetterNext");
        Kit.Button(UI("LetterBackBtn", letters[1], true), "GM_St1.LetterBack");
        Kit.Button(UI("LetterCloseBtn", letters[1], true), "GM_St1.LetterTextClose");
        Kit.Button(UI("TutoRightBtn", tuto, true), "GM_St1.TutoArrow", "RightBtn");
        Kit.Button(UI("TutoLeftBtn", tuto, true), "GM_St1.TutoArrow", "LeftBtn");
        Kit.Button(UI("TutoCloseBtn", tuto, true), "GM_St1.TutoClose");

        coffee.SetActive(false);
        question.SetActive(false);
        clock.SetActive(false);
        letter.SetActive(false);
        logos[1].SetActive(false);
        logos[2].SetActive(false);
        logos[3].SetActive(false);

        Kit.Set(gm, "GarekiObj", gareki);
        Kit.Set(gm, "Item", new[] { item0 });
        Kit.Set(gm, "KeyObj", StageFrame.ItemCloseUp("item_key_s"));
        Kit.Set(gm, "Toolbar_TObj", GameObject.FindGameObjectWithTag("Toolbar_T"));
        Kit.Set(gm, "St1FeadBG", feadbg);
        Kit.Set(gm, "CoffeeObj", coffee);
        Kit.Set(gm, "CoffeeText", coffeetext);
        Kit.Set(gm, "FilmR", films[0]);
        Kit.Set(gm, "FilmC", films[1]);
        Kit.Set(gm, "FilmL", films[2]);
        Kit.Set(gm, "OpBg", opbg);
        Kit.Set(gm, "CoffeeQuestionObj", question);
        Kit.Set(gm, "ProObj", pieces);
        Kit.Set(gm, "ColObj", cols);
        Kit.Set(gm, "CoffeeButton", new[] { ok, reset });
        Kit.Set(gm, "Arrow", arrow);
        Kit.Set(gm, "LogoObj", logos);
        Kit.Set(gm, "ItemClockObj", clock);
        Kit.Set(gm, "ItemLetterObj", letter);
        Kit.Set(gm, "TutoColliderObj", tutocollider);
        Kit.Set(gm, "TextName", new[] { toolB.NameText[2] });
        Kit.Set(gm, "TutoObj", tutos);
        Kit.Set(gm, "LetterTextObj", letters);
    }

    private static GameObject UI(string name, GameObject parent, bool active)
    {
        var go = Kit.Obj(name, parent, 0, 0);
        go.layer = StageFrame.UILayer;
        go.SetActive(active);
        Kit.Shown.Add(go);
        return go;
    }
}
