// Stage 20: the story from line 216, the rescue puzzle (pieces 1-4 onto Col0-3) and the two endings.
using System.Linq;
using UnityEngine;

public static class Stage20
{
    public static void Build()
    {
        var gm = StageFrame.Build<GM_St20>();
        // The story covers the rooms: their gimmicks exist for the base's lookups only.
        foreach (var g in StageFrame.Gimmicks.Values)
            g.GetComponent<Collider2D>().enabled = false;

        // The story's sprites sit in a group of the stage group, in front of the rooms; the arrows don't move it.
        var story = Kit.Obj("St20", GameObject.FindGameObjectWithTag("StageGroup"), 320, 568, -2);
        story.AddComponent<ObjGroup>();
        var endbg = Sprites(story, "EndBg", 6);
        endbg[1].color = new Color(1, 1, 1, 0);
        endbg[2].color = new Color(0, 0, 0, 1);
        endbg[5].color = new Color(1, 1, 1, 0);
        endbg[2].enabled = endbg[3].enabled = endbg[4].enabled = false;
        var white = Kit.Sprite("WhiteBg", story, 0, 0, -0.5f);
        white.color = new Color(1, 1, 1, 0);

        // Panels 0-3 are shown by the opening, panel 4 grows from nothing, the rest fade in.
        var panels = Sprites(story, "Panel", 17);
        for (int i = 0; i < panels.Length; i++)
            panels[i].color = new Color(1, 1, 1, i < 5 && i != 3 ? 1 : 0);
        for (int i = 0; i < 4; i++)
            panels[i].enabled = false;
        panels[0].transform.localPosition = new Vector3(0, 5.68f, 0);
        panels[1].transform.localPosition = new Vector3(-6.4f, 0, 0);
        panels[2].transform.localPosition = new Vector3(-6.4f, -1, 0);
        panels[3].transform.localPosition = new Vector3(0, 0.5f, 0);
        panels[4].transform.localScale = new Vector3(0, 0, 1);
        var ai = Faces(story, "AIFace", 6);
        var criminal = Faces(story, "CriminalFace", 2);
        var nico = Faces(story, "NicoFace", 2);

        var key = Kit.Obj("Key", story, -3.2f, 0);
        key.SetActive(false);
        var itemkey = Kit.Sprite("ItemKey", key);
        var keybg = Kit.Sprite("KeyBg", key);
        keybg.color = new Color(1, 1, 1, 0.7f);
        var girochin = Kit.Sprite("Girochin0", story, 0, 3);
        girochin.enabled = false;

        // The rescue title, then the puzzle: pieces in a row under the four slots, OK and reset below.
        // A dragged piece follows the finger while each step stays inside its box; the slots lie so far
        // apart that a piece never starts to touch two of them in one step: the last slot touched holds it.
        var rescue = Kit.Obj("Rescue", story, 0, 0, -1);
        rescue.SetActive(false);
        var rescuetext = Kit.Sprite("RescueText", rescue, -6.4f, -2.15f);
        var question = Kit.Obj("RescueQuestion", story, 0, 0, -1);
        question.SetActive(false);
        var films = new GameObject[3][];
        string[] rows = { "R", "C", "L" };
        for (int r = 0; r < 3; r++)
        {
            films[r] = new GameObject[4];
            for (int i = 0; i < 4; i++)
                films[r][i] = Kit.Obj("RescueFilm" + rows[r] + i, i < 2 ? rescue : question, 0, 2 - i);
        }
        var cols = new GameObject[4];
        var pieces = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            cols[i] = Kit.Obj("Col" + i, question, -240 + 160 * i, 150, 0);
            Kit.Box(cols[i]);
        }
        for (int i = 0; i < 4; i++)
        {
            var piece = Kit.Sprite("Piece" + (i + 1), question, -240 + 160 * i, -150, -1);
            Kit.Box(piece.gameObject, 120, 120);
            var pro = piece.gameObject.AddComponent<ProCollision_st20>();
            Kit.Set(pro, "GM", gm);
            Kit.Set(pro, "Col", cols);
            pieces[i] = piece.gameObject;
        }
        var ok = StageFrame.Gimmick("RescueOkBtn", question, 120, -330);
        ok.GetComponent<Collider2D>().enabled = false;
        StageFrame.Gimmick("RescueResetBtn", question, -120, -330);

