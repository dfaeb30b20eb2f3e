// What `look` prints of a stage scene: the dialogue and its speaker, the room, the stage number, open close-ups and the item slots.
using System.Linq;
using System.Text;
using UnityEngine;

public static class StageLook
{
    public static void Describe(StringBuilder s)
    {
        NGUIManager ui = Singleton<NGUIManager>.Instance;
        GM_Base gm = Singleton<GM_Base>.Instance;
        // Singleton gives null when the scene has no such script, so outside a stage scene nothing
        // is appended.
        if (ui == null || gm == null)
            return;
        NGUI_Toolbar_B toolB = gm.toolB;
        if (toolB.Text.gameObject.activeSelf)
        {
            var names = toolB.NameText.Where(n => n.gameObject.activeSelf).Select(n => n.text);
            // A portrait counts as dark when its Chara sprite's red channel is below 1; for
            // example, a tint of 0.4 grey gives r 0.4 and the suffix " (dark)".
            var faces = toolB.Chara.Where(c => c.gameObject.activeSelf).Select(c => c.name + (((UI2DSprite)Kit.Get(c, "Chara")).color.r < 1 ? " (dark)" : ""));
            s.Append("\n  text " + toolB.OldTextNo + ": " + toolB.Text.text.Replace("\n", " / "));
            s.Append("\n  speaker: " + string.Join(", ", names) + (faces.Any() ? "   portraits: " + string.Join(", ", faces) : ""));
        }
        s.Append("\n  room " + toolB.StageState);
        var number = (NoChange)Object.FindObjectOfType(typeof(NoChange));
        // With no NoChange in the scene, digits stays null and the line is skipped. Otherwise only
        // sprites active in the hierarchy count, and their sprite names are joined with no
        // separator, in array order.
        var digits = number == null ? null : ((UISprite[])Kit.Get(number, "Nums")).Where(n => n.gameObject.activeInHierarchy).Select(n => n.spriteName);
        if (digits != null && digits.Any())
            s.Append("\n  stage number " + string.Concat(digits));
        // Null entries in the close-up arrays are skipped before their names are read.
        var up = gm.gimmic_group.GimmicObj.Where(g => g != null && g.activeSelf).Select(g => g.name).ToList();
        var itemup = gm.gimmic_item_group.GimmicObj.Where(g => g != null && g.activeSelf).Select(g => g.name).ToList();
        if (up.Count > 0)
            s.Append("\n  close-up: " + string.Join(", ", up));
        if (itemup.Count > 0)
            s.Append("\n  item close-up: " + string.Join(", ", itemup));
        NGUI_Toolbar_T toolT = gm.toolT;
        // A disabled slot prints "-". For an enabled slot ItemUpFlg wins over ItemPushFlg, so a
        // slot with both flags set reads "ItemBox2 <sprite> (examined)".
        var slots = Enumerable.Range(0, toolT.ItemBox.Length).Select(i => "ItemBox" + i + " " + (toolT.ItemBox[i].enabled ? toolT.ItemBox[i].spriteName + (toolT.ItemUpFlg[i] ? " (examined)" : toolT.ItemPushFlg[i] ? " (selected)" : "") : "-"));
        s.Append("\n  items: " + string.Join(", ", slots));
    }
}
