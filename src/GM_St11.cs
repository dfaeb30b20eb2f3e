/*
 * Manages one stage on top of GM_Base, with a four-digit dial keypad, a PC that reacts to a USB
 * item, a two-state rod, and a key-locked door. Each keypad button cycles its own digit through
 * the FontString sprites, and OkBtn compares StoreInt with ClearCheckInt; a match plays
 * TenkeyClearAnime, which opens the box. Items form a chain: Item0 gives the rod; with the rod
 * selected and RodObj[1] showing, Item1 swaps it for the USB; the USB used on the PC window fades
 * in the hint; Item2 gives the key, which the door accepts. TextUnDisp shows each pickup's
 * close-up once its text closes and restores the item box after the follow-up text.
 */
using UnityEngine;
using System.Collections;

public class GM_St11 : GM_Base
{
	[SerializeField]
	private SpriteRenderer[] Item;		//アイテム
	[SerializeField]
	private GameObject ItemRodObj;
	[SerializeField]
	private GameObject ItemUsbObj;
	[SerializeField]
	private GameObject ItemKeyObj;

	/// <summary>
	/// One digit per button, all starting at 0; each value stays between 0 and FontString.Length -
	/// 1 because TenkeyBtnPush wraps it.
	/// </summary>
	private int[] StoreInt = new int[4];			//数値保存配列
	/// <summary>
	/// Compared element by element only when OkBtn is pressed.
	/// </summary>
	private int[] ClearCheckInt = new int[] { 0,1,6,2 };	//数値配列比較用
	/// <summary>
	/// Set by ItemGet2; together with TenkeyClear it decides whether BoxTenkeyUpTap shows text 5.
	/// </summary>
	private bool itemkeyget;

	[SerializeField]
	private GameObject[] RodObj;		//棒
	[SerializeField]
	private GameObject PCUp;
	[SerializeField]
	private GameObject PCWindow;
	[SerializeField]
	private SpriteRenderer PCHint;
	private bool pcdispon;
	/// <summary>
	/// Set when the hint fade ends; PCTap then shows text 174 instead of 9.
	/// </summary>
	private bool pcusbon;
	[SerializeField]
	private GameObject BoxTenkeyObj;
	[SerializeField]
	private GameObject BoxTenkeyUpObj;
	[SerializeField]
	private GameObject BoxOpenObj;

	[SerializeField]
	private GameObject[] TenkeyBtn;	//キー配列オブジェクト
	[SerializeField]
	private SpriteRenderer[] FontObj;	//文字スプライト
	[SerializeField]
	private Sprite[] FontString;		//文字スプライト配列

	/// <summary>
	/// Set at the start of TenkeyClearAnime.
	/// </summary>
	private bool TenkeyClear;

	public GM_St11()
	{
	}

	public override void Awake()
	{
		base.Awake();
	}

	public override void Start()
	{
		base.Start();

		//トリガータップイベント取得
		stage_group.GetGimmicEvent("BoxTenkeyUp").DownEvent = BoxTenkeyUpTap;
		gimmic_group.GetGimmicEvent("BoxTenkey").DownEvent = BoxTenkeyTap;
		//テンキー
		gimmic_group.GetGimmicEvent("TenkeyBtn0").DownEvent = TenkeyBtnPush0;
		gimmic_group.GetGimmicEvent("TenkeyBtn1").DownEvent = TenkeyBtnPush1;
		gimmic_group.GetGimmicEvent("TenkeyBtn2").DownEvent = TenkeyBtnPush2;
		gimmic_group.GetGimmicEvent("TenkeyBtn3").DownEvent = TenkeyBtnPush3;
		gimmic_group.GetGimmicEvent("OkBtn").DownEvent = TenkeyCleraCheck;

		//PCアップ
		gimmic_group.GetGimmicEvent("PCUp").DownEvent = PCUpTap;
		gimmic_group.GetGimmicEvent("PCWindow").DownEvent = PCWindowTap;

		//棒
		gimmic_item_group.GetGimmicEvent("Rod0").DownEvent = RodTap0;
		gimmic_item_group.GetGimmicEvent("Rod1").DownEvent = RodTap1;

		//アイテム
		gimmic_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;
		stage_group.GetGimmicEvent("Item1").DownEvent = ItemGet1;
		gimmic_group.GetGimmicEvent("Item2").DownEvent = ItemGet2;
	}

