// The frame that every stage scene ("st1".."st21") holds: game manager, camera, input, the six
// rooms, close-ups, item close-ups, toolbars with item slots, dialogue, menu, hint, clear popup,
// chapter cut-in, stage number and tutorial, with the UI buttons that `press` stands for. Each stage's builder adds its own objects with the
// helpers here. Layout: the screen is 640 x 1136; the shown room sits at (320, 600); the other
// rooms lie off the screen to the right. Each tappable object has its own place; a close-up
// covers the room behind it.
using System.Collections.Generic;
using UnityEngine;

public static class StageFrame
{
    public const int UILayer = 5;
    public const int Slots = 6;

    public static GameObject[] Rooms;
    public static GameObject GimmicGroup;
    public static GameObject GimmicItemGroup;
    public static readonly Dictionary<string, GimmicEventBase> Gimmicks = new Dictionary<string, GimmicEventBase>();
    public static readonly Dictionary<string, GameObject> CloseUps = new Dictionary<string, GameObject>();
    private static readonly Dictionary<GameObject, int> placed = new Dictionary<GameObject, int>();

    private static readonly string[] ChapterStages = { "st1", "st2", "st3", "st4", "st5", "st6", "st7", "st8", "st9", "st10", "st11" };

    /// <summary>Builds the frame with the stage's game manager T and returns it.</summary>
    public static T Build<T>() where T : GM_Base
    {
        Gimmicks.Clear();
        CloseUps.Clear();
        placed.Clear();
        T gm = Kit.Add<T>("GameManager", null, 0, 0, 0, "GameManager");
        Kit.Add<Camera>("View Camera", null, 320, 568, -100, "MainCamera");
        var input = Kit.Add<InputEventTrigger>("Input", null, 0, 0, 0, "Input");
        input.taplayers = 1;
        Kit.Add<SavetoSaver>("SavetoSaver");
        Kit.AdManager();

        // Rooms: BG0 is shown first.
        var stage = Kit.Add<StageGroup>("StageGroup", null, 0, 0, 0, "StageGroup").gameObject;
        Rooms = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            Rooms[i] = Kit.Obj("BG" + i, stage, 320 + 1000 * i, 600, 10, "BG" + i);
            Rooms[i].AddComponent<ObjGroup>();
        }
        GimmicGroup = Kit.Add<GimmicGroup>("GimmicGroup", null, 320, 600, -1, "GimmicGroup").gameObject;
        GimmicItemGroup = Kit.Add<GimmicItemGroup>("GimmicItemGroup", null, 320, 600, -3, "GimmicItemGroup").gameObject;

        // The base gimmicks.
        var doorclose = Gimmick("DoorClose", Rooms[0]);
        Gimmick("DoorOpen", Rooms[0], doorclose.transform.localPosition.x, doorclose.transform.localPosition.y, -0.5f);
        Gimmick("DoorTenkey", Rooms[0]);
        Gimmick("DrawerShelf", Rooms[1]);
        Gimmick("Bottole", Rooms[1]);
        Gimmick("Danro", Rooms[2]);
        Gimmick("PC", Rooms[2]);
        Gimmick("Vent0", Rooms[3]);
        Gimmick("Bed", Rooms[3]);
        Gimmick("Vent1", Rooms[4]);
        Gimmick("Leaky", Rooms[4]);
        var shelf = CloseUp("DrawerShelf");
        for (int i = 0; i < 3; i++)
        {
            var drawer = Gimmick("Drawer" + i, shelf);
            Gimmick("DrawerOpen" + i, shelf, drawer.transform.localPosition.x, drawer.transform.localPosition.y, -1.5f);
        }
        Gimmick("DrawerBottom", shelf);
        CloseUp("DrawerBottom");
        Gimmick("VentCover0", CloseUp("Vent0"));
        Gimmick("VentCover1", CloseUp("Vent1"));

