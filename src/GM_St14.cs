/*
 * Runs a stage with a cushion, a memo, a pencil, a sharpener and a four-dial keypad that locks
 * drawer 0, which holds the door key. Items are picked up through the ItemGet methods, and
 * TextUnDisp turns each pickup text into a zoomed item view. Combining the pencil and sharpener
 * gives a second pencil, which fades in a hint on the memo. Dial values live in StoreInt and are
 * checked against ClearCheckInt; success sets TenkeyClear and runs TenkeyClearAnime, which opens
 * drawer 0 through DrawerTap0. Several handlers check the selected inventory item by scanning
 * toolT's ItemPushFlg and SpriteName arrays.
 */
using UnityEngine;
using System.Collections;

public class GM_St14 : GM_Base
{
    [SerializeField]
    private SpriteRenderer[] Item;
    [SerializeField]
    private GameObject ItemMemoObj;
    [SerializeField]
    private GameObject ItemPen1Obj;
    [SerializeField]
    private GameObject ItemPen2Obj;
    [SerializeField]
    private GameObject ItemSharpenerObj;
    [SerializeField]
    private GameObject ItemKeyObj;

    [SerializeField]
    private GameObject CushionObj;

    [SerializeField]
    private GameObject MemoObj;
    [SerializeField]
    private SpriteRenderer MemoHintObj;

    [SerializeField]
    private GameObject ShelfTenkeyObj;
    /// <summary>
    /// Set only in TenkeyClearAnime. It switches DrawerTap0 from passing taps on to the keypad to
    /// actually opening the drawer.
    /// </summary>
    private bool TenkeyClear;
    [SerializeField]
    private GameObject[] Lamp;
    [SerializeField]
    private GameObject[] TenkeyBtn;
    [SerializeField]
    private SpriteRenderer[] FontObj;
    [SerializeField]
    private Sprite[] FontString;

    //クッションフラグ
    private bool cushionflg;
    //メモフラグ
    private bool memook;

    //-------------------------------------------------
    private int[] StoreInt = new int[4];
    /// <summary>
    /// Target value for each dial, in dial order. StoreInt starts at all zeros, and each entry is
    /// an index into FontString.
    /// </summary>
    private int[] ClearCheckInt = { 5, 5, 4, 3 };

    //-------------------------------------------------

    public GM_St14()
    {

    }

    public override void Awake()
    {
        base.Awake();
    }

    public override void Start()
    {
        base.Start();
        stage_group.GetGimmicEvent("Cushion").DownEvent = CushionTap;

        gimmic_item_group.GetGimmicEvent("Pen1").DownEvent = Pen1Tap;
        gimmic_item_group.GetGimmicEvent("Sharpener").DownEvent = SharpenerTap;

        gimmic_item_group.GetGimmicEvent("Memo").DownEvent = MemoTap;
        gimmic_group.GetGimmicEvent("ShelfTenkey").DownEvent = ShelfTenkeyTap;
        gimmic_group.GetGimmicEvent("TenkeyBtn0").DownEvent = TenkeyBtnPush0;
        gimmic_group.GetGimmicEvent("TenkeyBtn1").DownEvent = TenkeyBtnPush1;
        gimmic_group.GetGimmicEvent("TenkeyBtn2").DownEvent = TenkeyBtnPush2;
        gimmic_group.GetGimmicEvent("TenkeyBtn3").DownEvent = TenkeyBtnPush3;
        gimmic_group.GetGimmicEvent("OkBtn").DownEvent = TenkeyCleraCheck;

        stage_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;
        stage_group.GetGimmicEvent("Item1").DownEvent = ItemGet1;
        gimmic_group.GetGimmicEvent("Item2").DownEvent = ItemGet2;
        gimmic_group.GetGimmicEvent("Item4").DownEvent = ItemGet4;
    }