        // The bad ending's flowers: the host fires their clips' events.
        var flowers = new Animation[2];
        for (int i = 0; i < 2; i++)
        {
            flowers[i] = Kit.Add<Animation>("Flower" + i, story, 0, 0, -1.5f);
            flowers[i].clip = "st20_flower" + i;
            Kit.Set(Kit.Add<St20_FlowerAnimeEnd>(flowers[i].gameObject), "GM", gm);
            flowers[i].gameObject.SetActive(false);
        }
        // Logos 0, 1 and 3 and the texts end the happy ending, logo 2 the bad one.
        var logos = Sprites(story, "Logo", 4);
        var texts = Sprites(story, "HappyText", 2);
        foreach (var s in logos)
            s.color = new Color(1, 1, 1, 0);
        foreach (var s in texts)
            s.color = new Color(1, 1, 1, 0);

        // Over the UI: the opening cover (its collider takes taps), the second cover, the ending buttons.
        var root = GameObject.Find("UI Root");
        var feadbg = new UISprite[2];
        for (int i = 0; i < 2; i++)
        {
            feadbg[i] = Kit.Add<UISprite>("St20FeadBG" + i, root, 320, 568);
            feadbg[i].gameObject.layer = StageFrame.UILayer;
            feadbg[i].color = new Color(0, 0, 0, i == 0 ? 1 : 0);
        }
        Kit.Box(feadbg[0].gameObject, 640, 1136);
        string[] buttons = { "EndHomeBtn", "EndNextBtn" };
        var endbtn = new UISprite[2];
        for (int i = 0; i < 2; i++)
        {
            endbtn[i] = Kit.Add<UISprite>(buttons[i], root, 200 + 240 * i, 300);
            endbtn[i].gameObject.layer = StageFrame.UILayer;
            endbtn[i].color = new Color(1, 1, 1, 0);
            Kit.Box(endbtn[i].gameObject, 200, 80, false);
            Kit.Button(endbtn[i].gameObject, i == 0 ? "NGUIManager.SceneHome" : "NGUIManager.SceneNext");
        }
        Kit.Shown.AddRange(new[] { key, rescue, question, flowers[0].gameObject, flowers[1].gameObject });
        // The endings: shown once the code has faded them in.
        Kit.Shown.AddRange(logos.Select(l => l.gameObject).Concat(texts.Select(t => t.gameObject)).Concat(endbtn.Select(b => b.gameObject)));

        Kit.Set(gm, "Toolbar_TObj", GameObject.FindGameObjectWithTag("Toolbar_T"));
        Kit.Set(gm, "St20FeadBG", feadbg);
        Kit.Set(gm, "EndBg", endbg);
        Kit.Set(gm, "WhiteBg", white);
        Kit.Set(gm, "PanelObj", panels);
        Kit.Set(gm, "AIFaceObj", ai);
        Kit.Set(gm, "CriminalFaceObj", criminal);
        Kit.Set(gm, "NicoFaceObj", nico);
        // The names that the story relabels are the dialogue's own speaker labels.
        Kit.Set(gm, "TextName", GameObject.Find("Toolbar_B").GetComponent<NGUI_Toolbar_B>().NameText);
        Kit.Set(gm, "KeyObj", key);
        Kit.Set(gm, "ItemKeyObj", itemkey);
        Kit.Set(gm, "KeyBgObj", keybg);
        Kit.Set(gm, "GirochinObj", new[] { girochin });
        Kit.Set(gm, "RescueObj", rescue);
        Kit.Set(gm, "RescueText", rescuetext);
        Kit.Set(gm, "RescueQuestionObj", question);
        Kit.Set(gm, "FilmR", films[0]);
        Kit.Set(gm, "FilmC", films[1]);
        Kit.Set(gm, "FilmL", films[2]);
        Kit.Set(gm, "ProObj", pieces);
        Kit.Set(gm, "ColObj", cols);
        Kit.Set(gm, "RescueButton", new[] { ok.gameObject });
        Kit.Set(gm, "Flower", flowers);
        Kit.Set(gm, "LogoObj", logos);
        Kit.Set(gm, "HappyTextObj", texts);
        Kit.Set(gm, "HayppyBtn", endbtn);
        Kit.Set(gm, "HomeBtn", endbtn[0]);
    }

    /// <summary>Sprites NAME0..NAMEn-1 of the story, shown.</summary>
    private static SpriteRenderer[] Sprites(GameObject parent, string name, int n)
    {
        var s = new SpriteRenderer[n];
        for (int i = 0; i < n; i++)
            s[i] = Kit.Sprite(name + i, parent);
        return s;
    }

    /// <summary>Portraits: the first fades in with its panel, the others wait their turn hidden.</summary>
    private static SpriteRenderer[] Faces(GameObject parent, string name, int n)
    {
        var s = Sprites(parent, name, n);
        s[0].color = new Color(1, 1, 1, 0);
        for (int i = 1; i < n; i++)
            s[i].enabled = false;
        return s;
    }
}
