/*
 * Runs a stage where the player takes a pipe from a drawer, taps a pipe fixture to reach a memo,
 * and enters a three-character code on a keypad to open the door. Each pickup shows a text, and
 * when that text closes TextUnDisp opens a zoomed item view with a second text; closing that one
 * re-enables the item box. Keypad state lives only in the children of Num, named No0, No1, No2 in
 * entry order. TenkeyBtnPush adds them, TenkeyInit destroys them and TenkeyCleraCheck reads their
 * sprite names.
 */
using UnityEngine;

public class GM_St13 : GM_Base
{
    //--------------------------------------------------
    [SerializeField]
    private SpriteRenderer[] Item;
    [SerializeField]
    private GameObject ItemPipeObj;
    [SerializeField]
    private GameObject ItemMemoObj;

    [SerializeField]
    private GameObject[] PipeObj;
    /// <summary>
    /// Set once Item0 is taken. From then on DrawerTap0 uses the base drawer handling instead of
    /// offering the pipe again.
    /// </summary>
    private bool itempipeget;

    [SerializeField]
    private GameObject DoorTenkeyObj;
    [SerializeField]
    private GameObject Num;
    [SerializeField]
    private GameObject[] TenkeyBtn;
    [SerializeField]
    private GameObject[] Lamp;
    /// <summary>
    /// Local x positions for the shown characters: index 0 takes the newest character and higher
    /// indexes hold older ones. TenkeyBtnPush indexes it up to ClearCheckString.Length - 1, so it
    /// needs at least that many entries.
    /// </summary>
    private float[] NumPos = { 0.78f, 0.43f, 0.08f };
    /// <summary>
    /// The code is accepted only when the sprite names of No0, No1 and No2, in that order, equal
    /// these strings.
    /// </summary>
    private string[] ClearCheckString = { "き", "り", "ん" };

    //--------------------------------------------------
    public GM_St13()
    {

    }

    public override void Awake()
    {
        base.Awake();
    }

    public override void Start()
    {
        base.Start();
        stage_group.GetGimmicEvent("Poster").DownEvent = PosterTap;

        gimmic_item_group.GetGimmicEvent("Pipe0").DownEvent = PipeTap0;
        gimmic_item_group.GetGimmicEvent("Pipe1").DownEvent = PipeTap1;
        gimmic_group.GetGimmicEvent("TenkeyBtn1").DownEvent = TenkeyBtnPush1;
        gimmic_group.GetGimmicEvent("TenkeyBtn2").DownEvent = TenkeyBtnPush2;
        gimmic_group.GetGimmicEvent("TenkeyBtn3").DownEvent = TenkeyBtnPush3;
        gimmic_group.GetGimmicEvent("TenkeyBtn4").DownEvent = TenkeyBtnPush4;
        gimmic_group.GetGimmicEvent("TenkeyBtn5").DownEvent = TenkeyBtnPush5;
        gimmic_group.GetGimmicEvent("TenkeyBtn6").DownEvent = TenkeyBtnPush6;
        gimmic_group.GetGimmicEvent("TenkeyBtn7").DownEvent = TenkeyBtnPush7;
        gimmic_group.GetGimmicEvent("TenkeyBtn8").DownEvent = TenkeyBtnPush8;
        gimmic_group.GetGimmicEvent("TenkeyBtn9").DownEvent = TenkeyBtnPush9;
        gimmic_group.GetGimmicEvent("DeleteBtn").DownEvent = TenkeyInit;
        gimmic_group.GetGimmicEvent("OkBtn").DownEvent = TenkeyCleraCheck;

        gimmic_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;
        gimmic_item_group.GetGimmicEvent("Item1").DownEvent = ItemGet1;
    }