    public override void TextUnDisp(int OldTextNo)
    {
        // Closing the memo's pickup text, shown by ItemGet0, opens the memo's zoomed view,
        // followed by text 181.
        if (OldTextNo == 162)
        {
            ItemMemoObj.SetActive(true);
            
            GimmicItemName = "item_memo_none_s";
            Singleton<NGUIManager>.Instance.gimmic_item_up_flg = true;
            Singleton<NGUIManager>.Instance.GimmicItemUpCollider.SetActive(true);
            Singleton<NGUIManager>.Instance.TextDisp(181, 1);
        }

        if (OldTextNo == 183)//鉛筆
        {
            ItemPen1Obj.SetActive(true);
            GimmicItemName = "item_pen1_s";
            Singleton<NGUIManager>.Instance.gimmic_item_up_flg = true;
            Singleton<NGUIManager>.Instance.GimmicItemUpCollider.SetActive(true);
            Singleton<NGUIManager>.Instance.TextDisp(184, 1);
        }

        if (OldTextNo == 186)//鉛筆削り
        {
            ItemSharpenerObj.SetActive(true);
            GimmicItemName = "item_sharpener_s";
            Singleton<NGUIManager>.Instance.gimmic_item_up_flg = true;
            Singleton<NGUIManager>.Instance.GimmicItemUpCollider.SetActive(true);
            Singleton<NGUIManager>.Instance.TextDisp(187, 1);
        }

        // Closing the text shown inside any of the three zoomed views re-enables the item box that
        // the pickup had locked.
        if (OldTextNo == 181 || OldTextNo == 184 || OldTextNo == 187)
        {
            ItemBoxColliderTrue();
        }
    }

    //-----------------------------------------------------
    IEnumerator TenkeyClearAnime()
    {
        // Set first because the DrawerTap0 call below depends on it. Without it, that call would
        // send ButtonDown to the keypad instead of opening the drawer.
        TenkeyClear = true;
        ItemBoxColliderFlase();
        Singleton<NGUIManager>.Instance.TextDisp(5, 1);
        // The close button and item box stay blocked for the whole sequence, about 1.75 seconds
        // (0.5 + 0.75 + 0.5), so the player can't interrupt it.
        toolB.TextCloseBtn.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        Singleton<NGUIManager>.Instance.GimmicUnDisp();
        yield return new WaitForSeconds(0.75f);
        DrawerTap0();
        yield return new WaitForSeconds(0.5f);
        toolB.TextCloseBtn.SetActive(true);
        ItemBoxColliderTrue();
    }

    //-----------------------------------------------------

    private void TenkeyCleraCheck()
    {
        AudioController.Play("テンキー");
        int count = 0;
        // Counts matching dials. A partial match shows text 6 and leaves the dial values as they
        // are.
        for (int i = 0; i < StoreInt.Length; ++i)
        {
            if (StoreInt[i] == ClearCheckInt[i]) count++;
        }
        if (count != ClearCheckInt.Length)
        {
            Singleton<NGUIManager>.Instance.TextDisp(6, 1);
        }
        else
        {
            AudioController.Play("クリア");
            // Three lamps are turned off and three others on. Then every dial button is disabled,
            // so the values can't change after success.
            Lamp[0].SetActive(false);
            Lamp[1].SetActive(false);
            Lamp[2].SetActive(false);
            Lamp[3].SetActive(true);
            Lamp[4].SetActive(true);
            Lamp[5].SetActive(true);

            for (int i = 0; i < TenkeyBtn.Length; ++i)
            {
                TenkeyBtn[i].collider2D.enabled = false;
            }
            StartCoroutine(TenkeyClearAnime());
        }
    }

    private void TenkeyBtnPush(int No)
    {
        AudioController.Play("テンキー");
        // Each press advances one dial and wraps to 0 when it reaches FontString.Length. For
        // example, a dial at the last sprite index goes back to the first.
        StoreInt[No] += 1;
        if (StoreInt[No] == FontString.Length) StoreInt[No] = 0;

        // After a failed check showed text 6, the next dial press puts text 4 back.
        if (toolB.OldTextNo == 6) Singleton<NGUIManager>.Instance.TextDisp(4, 1);

        // Each dial is drawn in three FontObj slots, No, No+4 and No+8, so FontObj needs at least
        // twelve entries.
        FontObj[No].sprite = FontString[StoreInt[No]];
        FontObj[No + 4].sprite = FontString[StoreInt[No]];
        FontObj[No + 8].sprite = FontString[StoreInt[No]];
    }

