// The "Result" (ending) scene: fade, black backdrop, the Normal, True and Bad cutscenes with their
// event relays, the BG2 text, logos, three buttons, the dialogue line, two popups and the ads.
using UnityEngine;

public static class ResultScene
{
    public static void Build()
    {
        var root = Kit.Obj("UI Root");
        var result = Kit.Add<Result>("Result", root);
        // The lines run from the first one (the field's default 18 would start mid-dialogue).
        result.TextCnt = 0;

        var fead = Kit.Add<UISprite>("FeadOutBG", root, 320, 568, -10);
        fead.color = new Color(0, 0, 0, 1);
        Kit.Set(result, "FeadOutBG", fead);
        var black = Kit.Sprite("BlackBG", root, 320, 568, -9);
        black.color = new Color(0, 0, 0, 0);
        Kit.Set(result, "BlackBG", black);
        Kit.Shown.Add(fead.gameObject);
        Kit.Shown.Add(black.gameObject);

        // Each cutscene's relay names the AnimationNo that follows its clip; only Normal0 starts shown.
        var normal = Cutscenes(root, result, "Normal", 4, 1);
        var truth = Cutscenes(root, result, "True", 2, 5);
        var bad = Cutscenes(root, result, "Bad", 4, 7);
        normal[0].gameObject.SetActive(true);
        truth[1].clip = "TrueEnd";
        Kit.Set(result, "Normal", normal);
        Kit.Set(result, "True", truth);
        Kit.Set(result, "Bad", bad);

        var bg2text = Kit.Add<UILabel>("BG2Text", normal[2].gameObject);
        bg2text.color = new Color(1, 1, 1, 0);
        Kit.Set(result, "BG2Text", bg2text);
        var bad3bg = Kit.Sprite("Bad3BG", bad[3].gameObject, 0, 0, -1);
        bad3bg.enabled = false;
        Kit.Set(result, "Bad3BG", bad3bg);
        Kit.Shown.Add(bg2text.gameObject);
        Kit.Shown.Add(bad3bg.gameObject);

        // Logo0 ends the true route, Logo1 the bad one; the buttons fade in with them.
        var logos = new SpriteRenderer[2];
        for (int i = 0; i < 2; i++)
        {
            logos[i] = Kit.Sprite("Logo" + i, root, 320, 800, -2);
            logos[i].color = new Color(1, 1, 1, 0);
            Kit.Shown.Add(logos[i].gameObject);
        }
        Kit.Set(result, "Logo", logos);
        string[] names = { "TweetBtn", "LineBtn", "TitleBtn" };
        string[] methods = { "Result.BtnTweetPush", "Result.BtnLinePush", "Result.SceneChange" };
        var buttons = new UI2DSprite[3];
        for (int i = 0; i < 3; i++)
        {
            buttons[i] = Kit.Add<UI2DSprite>(names[i], root, 160 + 160 * i, 300, -3);
            buttons[i].color = new Color(1, 1, 1, 0);
            Kit.Box(buttons[i].gameObject, 120, 80, false);
            Kit.Button(buttons[i].gameObject, methods[i], i == 2 ? "Title" : null);
            Kit.Shown.Add(buttons[i].gameObject);
        }
        Kit.Set(result, "Btn", buttons);

        result.Text = Kit.Add<UILabel>("Text", root, 320, 150, -5);
        result.Text.gameObject.SetActive(false);
        result.TextBG = Kit.Add<UISprite>("TextBG", root, 320, 150, -4);
        result.TextBG.gameObject.SetActive(false);
        Kit.Shown.Add(result.Text.gameObject);
        Kit.Shown.Add(result.TextBG.gameObject);

        Kit.Set(result, "ReviewPopUp", PopUp(root, "ReviewPopUp", "ReviewBtn", "ReviewPush", "ReviewCloseBtn", "ReviewPopUpUnDisp"));
        Kit.Set(result, "BadPopUp", PopUp(root, "BadPopUp", "PopupCloseBtn", "PopupUnDisp"));
        Kit.AdManager();
    }

    /// <summary>Hidden cutscenes NAME0.. with their default clip and a ResultAnimationEnd whose No counts from no.</summary>
    private static Animation[] Cutscenes(GameObject root, Result result, string name, int count, int no)
    {
        var cuts = new Animation[count];
        for (int i = 0; i < count; i++)
        {
            cuts[i] = Kit.Add<Animation>(name + i, root, 320, 600, 0);
            cuts[i].clip = name + i;
            var relay = Kit.Add<ResultAnimationEnd>(cuts[i].gameObject);
            relay.GM = result;
            relay.No = no + i;
            cuts[i].gameObject.SetActive(false);
            Kit.Shown.Add(cuts[i].gameObject);
        }
        return cuts;
    }

    /// <summary>A hidden popup with its buttons side by side, each given as its name and Result's method.</summary>
    private static GameObject PopUp(GameObject root, string name, params string[] buttons)
    {
        var popup = Kit.Add<UISprite>(name, root, 320, 568, -6).gameObject;
        int count = buttons.Length / 2;
        for (int i = 0; i < count; i++)
        {
            var button = Kit.Add<UISprite>(buttons[2 * i], popup, 200 * i - 100 * (count - 1), -150, -1);
            Kit.Box(button.gameObject, 160, 80);
            Kit.Button(button.gameObject, "Result." + buttons[2 * i + 1]);
        }
        popup.SetActive(false);
        Kit.Shown.Add(popup);
        return popup;
    }
}