    public override void TextUnDisp(int OldTextNo)
    {
        // Closing the pipe's pickup text opens its zoomed view. GimmicItemName, the raised flag
        // and the collider put NGUIManager into item-view mode before text 177 appears.
        if (OldTextNo == 176)//パイプ
        {
            ItemPipeObj.SetActive(true);
            GimmicItemName = "item_kani_s";
            Singleton<NGUIManager>.Instance.gimmic_item_up_flg = true;
            Singleton<NGUIManager>.Instance.GimmicItemUpCollider.SetActive(true);
            Singleton<NGUIManager>.Instance.TextDisp(177, 1);
        }

        if (OldTextNo == 162)//メモ
        {
            ItemMemoObj.SetActive(true);
            GimmicItemName = "item_memo_face_s";
            Singleton<NGUIManager>.Instance.gimmic_item_up_flg = true;
            Singleton<NGUIManager>.Instance.GimmicItemUpCollider.SetActive(true);
            Singleton<NGUIManager>.Instance.TextDisp(179, 1);
        }

        // The pipe fixture becomes tappable only after the pipe's view text closes, so PipeTap0
        // can't run before the pipe has been picked up and viewed.
        if (OldTextNo == 177)//カニパイプ
        {
            ItemBoxColliderTrue();
            PipeObj[0].collider2D.enabled = true;
        }

        if (OldTextNo == 179)//メモ
        {
            ItemBoxColliderTrue();
        }
    }

    //---------------------------------------------------
    private void TenkeyInit()
    {
        AudioController.Play("デジタルテンキー");
        // j is fixed from the child count on entry, and each child is found by its name No0 up to
        // No(j-1). Unity's Destroy takes effect after the current frame, so the children are still
        // there while the loop runs.
        for (int i = 0, j = Num.transform.childCount; i < j; ++i)
        { Destroy(Num.transform.FindChild("No" + i).gameObject); }
    }

    private void TenkeyCleraCheck()
    {
        int ChildCount = Num.transform.childCount;
        // An entry of any length other than three is cleared and shows text 6, the same response
        // as a wrong code.
        if (ChildCount != ClearCheckString.Length)
        {
            TenkeyInit();
            Singleton<NGUIManager>.Instance.TextDisp(6, 1);
        }
        else
        {
            int count = 0;
            // Counts positions whose sprite name matches. Every position must match, so the right
            // characters in the wrong order still fail.
            for (int i = 0; i < ClearCheckString.Length; ++i)
            {
                string ColorName = Num.transform.FindChild("No" + i).gameObject.GetComponent<SpriteRenderer>().sprite.name;
                if (ClearCheckString[i] == ColorName) count++;
            }
            if (count != ClearCheckString.Length)
            {
                TenkeyInit();
                Singleton<NGUIManager>.Instance.TextDisp(6, 1);
            }
            else
            {
                AudioController.Play("クリア");
                Lamp[0].SetActive(false);
                Lamp[1].SetActive(true);

                // On success every keypad button, the keypad's door collider and the closed door's
                // collider are switched off. DoorObj[1] is made active and tappable, so the code
                // can't be entered again.
                for (int i = 0; i < TenkeyBtn.Length; ++i)
                {
                    TenkeyBtn[i].collider2D.enabled = false;
                }
                DoorTenkeyObj.collider2D.enabled = false;
                DoorObj[0].collider2D.enabled = false;
                DoorObj[1].SetActive(true);
                DoorObj[1].collider2D.enabled = true;
                Singleton<NGUIManager>.Instance.TextDisp(5, 1);
            }
        }
    }

    private void TenkeyBtnPush(int No)
    {
        AudioController.Play("デジタルテンキー");
        int ChildCount = Num.transform.childCount;
        // Once three characters are shown, further presses only play the sound.
        if (ChildCount == ClearCheckString.Length) return;

        // If the last text shown was 6, from a failed check, typing again puts text 4 back.
        if (toolB.OldTextNo == 6) Singleton<NGUIManager>.Instance.TextDisp(4, 1);

        GameObject Obj = (GameObject)GameObject.Instantiate(Resources.Load("st13_Font" + No));
        Obj.transform.parent = Num.transform;
        // The name is taken from the count before this character was added, so names stay No0,
        // No1, No2 in entry order. TenkeyInit and TenkeyCleraCheck both rely on that order.
        Obj.name = "No" + ChildCount;
        Obj.transform.localPosition = new Vector3(NumPos[0], 1.21f, -0.1f);

        if (ChildCount == 0) return;

        // Each older character moves one slot: No i goes to NumPos[ChildCount - i]. For example,
        // with two characters present, the new No2 sits at 0.78, No1 moves to 0.43 and No0 to
        // 0.08.
        for (int i = 0; i < ChildCount; ++i)
        {
            Num.transform.FindChild("No" + i).transform.localPosition = new Vector3(NumPos[ChildCount - i], 1.21f, -0.1f);
        }
    }