	//文字オブジェクト終了時にそれぞれ起動
	public override void TextUnDisp(int OldTextNo)
	{
		//カギ
		if (OldTextNo == 16)
		{
			ItemKeyObj.SetActive(true);
			GimmicItemName = "item_key_usa_s";
			Singleton<NGUIManager>.Instance.gimmic_item_up_flg = true;
			Singleton<NGUIManager>.Instance.GimmicItemUpCollider.SetActive(true);
			Singleton<NGUIManager>.Instance.TextDisp(17, PLAY_VOICE_OFF);
		}
		//USB
		if (OldTextNo == 170)
		{
			ItemUsbObj.SetActive(true);
			GimmicItemName = "item_usb_black_s";
			Singleton<NGUIManager>.Instance.gimmic_item_up_flg = true;
			Singleton<NGUIManager>.Instance.GimmicItemUpCollider.SetActive(true);
			Singleton<NGUIManager>.Instance.TextDisp(171, PLAY_VOICE_OFF);
		}
		//棒
		if (OldTextNo == 172)
		{
			ItemRodObj.SetActive(true);
			GimmicItemName = "item_rod_s";
			Singleton<NGUIManager>.Instance.gimmic_item_up_flg = true;
			Singleton<NGUIManager>.Instance.GimmicItemUpCollider.SetActive(true);
			Singleton<NGUIManager>.Instance.TextDisp(173, PLAY_VOICE_OFF);
		}

		if (OldTextNo == 17 ||
			OldTextNo == 171 ||
			OldTextNo == 173)
		{
			base.ItemBoxColliderTrue();
		}
	}

	//クリアアニメ
	private IEnumerator TenkeyClearAnime()
	{
		// TenkeyClear is set first, so BoxTenkeyUpTap reacts even while the animation is still
		// running.
		TenkeyClear = true;
		base.ItemBoxColliderFlase();
		Singleton<NGUIManager>.Instance.TextDisp(5, PLAY_VOICE_OFF);
		toolB.TextCloseBtn.SetActive(false);

		// Timing is 0.5 s, then the gimmick view closes; 0.75 s later the box opens; after another
		// 0.5 s the controls return, 1.75 s in all.
		yield return new WaitForSeconds(0.5f);
		Singleton<NGUIManager>.Instance.GimmicUnDisp();
		yield return new WaitForSeconds(0.75f);

		//テンキー開く
		BoxOpenObj.SetActive(true);

		yield return new WaitForSeconds(0.5f);
		toolB.TextCloseBtn.SetActive(true);
		base.ItemBoxColliderTrue();
	}

	//テンキークリア
	private void TenkeyCleraCheck()
	{
		AudioController.Play("テンキー");
		// Unlike a letter-sequence check, a wrong answer leaves the digits as they are. For
		// example, StoreInt {0,1,6,3} gives cnt = 3, so only text 6 is shown.
		int cnt = 0;
		for (int i = 0; i < StoreInt.Length; i++)
		{
			if (StoreInt[i] == ClearCheckInt[i])
			{	//配列文字が同じならカウント
				cnt++;;
			}
		}
		if (cnt != ClearCheckInt.Length)
		{	//違う
			Singleton<NGUIManager>.Instance.TextDisp(6, PLAY_VOICE_OFF);
		}
		else
		{	//合う
			AudioController.Play("クリア");
			// Turning off the box and button colliders stops further input once the code is
			// accepted.
			BoxTenkeyObj.collider2D.enabled = false;
			for (int i = 0; i < TenkeyBtn.Length; i++)
			{
				TenkeyBtn[i].collider2D.enabled = false;
			}
			StartCoroutine(TenkeyClearAnime());
		}
	}