        BuildUI(gm);
        return gm;
    }

    /// <summary>A tappable object with a sprite, a collider and a GimmicEventBase, at the next free place of its room or close-up (or at x, y).</summary>
    public static GimmicEventBase Gimmick(string name, GameObject parent, float? x = null, float? y = null, float z = -1)
    {
        var go = Place(name, parent, x, y, z);
        Kit.Box(go, 80, 80);
        go.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        var g = go.AddComponent<GimmicEventBase>();
        if (!Gimmicks.ContainsKey(name))
            Gimmicks[name] = g;
        // Keypad buttons tween when pressed; OK and Delete also swap their sprite while held,
        // and OK's label follows it.
        if (name.StartsWith("TenkeyBtn") || name == "OkBtn" || name == "DeleteBtn")
            go.AddComponent<ButtonTweenScale>();
        if (name == "OkBtn" || name == "DeleteBtn")
        {
            var change = go.AddComponent<BtnChange>();
            Kit.Set(change, "down", new Sprite(name + "_down"));
            Kit.Set(change, "up", new Sprite(name));
        }
        if (name == "OkBtn")
            Kit.Set(Kit.Add<BtnPos>("OkLabel", parent), "Btn", go);
        return g;
    }

    /// <summary>The door keypad's close-up: TenkeyBtn + each key, Delete, OK, the two lamps (the second,
    /// lit by the right code, off) and, where the stage shows the entry, Num under the keys. Sets the
    /// stage's DoorTenkeyObj, TenkeyBtn, Lamp (and Num) fields.</summary>
    public static void DoorKeypad(GM_Base gm, bool num, params string[] keys)
    {
        var keypad = CloseUp("DoorTenkey");
        var buttons = new GameObject[keys.Length];
        for (int i = 0; i < keys.Length; i++)
            buttons[i] = Gimmick("TenkeyBtn" + keys[i], keypad).gameObject;
        Gimmick("DeleteBtn", keypad);
        Gimmick("OkBtn", keypad);
        var lamps = new[] { Kit.Obj("Lamp0", keypad, -60, -400), Kit.Obj("Lamp1", keypad, 60, -400) };
        lamps[1].SetActive(false);
        if (num)
            Kit.Set(gm, "Num", Kit.Obj("Num", keypad, 0, -250));
        Kit.Set(gm, "DoorTenkeyObj", Gimmicks["DoorTenkey"].gameObject);
        Kit.Set(gm, "TenkeyBtn", buttons);
        Kit.Set(gm, "Lamp", lamps);
    }

    /// <summary>The keys "first" .. "first + count - 1".</summary>
    public static string[] Numbers(int first, int count)
    {
        var keys = new string[count];
        for (int i = 0; i < count; i++)
            keys[i] = (first + i).ToString();
        return keys;
    }

    /// <summary>An object at the next free place of its room or close-up: five a row, 120 apart.</summary>
    public static GameObject Place(string name, GameObject parent, float? x = null, float? y = null, float z = -1)
    {
        int n;
        placed.TryGetValue(parent, out n);
        if (x == null)
            placed[parent] = n + 1;
        return Kit.Obj(name, parent, x ?? -240 + 120 * (n % 5), y ?? 380 - 120 * (n / 5), z);
    }

    /// <summary>A close-up under GimmicGroup, opened by the gimmick of the same name when there is one.</summary>
    public static GameObject CloseUp(string name)
    {
        var up = Kit.Obj(name, GimmicGroup);
        up.AddComponent<ObjGroup>();
        Kit.Box(Kit.Obj("Back", up), 640, 1136);
        CloseUps[name] = up;
        GimmicEventBase opener;
        if (Gimmicks.TryGetValue(name, out opener))
            Kit.Set(opener, "UpObj", up);
        return up;
    }

    /// <summary>An item close-up under GimmicItemGroup, named as the item's sprite.</summary>
    public static GameObject ItemCloseUp(string sprite)
    {
        var up = Kit.Obj(sprite, GimmicItemGroup);
        up.AddComponent<ObjGroup>();
        Kit.Box(Kit.Obj("Back", up), 640, 1136);
        return up;
    }

    private static GameObject UI(string name, GameObject parent, float x, float y, bool active = true)
    {
        var go = Kit.Obj(name, parent, x, y);
        go.layer = UILayer;
        go.SetActive(active);
        return go;
    }

    private static T UI<T>(string name, GameObject parent, float x, float y, bool active = true) where T : Component
    {
        var c = UI(name, parent, x, y).AddComponent<T>();
        c.gameObject.SetActive(active);
        return c;
    }

    private static void BuildUI(GM_Base gm)
    {
        var root = UI("UI Root", null, 0, 0);
        var manager = root.AddComponent<NGUIManager>();
        root.AddComponent<NGUI_Text>();
        Kit.Add<Camera>(UI("UICamera", root, 320, 568)).gameObject.tag = "NGUICamera";
        foreach (var tag in new[] { "GimmicUpCollider", "GimmicItemUpCollider", "TextCollider", "MenuCollider", "FeadCollider" })
            UI(tag, root, 320, 568).tag = tag;
        var feadbg = UI<UISprite>("FeadBG", root, 320, 568);
        feadbg.tag = "FeadBG";
        feadbg.color = new Color(0, 0, 0, 1);

        // Menu and hint.
        var infoobj = UI("Info", root, 0, 0);
        infoobj.tag = "Info";
        var info = infoobj.AddComponent<NGUI_Info>();
        var menu = UI("Menu", root, 320, 568, false);
        Kit.Set(info, "Menu", menu);
        Kit.Shown.Add(menu);
        var hintpanel = UI("HintPanel", root, 320, 568, false);
        Kit.Shown.Add(hintpanel);
        var hintcollider = UI("HintCollider", root, 320, 568);
        hintcollider.tag = "HintCollider";

        // Top toolbar: item slots, menu and hint buttons, the hint view anchored under them.
        var top = UI("Toolbar_T", root, 320, 1080);
        top.tag = "Toolbar_T";
        var toolT = top.AddComponent<NGUI_Toolbar_T>();
        var boxes = new UISprite[Slots];
        var icons = new UISprite[Slots];
        for (int i = 0; i < Slots; i++)
        {
            boxes[i] = UI<UISprite>("ItemBox" + i, top, -250 + 100 * i, 0);
            boxes[i].spriteName = "item_box_off";
            Kit.Box(boxes[i].gameObject, 90, 90);
            Kit.Button(boxes[i].gameObject, "NGUIManager.UseItem", "ItemBox" + i);
            icons[i] = UI<UISprite>("ItemIcon" + i, boxes[i].gameObject, 0, 0);
            icons[i].enabled = false;
        }
        toolT.UseItemBox = boxes;
        toolT.ItemBox = icons;
        toolT.MenuBtn = Kit.Button(UI("MenuBtn", top, 280, 0), "NGUIManager.MenuDisp");
        Kit.Set(toolT, "MenuCloseBtn", Kit.Button(UI("MenuCloseBtn", menu, 280, 480), "NGUIManager.MenuUnDisp"));
        toolT.BtnHint = Kit.Button(UI("BtnHint", menu, 0, 200), "NGUIManager.HintDisp");
        Kit.Set(toolT, "BtnHintClose", Kit.Button(UI("BtnHintClose", hintpanel, 280, 480), "NGUIManager.HintUnDisp"));
        // The menu's support and share buttons.
        string[] menubuttons = { "BtnReportPush", "MoreAppBtnPush", "BtnAsobiPush", "BtnLinePush", "ReviewPush" };
        for (int i = 0; i < menubuttons.Length; i++)
            Kit.Button(UI(menubuttons[i].Replace("Push", ""), menu, 0, 80 - 100 * i), "NGUIManager." + menubuttons[i]);
        Kit.Set(toolT, "HintCollider", hintcollider);
        var hintview = UI<AdWebViewHint>("HintView", root, 320, 1000);
        Kit.Set(hintview, "HintCollider", hintcollider);
        Kit.Set(hintview, "Info", infoobj);
        Kit.Set(toolT, "hintview", hintview);

        // Bottom toolbar: arrows, close buttons, dialogue with names and portraits.
        var bottom = UI("Toolbar_B", root, 320, 80);
        bottom.tag = "Toolbar_B";
        bottom.AddComponent<UIAnchor>();
        var toolB = bottom.AddComponent<NGUI_Toolbar_B>();
        Kit.Set(toolB, "info", info);
        toolB.LeftBtn = UI("LeftBtn", bottom, -270, 0);
        toolB.RightBtn = UI("RightBtn", bottom, 270, 0);
        Kit.Box(toolB.LeftBtn, 80, 80);
        Kit.Box(toolB.RightBtn, 80, 80);
        Kit.Button(toolB.LeftBtn, "NGUIManager.StageArrow", "LeftBtn");
        Kit.Button(toolB.RightBtn, "NGUIManager.StageArrow", "RightBtn");
        toolB.UpCloseBtn = Kit.Button(UI("UpCloseBtn", bottom, 0, 0, false), "NGUIManager.GimmicUnDisp");
        toolB.UpItemCloseBtn = Kit.Button(UI("UpItemCloseBtn", bottom, 0, 0, false), "NGUIManager.GimmicItemUnDisp");
        toolB.TextCloseBtn = Kit.Button(UI("TextCloseBtn", bottom, 250, 60, false), "NGUIManager.TextUnDisp");
        toolB.Text = UI<UILabel>("Text", bottom, 0, 60, false);
        string[] names = { "にこ", "鷹峰 あい", "" };
        toolB.NameText = new UILabel[3];
        toolB.Chara = new CharaChange[3];
        for (int i = 0; i < 3; i++)
        {
            toolB.NameText[i] = UI<UILabel>("Name" + i, bottom, -200, 120, false);
            toolB.NameText[i].text = names[i];
            var chara = UI<CharaChange>("Chara" + i, root, 160 + 160 * i, 400, false);
            Kit.Set(chara, "Chara", UI<UI2DSprite>("Body", chara.gameObject, 0, 0));
            Kit.Set(chara, "Face", UI<UI2DSprite>("Face", chara.gameObject, 0, 100));
            int bodies = i == 2 ? 1 : 3, faces = i == 2 ? 1 : 11;
            chara.CharaSprite = new Sprite[bodies];
            chara.FaceSprite = new Sprite[faces];
            for (int b = 0; b < bodies; b++)
                chara.CharaSprite[b] = new Sprite("chara" + i + "_body" + b);
            for (int f = 0; f < faces; f++)
                chara.FaceSprite[f] = new Sprite("chara" + i + "_face" + f);
            toolB.Chara[i] = chara;
        }

        // Clear popup, scene-change fade, films.
        var rectangle = UI("ClearPopup", root, 320, 568, false);
        Kit.Shown.Add(rectangle);
        var scenefead = UI("SceneFead", root, 320, 568, false);
        var scenefeadbg = UI<UISprite>("SceneFeadBG", scenefead, 0, 0);
        scenefeadbg.color = new Color(0, 0, 0, 0);
        Kit.Set(manager, "info", info);
        Kit.Set(manager, "toolT", toolT);
        Kit.Set(manager, "toolB", toolB);
        Kit.Set(manager, "Rectangle", rectangle);
        Kit.Set(manager, "Fead", scenefead);
        Kit.Set(manager, "FeadBG", scenefeadbg);
        Kit.Set(manager, "HintObj", hintpanel);
        foreach (var row in new[] { "FilmR", "FilmC", "FilmL" })
        {
            var films = new GameObject[4];
            for (int i = 0; i < 4; i++)
                films[i] = UI(row + i, rectangle, 0, 300 - 200 * i);
            Kit.Set(manager, row, films);
        }
        string[] popupbuttons = { "SceneHome", "SceneSelect", "SceneRetry", "SceneNext" };
        for (int i = 0; i < popupbuttons.Length; i++)
            Kit.Button(UI(popupbuttons[i].Replace("Scene", "") + "Btn", rectangle, -240 + 160 * i, -400), "NGUIManager." + popupbuttons[i]);

        // Chapter cut-in (st1-st11), stage number, tutorial.
        if (System.Array.IndexOf(ChapterStages, Application.loadedLevelName) >= 0)
        {
            var cutin = UI("Cutin", root, 320, 568);
            var cutinscript = cutin.AddComponent<NGUI_Cutin>();
            Kit.Set(cutinscript, "Cutin", cutin);
            Kit.Set(cutinscript, "Label", UI<UILabel>("CutinLabel", cutin, 0, 0));
            var cutincollider = UI<UISprite>("CutinCollider", root, 320, 568);
            cutincollider.tag = "CutinCollider";
            Kit.Set(cutinscript, "Collider", cutincollider);
            Kit.Shown.Add(cutin);
        }
        var number = UI<NoChange>("StageNo", top, -280, 60);
        Kit.Set(number, "Nums", new[] { UI<UISprite>("StageNo0", number.gameObject, 0, 0), UI<UISprite>("StageNo1", number.gameObject, 30, 0) });
        var tutorial = UI<NGUITutorial>("Tutorial", root, 320, 568);
        Kit.Set(tutorial, "Tuto", tutorial.gameObject);
        var pages = new GameObject[3];
        for (int i = 0; i < pages.Length; i++)
        {
            pages[i] = UI("TutorialPage" + i, tutorial.gameObject, 0, 0, i == 0);
            Kit.Shown.Add(pages[i]);
        }
        Kit.Set(tutorial, "BG", pages);
        Kit.Set(tutorial, "RightBtn", Kit.Button(UI("TutorialRightBtn", tutorial.gameObject, 270, 0), "NGUITutorial.ArrowBtnPush", "RightBtn"));
        Kit.Set(tutorial, "LeftBtn", Kit.Button(UI("TutorialLeftBtn", tutorial.gameObject, -270, 0), "NGUITutorial.ArrowBtnPush", "LeftBtn"));
        Kit.Button(UI("TutorialCloseBtn", tutorial.gameObject, 270, 480), "NGUITutorial.Close");
        Kit.Shown.Add(tutorial.gameObject);
    }
}