    private void TenkeyBtnPush0() { TenkeyBtnPush(0); }
    private void TenkeyBtnPush1() { TenkeyBtnPush(1); }
    private void TenkeyBtnPush2() { TenkeyBtnPush(2); }
    private void TenkeyBtnPush3() { TenkeyBtnPush(3); }

    private void ShelfTenkeyTap()
    {
        Singleton<NGUIManager>.Instance.TextDisp(4, 1);
    }

    //-----------------------------------------------------
    IEnumerator MemoHintDisp()
    {
        // The sharpened pencil is consumed and the memo collider disabled right away, so a second
        // tap can't restart the fade.
        Singleton<NGUIManager>.Instance.ItemDelete("item_pen2_s");
        MemoObj.collider2D.enabled = false;

        ItemBoxColliderFlase();
        toolB.TextCloseBtn.SetActive(false);

        // The fade is timed by timeSinceLevelLoad, not by frame count. Lerp clamps its t to 1, so
        // the last pass, where diff just exceeds 1, still uses alpha 1.
        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;

        float interval = 1.0f;

        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(0.0f, 1.0f, diff / interval);
            MyExtention.SetColor(MemoHintObj, alpha);
            yield return null;
        }

        // With memook set, later memo views through GimmicItemDisp show text 182 instead of 181.
        memook = true;
        ItemBoxColliderTrue();
        Singleton<NGUIManager>.Instance.TextDisp(182, 1);
        toolB.TextCloseBtn.SetActive(true);
    }


    private void MemoTap()
    {
        bool ItemPenCheck = false;
        // The fade starts only if the sharpened pencil is the selected inventory slot. With any
        // other selection the tap does nothing.
        for (int i = 0; i < toolT.ItemBox.Length; ++i)
        {
            if (toolT.ItemPushFlg[i] == true && toolT.SpriteName[i] == "item_pen2_s")
            {
                ItemPenCheck = true;
            }
        }

        if (ItemPenCheck == true)
        {
            StartCoroutine(MemoHintDisp());
        }
    }

    //------------------------------------------------------
    public override void DrawerTap0()
    {
        // Before the code is solved, a tap on drawer 0 is passed on to the keypad object as a
        // ButtonDown message. Afterwards the drawer opens and shows Item[3], and the keypad object
        // is hidden.
        if (TenkeyClear == true)
        {
            Singleton<NGUIManager>.Instance.TextDisp(3, 1);
            AudioController.Play("引き出し");
            DrawerObj[0].collider2D.enabled = false;
            DrawerOpenObj[0].SetActive(true);
            Item[3].enabled = true;
            Item[3].collider2D.enabled = true;
            ShelfTenkeyObj.SetActive(false);
        }
        else
        {
            ShelfTenkeyObj.SendMessage("ButtonDown");
        }
    }

    /// <summary>
    /// Drawer 2 has no lock and opens to expose Item[2], which ItemGet2 turns into the sharpener.
    /// </summary>
    public override void DrawerTap2()
    {
        Singleton<NGUIManager>.Instance.TextDisp(3, 1);
        AudioController.Play("引き出し");
        DrawerObj[2].collider2D.enabled = false;
        DrawerOpenObj[2].SetActive(true);
        Item[2].enabled = true;
        Item[2].collider2D.enabled = true;
    }

    /// <summary>
    /// Closing drawer 0 hides Item[3] and brings the keypad object back, reversing DrawerTap0.
    /// </summary>
    public override void DrawerOpenTap0()
    {
        base.DrawerOpenTap0();
        Item[3].enabled = false;
        Item[3].collider2D.enabled = false;
        ShelfTenkeyObj.SetActive(true);
    }

    public override void DrawerOpenTap2()
    {
        base.DrawerOpenTap2();
        Item[2].enabled = false;
        Item[2].collider2D.enabled = false;
    }

    private void CushionTap()
    {
        AudioController.Play("ボタン");
        Vector3 VecPos = CushionObj.transform.localPosition;
        // Toggles between two heights, 4.65 and 4.25. The first tap moves the cushion to 4.65
        // because cushionflg starts false.
        if (cushionflg == false)
        {
            VecPos.y = 4.65f;
            cushionflg = true;
        }
        else
        {
            VecPos.y = 4.25f;
            cushionflg = false;
        }
        CushionObj.transform.localPosition = VecPos;
    }

    private void Pen1Tap()
    {
        // Tapping the zoomed pencil with the sharpener selected, or the zoomed sharpener with the
        // pencil selected, both lead to ItemGet3.
        bool SharpenerCheck = false;
        for (int i = 0; i < toolT.ItemBox.Length; ++i)
        {
            if (toolT.ItemPushFlg[i] == true && toolT.SpriteName[i] == "item_sharpener_s")
            {
                SharpenerCheck = true;
            }
        }
        if (SharpenerCheck == true)
        {
            ItemGet3();
        }
    }

    private void SharpenerTap()
    {
        bool Pen1Check = false;
        for (int i = 0; i < toolT.ItemBox.Length; ++i)
        {
            if (toolT.ItemPushFlg[i] == true && toolT.SpriteName[i] == "item_pen1_s")
            {
                Pen1Check = true;
            }
        }
        if (Pen1Check == true)
        {
            ItemGet3();
        }
    }

    private void ItemGet0()
    {
        Item[0].gameObject.SetActive(false);
        Singleton<NGUIManager>.Instance.ItemGet("item_memo_none_s");
        ItemBoxColliderFlase();
        Singleton<NGUIManager>.Instance.TextDisp(162);
    }

    private void ItemGet1()
    {
        Item[1].gameObject.SetActive(false);
        Singleton<NGUIManager>.Instance.ItemGet("item_pen1_s");
        ItemBoxColliderFlase();
        Singleton<NGUIManager>.Instance.TextDisp(183);
    }

    private void ItemGet2()
    {
        Item[2].gameObject.SetActive(false);
        Singleton<NGUIManager>.Instance.ItemGet("item_sharpener_s");
        ItemBoxColliderFlase();
        Singleton<NGUIManager>.Instance.TextDisp(186);
    }

    private void ItemGet3()
    {
        AudioController.Play("鉛筆");
        // Both source items are removed before the sharpened pencil is added.
        Singleton<NGUIManager>.Instance.ItemDelete("item_sharpener_s");
        Singleton<NGUIManager>.Instance.ItemDelete("item_pen1_s");
        Singleton<NGUIManager>.Instance.ItemGet("item_pen2_s");
        Singleton<NGUIManager>.Instance.TextDisp(185, 1);
    }

    private void ItemGet4()
    {
        // Item[3] is the object shown in drawer 0 after the code is solved. Unlike the other
        // pickups here, this one doesn't lock the item box.
        Item[3].gameObject.SetActive(false);
        Singleton<NGUIManager>.Instance.ItemGet("item_key_s");
        Singleton<NGUIManager>.Instance.TextDisp(16);
    }

    public override void GimmicItemDisp(string Name)//アイテムの中身を表示
    {
        // Name is stored as the current item view; for the memo, the text chosen depends on
        // memook.
        GimmicItemName = Name;
        if (Name == "item_memo_none_s")
        {
            if (memook == false) Singleton<NGUIManager>.Instance.TextDisp(181, 1);
            else Singleton<NGUIManager>.Instance.TextDisp(182, 1);
        }
    }

    public override void DoorCloseTap()
    {
        // The door opens only when the key is the selected slot: the key is consumed and
        // DoorObj[1] becomes the active, tappable open door. Otherwise the base handling runs.
        bool key = false;
        for (int i = 0; i < toolT.ItemBox.Length; ++i)
        {
            if (toolT.ItemPushFlg[i] == true && toolT.SpriteName[i] == "item_key_s")
            {
                key = true;
            }
        }

        if (key == true)
        {//アイテム持ってれば
            Singleton<NGUIManager>.Instance.ItemDelete("item_key_s");
            Singleton<NGUIManager>.Instance.TextDisp(15, 1);
            DoorObj[0].collider2D.enabled = false;
            DoorObj[1].SetActive(true);
            DoorObj[1].collider2D.enabled = true;
            AudioController.Play("ドア開く");
        }
        else
        {//アイテム持ってなければ
            base.DoorCloseTap();
        }
    }
}