	//テンキーボタン押したとき
	private void TenkeyBtnPush(int No)
	{
		AudioController.Play("テンキー");
		// Advances this digit and wraps it; with ten sprites in FontString, a digit at 9 goes to
		// 10 and is set back to 0. The digit is also the index of the sprite shown.
		StoreInt[No]++;
		if (StoreInt[No] == FontString.Length)
		{
			StoreInt[No] = 0;
		}

		// A button press after the wrong-answer text 6 replaces it with text 4.
		if (toolB.OldTextNo == 6)
		{
			Singleton<NGUIManager>.Instance.TextDisp(4, PLAY_VOICE_OFF);
		}

		//配置換え
		FontObj[No].sprite = FontString[StoreInt[No]];
	}

	//キーボタン0押したとき
	private void TenkeyBtnPush0()
	{
		TenkeyBtnPush(0);
	}
	//キーボタン1押したとき
	private void TenkeyBtnPush1()
	{
		TenkeyBtnPush(1);
	}
	//キーボタン2押したとき
	private void TenkeyBtnPush2()
	{
		TenkeyBtnPush(2);
	}
	//キーボタン3押したとき
	private void TenkeyBtnPush3()
	{
		TenkeyBtnPush(3);
	}

	//テンキー本体押下時
	private void BoxTenkeyTap()
	{
		//テキスト表示
		Singleton<NGUIManager>.Instance.TextDisp(4, PLAY_VOICE_OFF);
	}

	//テンキー上部押下時
	private void BoxTenkeyUpTap()
	{
		// Text 5 appears here only after the keypad is solved and before the key has been taken.
		if (TenkeyClear && !itemkeyget)
		{
			//テキスト表示
			Singleton<NGUIManager>.Instance.TextDisp(5, PLAY_VOICE_OFF);
		}
	}

	//PCのヒント表示アニメ
	private IEnumerator PCHintDisp()
	{
		float start_time = Time.timeSinceLevelLoad;
		float diff = (Time.timeSinceLevelLoad - start_time);
		float interval = 0.5f;
		// Fades the hint from alpha 0 to 1 over 0.5 s; pcusbon is set only afterwards, so a PCTap
		// during the fade still shows text 9.
		while (diff <= interval)
		{
			diff = (Time.timeSinceLevelLoad - start_time);
			float alpha = Mathf.Lerp(0, 1, diff / interval);
			this.PCHint.SetColor(alpha);
			yield return null;
		}
		pcusbon = true;

		//テキスト表示
		Singleton<NGUIManager>.Instance.TextDisp(174, PLAY_VOICE_OFF);
	}
	/// <summary>
	/// Reacts only while the USB item is selected in the item box; it is used up, and the PC hint
	/// fades in.
	/// </summary>
	private void PCWindowTap()
	{
		bool itemon = false;
		for (int i = 0; i < toolT.ItemBox.Length; i++)
		{
			if (toolT.ItemPushFlg[i])
			{
				if (toolT.SpriteName[i] == "item_usb_black_s")
				{
					itemon = true;
				}
			}
		}

		if (itemon)
		{
			Singleton<NGUIManager>.Instance.ItemDelete("item_usb_black_s");
			//テキスト表示
			Singleton<NGUIManager>.Instance.TextDisp(15, PLAY_VOICE_OFF);
			//PCの画面に反応
			StartCoroutine(PCHintDisp());
		}
	}

	//PCがズームアップされるアニメ
	private IEnumerator PCWindowDisp()
	{
		float start_time = Time.timeSinceLevelLoad;
		float diff = (Time.timeSinceLevelLoad - start_time);
		float interval = 0.2f;
		while (diff <= interval)
		{
			diff = (Time.timeSinceLevelLoad - start_time);
			// Scale grows from 0 to 1.14 over 0.2 s; the window accepts taps only after that.
			float scale = Mathf.Lerp(0, 1.14f, diff / interval);
			PCWindow.transform.localScale = new Vector3(scale, scale, 1f);
			yield return null;
		}
		PCWindow.collider2D.enabled = true;
		Singleton<NGUIManager>.Instance.TextDisp(9, PLAY_VOICE_OFF);
	}

