/*
 * Manages one stage on top of GM_Base, built around a five-digit entry keypad near a Ferris wheel,
 * plus a memo and a key pickup. Each of the eight keypad buttons appends its digit to StoreString;
 * on the fifth press the entry is compared with ClearCheckString. A mismatch clears the entry,
 * while a match disables the keypad, activates TenkeyOpenObj and plays TenkeyClearAnime. The key
 * from Item1, when selected, opens the door in DoorCloseTap.
 */
using UnityEngine;
using System.Collections;

public class GM_St12 : GM_Base
{
	[SerializeField]
	private SpriteRenderer[] Item;		//アイテム
	[SerializeField]
	private GameObject ItemMemoObj;
	[SerializeField]
	private GameObject ItemKeyObj;

	[SerializeField]
	private GameObject[] TenkeyBtn;		//キー配列オブジェクト
	[SerializeField]
	private GameObject FerrisTenkeyObj;		//観覧車テンキー
	[SerializeField]
	private GameObject TenkeyOpenObj;			//テンキーオープン
	private bool TenkeyClear;
	private bool itemkeyget;
	private int Cnt;
	/// <summary>
	/// The digits entered so far, in order; Cnt is the index of the next slot, and there are five
	/// slots.
	/// </summary>
	public string[] StoreString = { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };	//文字保存配列
	/// <summary>
	/// The digits are compared position by position, so the buttons must be pressed as 2, 0, 3, 6,
	/// 4.
	/// </summary>
	private string[] ClearCheckString = { "2", "0", "3", "6", "4" };			//文字比較用

	public GM_St12()
	{
	}

	public override void Awake()
	{
		base.Awake();
	}

	public override void Start()
	{
		base.Start();//背景への参照を取得

		//トリガータップイベント取得
		stage_group.GetGimmicEvent("Ferris").DownEvent = FerrisUp;
		stage_group.GetGimmicEvent("FerrisTenkey").DownEvent = FerrisTenkeyUp;
		stage_group.GetGimmicEvent("TenkeyOpen").DownEvent = TenkeyOpenUp;

		//テンキー
		gimmic_group.GetGimmicEvent("TenkeyBtn0").DownEvent = TenkeyBtnPush0;
		gimmic_group.GetGimmicEvent("TenkeyBtn1").DownEvent = TenkeyBtnPush1;
		gimmic_group.GetGimmicEvent("TenkeyBtn2").DownEvent = TenkeyBtnPush2;
		gimmic_group.GetGimmicEvent("TenkeyBtn3").DownEvent = TenkeyBtnPush3;
		gimmic_group.GetGimmicEvent("TenkeyBtn4").DownEvent = TenkeyBtnPush4;
		gimmic_group.GetGimmicEvent("TenkeyBtn5").DownEvent = TenkeyBtnPush5;
		gimmic_group.GetGimmicEvent("TenkeyBtn6").DownEvent = TenkeyBtnPush6;
		gimmic_group.GetGimmicEvent("TenkeyBtn7").DownEvent = TenkeyBtnPush7;

		//アイテム
		gimmic_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;
		gimmic_group.GetGimmicEvent("Item1").DownEvent = ItemGet1;
	}

	//文字オブジェクト終了時にそれぞれ起動
	public override void TextUnDisp(int OldTextNo)
	{
		// Pickup texts 162 and 16 open the memo and key close-ups and chain to texts 174 and 17;
		// closing either of those re-enables the item box the pickup disabled.
		if (OldTextNo == 162)
		{
			ItemMemoObj.SetActive(true);
			GimmicItemName = "item_memo_color_s";
			Singleton<NGUIManager>.Instance.gimmic_item_up_flg = true;
			Singleton<NGUIManager>.Instance.GimmicItemUpCollider.SetActive(true);
			Singleton<NGUIManager>.Instance.TextDisp(174, PLAY_VOICE_OFF);
		}

		if (OldTextNo == 16)
		{
			ItemKeyObj.SetActive(true);
			GimmicItemName = "item_key_s";
			Singleton<NGUIManager>.Instance.gimmic_item_up_flg = true;
			Singleton<NGUIManager>.Instance.GimmicItemUpCollider.SetActive(true);
			Singleton<NGUIManager>.Instance.TextDisp(17, PLAY_VOICE_OFF);
		}

		if (OldTextNo == 174 || OldTextNo == 17)
		{
			base.ItemBoxColliderTrue();
		}
	}

	//クリアアニメ
	private IEnumerator TenkeyClearAnime()
	{
		// TenkeyClear is set first, so FerrisTenkeyUp reacts straight away.
		TenkeyClear = true;
		base.ItemBoxColliderFlase();
		Singleton<NGUIManager>.Instance.TextDisp(5, PLAY_VOICE_OFF);
		toolB.TextCloseBtn.SetActive(false);

		yield return new WaitForSeconds(0.5f);
		Singleton<NGUIManager>.Instance.GimmicUnDisp();

		//テンキー開く
		TenkeyOpenObj.SendMessage("ButtonDown");
		yield return new WaitForSeconds(0.5f);

		toolB.TextCloseBtn.SetActive(true);
		base.ItemBoxColliderTrue();
	}