    private void TenkeyBtnPush1() { TenkeyBtnPush(1); }
    private void TenkeyBtnPush2() { TenkeyBtnPush(2); }
    private void TenkeyBtnPush3() { TenkeyBtnPush(3); }
    private void TenkeyBtnPush4() { TenkeyBtnPush(4); }
    private void TenkeyBtnPush5() { TenkeyBtnPush(5); }
    private void TenkeyBtnPush6() { TenkeyBtnPush(6); }
    private void TenkeyBtnPush7() { TenkeyBtnPush(7); }
    private void TenkeyBtnPush8() { TenkeyBtnPush(8); }
    private void TenkeyBtnPush9() { TenkeyBtnPush(9); }


    //-------------------------------------------------
    private void PosterTap()
    {
        Singleton<NGUIManager>.Instance.TextDisp(180, 1);
    }

    //--------------------------------------------------
    //--------------------------------------------------
    private void PipeTap0()
    {
        // Switches the fixture to its second state and makes Item[1] tappable. PipeTap1 restores
        // the first state and disables Item[1]'s collider again.
        PipeObj[0].SetActive(false);
        PipeObj[1].SetActive(true);
        Item[1].collider2D.enabled = true;
        Singleton<NGUIManager>.Instance.TextDisp(178, 1);
    }

    private void PipeTap1()
    {
        PipeObj[0].SetActive(true);
        PipeObj[1].SetActive(false);
        Item[1].collider2D.enabled = false;
    }

    //--------------------------------------------------
    public override void DrawerTap0()
    {
        // Until the pipe is taken, opening the drawer shows Item[0] and makes it tappable. After
        // that the base drawer handling is used.
        if (itempipeget == true)
        {
            base.DrawerTap0();
        }
        else
        {
            AudioController.Play("引き出し");
            DrawerObj[0].collider2D.enabled = false;
            DrawerOpenObj[0].SetActive(true);
            Item[0].enabled = true;
            Item[0].collider2D.enabled = true;
            Singleton<NGUIManager>.Instance.TextDisp(3, 1);
        }
    }

    public override void DrawerOpenTap0()
    {
        base.DrawerOpenTap0();
        // Closing the drawer also hides the pipe and turns off its collider, so it can't be taken
        // through a closed drawer.
        Item[0].enabled = false;
        Item[0].collider2D.enabled = false;
    }

    //---------------------------------------------------
    private void ItemGet0()
    {
        // The flag is set before the pickup text, so the drawer stops offering the pipe. The item
        // box stays locked until the chain started by text 176 ends in TextUnDisp.
        itempipeget = true;
        Item[0].gameObject.SetActive(false);
        Singleton<NGUIManager>.Instance.ItemGet("item_pipe_s");
        ItemBoxColliderFlase();
        Singleton<NGUIManager>.Instance.TextDisp(176);
    }

    private void ItemGet1()
    {
        Item[1].gameObject.SetActive(false);
        // The pipe item is consumed and replaced by the memo, and text 162 starts the memo's view
        // chain in TextUnDisp.
        Singleton<NGUIManager>.Instance.ItemDelete("item_pipe_s");
        Singleton<NGUIManager>.Instance.ItemGet("item_memo_face_s");
        ItemBoxColliderFlase();
        Singleton<NGUIManager>.Instance.TextDisp(162);
    }

    public override void DoorCloseTap()
    {
        base.DoorCloseTap();
    }

    public override void DoorOpenTap()
    {
        // The door sound plays before the base handling runs.
        AudioController.Play("ドア開く");
        base.DoorOpenTap();
    }
}