	//PC押下時処理
	private void PCUpTap()
	{
		pcdispon = true;
		// Disabling PCUp's collider keeps the zoom from being started again.
		PCUp.collider2D.enabled = false;
		StartCoroutine(PCWindowDisp());
	}


	public override void PCTap()
	{
		// Before the PC has been zoomed in, PCTap does nothing.
		if (pcdispon)
		{
			//テキスト表示
			if (!pcusbon)
			{
				Singleton<NGUIManager>.Instance.TextDisp(9, PLAY_VOICE_OFF);
			}
			else
			{
				Singleton<NGUIManager>.Instance.TextDisp(174, PLAY_VOICE_OFF);
			}
		}
	}

	/// <summary>
	/// RodTap0 and RodTap1 switch which of the two rod objects is active; ItemGet1 needs RodObj[1]
	/// to be the active one.
	/// </summary>
	private void RodTap0()
	{
		AudioController.Play("ボタン");
		RodObj[0].SetActive(false);
		RodObj[1].SetActive(true);
	}
	private void RodTap1()
	{
		AudioController.Play("ボタン");
		RodObj[0].SetActive(true);
		RodObj[1].SetActive(false);
	}

	//アイテムゲット0 棒ゲット
	private void ItemGet0()
	{
		Item[0].gameObject.SetActive(false);//アイテム非表示
		Singleton<NGUIManager>.Instance.ItemGet("item_rod_s");
		base.ItemBoxColliderFlase();
		//テキスト表示
		Singleton<NGUIManager>.Instance.TextDisp(172);//テキスト表示
	}

	//アイテムゲット1 USB起動中
	private void ItemGet1()
	{
		bool itemon = false;

		for (int i = 0; i < toolT.ItemBox.Length; i++)
		{
			if (toolT.ItemPushFlg[i])
			{
				if (toolT.SpriteName[i] == "item_rod_s")
				{
					itemon = true;
				}
			}
		}
		// The pickup needs both the rod item selected and RodObj[1] active; otherwise only text
		// 175 is shown. On success, the rod is exchanged for the USB, and text 170 leads to the
		// USB close-up through TextUnDisp.
		if (itemon && RodObj[1].activeSelf)
		{
			Item[1].gameObject.SetActive(false);//アイテム非表示
			Singleton<NGUIManager>.Instance.ItemDelete("item_rod_s");
			Singleton<NGUIManager>.Instance.ItemGet("item_usb_black_s");
			base.ItemBoxColliderFlase();
			//テキスト表示
			Singleton<NGUIManager>.Instance.TextDisp(170);//テキスト表示
		}
		else
		{
			Singleton<NGUIManager>.Instance.TextDisp(175, PLAY_VOICE_OFF);
		}
	}

	//アイテムゲット2 鍵ゲット
	private void ItemGet2()
	{
		// Marking the key as taken stops BoxTenkeyUpTap from showing text 5 again.
		itemkeyget = true;
		Item[2].gameObject.SetActive(false);//アイテム非表示
		Singleton<NGUIManager>.Instance.ItemGet("item_key_usa_s");
		base.ItemBoxColliderFlase();
		//テキスト表示
		Singleton<NGUIManager>.Instance.TextDisp(16, PLAY_VOICE_OFF);//テキスト表示
	}

	//次のドア開くタップ押された
	public override void DoorCloseTap()
	{
		// With the key selected, the key is used up, DoorObj[1] takes over from DoorObj[0] and the
		// door sound plays; without it, the base door handling runs instead.
		bool itemon = false;
		for (int i = 0; i < toolT.ItemBox.Length; i++)
		{
			if (toolT.ItemPushFlg[i])
			{
				if (toolT.SpriteName[i] == "item_key_usa_s")
				{
					itemon = true;
				}
			}
		}
		if (itemon)
		{
			Singleton<NGUIManager>.Instance.ItemDelete("item_key_usa_s");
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