	private void TenkeyInit()
	{
		// Clears the entry and the counter so the next press fills slot 0; unlike the button
		// handler, no sound is played here.
		for (int i = 0; i < StoreString.Length; i++)
		{
			StoreString[i] = string.Empty;
		}
		Cnt = 0;
	}

	//テンキー押下時処理
	private void TenkeyBtnPush(string Name)
	{
		AudioController.Play("テンキー");
		// The digit is stored before Cnt is incremented, so the fifth press fills slot 4 and
		// triggers the check. For example, 2,0,3,6,5 gives check = 4, which resets the entry and
		// shows text 6.
		StoreString[Cnt] = Name;

		if (toolB.OldTextNo == 6)
		{
			Singleton<NGUIManager>.Instance.TextDisp(4, PLAY_VOICE_OFF);
		}

		Cnt++;

		if (Cnt == ClearCheckString.Length) 	//カウンタ回数が同じなら
		{
			int check = 0;
			for (int i = 0; i < ClearCheckString.Length; i++)
			{
				if (ClearCheckString[i] == StoreString[i])
				{	//配列文字が同じならカウント
					check++;;
				}
			}
			if (check != ClearCheckString.Length)
			{	//違う
				TenkeyInit();
				Singleton<NGUIManager>.Instance.TextDisp(6, PLAY_VOICE_OFF);
			}
			else
			{	//合う
				AudioController.Play("クリア");
				FerrisTenkeyObj.collider2D.enabled = false;
				// TenkeyOpenObj must be active before TenkeyClearAnime sends it ButtonDown.
				TenkeyOpenObj.SetActive(true);
				for (int i = 0; i < TenkeyBtn.Length; i++)
				{
					TenkeyBtn[i].collider2D.enabled = false;
				}

				//テキスト表示
				StartCoroutine(TenkeyClearAnime());
			}
		}
	}

	//テンキーボタン押したとき
	private void TenkeyBtnPush0()
	{
		TenkeyBtnPush("0");
	}
	private void TenkeyBtnPush1()
	{
		TenkeyBtnPush("1");
	}
	private void TenkeyBtnPush2()
	{
		TenkeyBtnPush("2");
	}
	private void TenkeyBtnPush3()
	{
		TenkeyBtnPush("3");
	}
	private void TenkeyBtnPush4()
	{
		TenkeyBtnPush("4");
	}
	private void TenkeyBtnPush5()
	{
		TenkeyBtnPush("5");
	}
	private void TenkeyBtnPush6()
	{
		TenkeyBtnPush("6");
	}
	private void TenkeyBtnPush7()
	{
		TenkeyBtnPush("7");
	}

	//観覧車押下時
	private void FerrisUp()
	{
	}

	//テンキー押下時
	private void FerrisTenkeyUp()
	{
		// Text 5 appears here only after the keypad is solved and before the key has been taken.
		if (TenkeyClear && !itemkeyget)
		{
			//テキスト表示
			Singleton<NGUIManager>.Instance.TextDisp(5, PLAY_VOICE_OFF);
		}
	}

	//テンキー押下時
	private void TenkeyOpenUp()
	{
	}

	//アイテムゲット0
	private void ItemGet0()
	{
		Item[0].gameObject.SetActive(false);//アイテム非表示
		Singleton<NGUIManager>.Instance.ItemGet("item_memo_color_s");
		base.ItemBoxColliderFlase();
		//テキスト表示
		Singleton<NGUIManager>.Instance.TextDisp(162);    //テキスト表示
	}

	//アイテムゲット1
	private void ItemGet1()
	{
		Item[1].gameObject.SetActive(false);//アイテム非表示
		Singleton<NGUIManager>.Instance.ItemGet("item_key_s");
		base.ItemBoxColliderFlase();
		//テキスト表示
		Singleton<NGUIManager>.Instance.TextDisp(16);	//テキスト表示
	}

	//次のドア開くタップ押された
	public override void DoorCloseTap()
	{
		// With the key selected, the key is used up, DoorObj[1] replaces DoorObj[0] and the door
		// sound plays; without it, the base door handling runs.
		bool itemon = false;
		for (int i = 0; i < toolT.ItemBox.Length; i++)
		{
			if (toolT.ItemPushFlg[i])
			{
				if (toolT.SpriteName[i] == "item_key_s")
				{
					itemon = true;
				}
			}
		}
		if (itemon)
		{
			Singleton<NGUIManager>.Instance.ItemDelete("item_key_s");
			Singleton<NGUIManager>.Instance.TextDisp(15, PLAY_VOICE_OFF);

			DoorObj[0].collider2D.enabled = false;		//机レイヤーを無効に
			DoorObj[1].SetActive(true);		//黒机を有効に
			DoorObj[1].collider2D.enabled = true;	//黒机レイヤーを有効に
			AudioController.Play("ドア開く");
		}
		else
		{
			base.DoorCloseTap();
		}
	}
}
