/*
 * Runs the PC folder puzzle and item chain of one stage on top of GM_Base, wiring tap handlers in
 * Start. Tapping PCUp zooms the PC window in; each folder tap appends a letter to StoreString, and
 * after four taps the letters are compared with ClearCheckString. A mismatch resets the entry and
 * reshuffles the folders; a match hides them, fades in PCOpenObj, and tapping that switches the
 * door objects. Separately, Item0 gives a memo whose text hands off to TextUnDisp, the vent cover
 * unlocks Item1, and using the Item1 item on the memo reveals a hint.
 */
using UnityEngine;
using System.Collections;

public class GM_St10 : GM_Base
{
	[SerializeField]
	private SpriteRenderer[] Item;		//アイテム
	[SerializeField]
	private GameObject ItemMemoObj;
	[SerializeField]
	private GameObject PCUp;
	[SerializeField]
	private GameObject PCWindow;

	private bool pcdispon;
	[SerializeField]
	private GameObject MemoObj;
	[SerializeField]
	private GameObject MemoHintObj;
	private bool itemmegane;

	[SerializeField]
	private GameObject[] FolderBtn;	//文字列_Btn
	/// <summary>
	/// Current folder positions, captured from the scene layout in Start and permuted in place by
	/// Shaffule, so each shuffle starts from the previous arrangement.
	/// </summary>
	private Vector3[] Pos;			//位置配列
	/// <summary>
	/// Letters of the folders tapped so far, in tap order; its length of four sets how many taps
	/// trigger a check.
	/// </summary>
	private string[] StoreString = { string.Empty, string.Empty, string.Empty, string.Empty };		//文字保存配列
	private string[] ClearCheckString = { "F", "R", "E", "E" };			//文字比較用
	/// <summary>
	/// Index of the next StoreString slot; it reaches 4 on the fourth tap, and FolderInit resets it
	/// to 0.
	/// </summary>
	private int FolderCnt;			//文字カウンタ
	[SerializeField]
	private SpriteRenderer PCOpenObj;		//PCオープン用

	public GM_St10()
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
		gimmic_group.GetGimmicEvent("PCUp").DownEvent = PCUpTap;
		gimmic_item_group.GetGimmicEvent("Memo").DownEvent = MemoTap;
		//PC内のフォルダ
		gimmic_group.GetGimmicEvent("FolderA").DownEvent = FolderTapA;
		gimmic_group.GetGimmicEvent("FolderC").DownEvent = FolderTapC;
		gimmic_group.GetGimmicEvent("FolderE").DownEvent = FolderTapE;
		gimmic_group.GetGimmicEvent("FolderF").DownEvent = FolderTapF;
		gimmic_group.GetGimmicEvent("FolderR").DownEvent = FolderTapR;
		gimmic_group.GetGimmicEvent("FolderT").DownEvent = FolderTapT;
		gimmic_group.GetGimmicEvent("PCOpen").DownEvent = PCOpenTap;
		
		//アイテム
		stage_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;
		gimmic_group.GetGimmicEvent("Item1").DownEvent = ItemGet1;

		// Pos is sized from FolderBtn so Pos[i] always belongs to FolderBtn[i].
		Pos = new Vector3[FolderBtn.Length];
		for(int i=0; i<FolderBtn.Length; i++)
		{
			//初期値をコピー
			Pos[i] = FolderBtn[i].transform.localPosition;
		}
	}

	//フォルダの配置をシャッフル
	private void Shaffule()
	{
		// Swaps each slot with a random slot; the integer Random.Range excludes its upper bound,
		// so rand stays within 0 to Length-1. Positions are only exchanged, so the set of
		// positions never changes, only which button sits where.
		for(int i=0; i<Pos.Length; i++)
		{
			Vector3 work = Pos[i];
			int rand = Random.Range(0, Pos.Length);
			Pos[i] = Pos[rand];
			Pos[rand] = work;
		}

		//シャッフルした位置をセット
		for(int i=0; i<FolderBtn.Length; i++)
		{
			FolderBtn[i].transform.localPosition = Pos[i];
		}
	}

	//初期化
	private void FolderInit()
	{
		AudioController.Play("テンキー");
		// Empties every stored letter and restarts the counter so the next tap fills slot 0.
		for(int i=0; i<StoreString.Length; i++)
		{
			StoreString[i] = string.Empty;
		}

		FolderCnt = 0;
		Singleton<NGUIManager>.Instance.TextDisp(6, PLAY_VOICE_OFF);
	}

	//PCクリア
	private IEnumerator FolderClear()
	{
		// Item box and text close button stay blocked during the reveal and are restored once the
		// animation ends.
		base.ItemBoxColliderFlase();
		toolB.TextCloseBtn.SetActive(false);

		// The PC window stops taking taps once the puzzle is solved.
		PCWindow.collider2D.enabled = false;

		yield return new WaitForSeconds(0.5f);

		// diff starts at 0 and the loop runs until more than 0.5 s have passed. PCOpenObj slides
		// from its current local position to y = 0.4 while its alpha goes from 0 to 1; at diff =
		// 0.25 both are halfway. Lerp clamps t to 1, so the last frame lands exactly on the
		// target.
		float starttime = Time.timeSinceLevelLoad;
		float diff = (Time.timeSinceLevelLoad - starttime);
		float interval = 0.5f;
		Vector3 pos = PCOpenObj.transform.localPosition;
		Vector3 target = pos; target.y = 0.4f;
		while (diff <= interval)
		{
			diff = (Time.timeSinceLevelLoad - starttime);
			float alpha = Mathf.Lerp(0, 1, diff / interval);
			this.PCOpenObj.transform.localPosition = Vector3.Lerp(pos, target, (diff / interval));
			this.PCOpenObj.SetColor(alpha);
			yield return null;
		}

		base.ItemBoxColliderTrue();
		toolB.TextCloseBtn.SetActive(true);
		// PCOpenObj only becomes tappable after the fade, which leads to PCOpenTap.
		this.PCOpenObj.collider2D.enabled = true;
	}

	//フォルダ押下時処理
	private void FolderTap(string Name)
	{
		AudioController.Play("テンキー");
		// The letter goes into the slot before FolderCnt is incremented, so the fourth tap fills
		// slot 3 and then makes FolderCnt equal 4, which triggers the check.
		StoreString[FolderCnt] = Name;

		// If the last text shown was text 6, the next folder tap replaces it with text 4.
		if (toolB.OldTextNo == 6)
		{
			Singleton<NGUIManager>.Instance.TextDisp(4, PLAY_VOICE_OFF);
		}

		FolderCnt++;

		if(FolderCnt == StoreString.Length) 	//カウンタ回数が同じなら
		{
			// Counts positions where the letters match; taps F, R, E, T give cnt = 3, so the entry
			// is reset.
			int cnt = 0;
			for(int i=0; i<ClearCheckString.Length; i++)
			{
				if(ClearCheckString[i] == StoreString[i])
				{	//配列文字が同じならカウント
					cnt++;;
				}
			}
			if(cnt != ClearCheckString.Length)
			{	//フォルダを全て開いて文字列が違う
				// This branch has no return, so after the reset the folders are also reshuffled
				// below.
				FolderInit();
				Singleton<NGUIManager>.Instance.TextDisp(6, PLAY_VOICE_OFF);
			}
			else
			{	//フォルダを全て開いて文字列が同じ
				AudioController.Play("クリア");
				for(int i=0; i<FolderBtn.Length; i++)
				{
					FolderBtn[i].SetActive(false);
				}
				Singleton<NGUIManager>.Instance.TextDisp(5, PLAY_VOICE_OFF);
				StartCoroutine(FolderClear());
				// Returning skips the shuffle, since the folders have just been hidden.
				return;
			}
		}

		//押したフォルダのシャッフル
		Shaffule();
	}

	//フォルダ押下時処理 Aフォルダ
	private void FolderTapA()
	{
		FolderTap("A");
	}
	private void FolderTapC()
	{
		FolderTap("C");
	}
	private void FolderTapE()
	{
		FolderTap("E");
	}
	private void FolderTapF()
	{
		FolderTap("F");
	}
	private void FolderTapR()
	{
		FolderTap("R");
	}
	private void FolderTapT()
	{
		FolderTap("T");
	}
	//PCオープン押下
	private void PCOpenTap()
	{
		// Disabling PCOpenObj's collider keeps this from running twice; control of the door passes
		// from DoorObj[0] to the newly activated DoorObj[1].
		AudioController.Play("テンキー");
		Singleton<NGUIManager>.Instance.TextDisp(169, PLAY_VOICE_OFF);
		PCOpenObj.collider2D.enabled = false;	//文字レイヤーを無効に
		DoorObj[0].collider2D.enabled = false;		//机レイヤーを無効に
		DoorObj[1].SetActive(true);		//黒机を有効に
		DoorObj[1].collider2D.enabled = true;	//黒机レイヤーを有効に
	}

	//文字オブジェクト終了時にそれぞれ起動
	public override void TextUnDisp(int OldTextNo)
	{
		// Text 162 is the one ItemGet0 shows; closing it opens the memo close-up and chains to
		// text 166, whose closing re-enables the item box that ItemGet0 disabled.
		if (OldTextNo == 162)
		{
			ItemMemoObj.SetActive(true);
			GimmicItemName = "item_memo_re_s";
			Singleton<NGUIManager>.Instance.gimmic_item_up_flg = true;
			Singleton<NGUIManager>.Instance.GimmicItemUpCollider.SetActive(true);
			Singleton<NGUIManager>.Instance.TextDisp(166, PLAY_VOICE_OFF);
		}

		if (OldTextNo == 166)
		{
			base.ItemBoxColliderTrue();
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
			// Scale grows from 0 to 1.14 over 0.2 s, for example 0.57 at 0.1 s; the window only
			// accepts taps once the zoom has finished.
			float scale = Mathf.Lerp(0, 1.14f, diff / interval);
			PCWindow.transform.localScale = new Vector3(scale, scale, 1f);
			yield return null;
		}
		PCWindow.collider2D.enabled = true;

		Singleton<NGUIManager>.Instance.TextDisp(167, PLAY_VOICE_OFF);
	}

	//PC押下時処理
	private void PCUpTap()
	{
		pcdispon = true;
		// Disabling PCUp's collider keeps the zoom from being started again.
		PCUp.collider2D.enabled = false;
		StartCoroutine(PCWindowDisp());
	}

	//メモ押下時 虫メガネで反応
	private void MemoTap()
	{
		// Scans every item slot for one that is pressed and holds the named sprite; the loop does
		// not stop early and only sets itemon.
		bool itemon = false;
		for (int i = 0; i < toolT.ItemBox.Length; i++)
		{
			if (toolT.ItemPushFlg[i])
			{
				if (toolT.SpriteName[i] == "item_mushimegane2_s")
				{
					itemon = true;
				}
			}
		}
		// Tapping the memo without that item selected does nothing. With it selected, the item is
		// used up and the memo's collider is turned off, so the hint appears only once.
		if (itemon)
		{
			itemmegane = true;
			Singleton<NGUIManager>.Instance.ItemDelete("item_mushimegane2_s");
			MemoObj.collider2D.enabled = false;
			MemoHintObj.SetActive(true);
			Singleton<NGUIManager>.Instance.TextDisp(168, PLAY_VOICE_OFF);
		}
	}

	/// <summary>
	/// The empty override means a PCTap call does nothing on this stage; the PC is handled by
	/// PCUpTap instead.
	/// </summary>
	public override void PCTap()
	{
	}

	//ダクトカバー
	public override void VentCoverTap0()
	{
		base.VentCoverTap0();
		Item[1].collider2D.enabled = true;

		//テキスト表示
		Singleton<NGUIManager>.Instance.TextDisp(3, PLAY_VOICE_OFF);
	}

	//アイテムゲット0
	private void ItemGet0()
	{
		Item[0].gameObject.SetActive(false);//アイテム非表示
		Singleton<NGUIManager>.Instance.ItemGet("item_memo_re_s");

		// The item box stays disabled until text 166 closes and TextUnDisp re-enables it.
		base.ItemBoxColliderFlase();
		Singleton<NGUIManager>.Instance.TextDisp(162);//テキスト表示
	}

	//アイテムゲット1
	private void ItemGet1()
	{
		Item[1].gameObject.SetActive(false);
		Singleton<NGUIManager>.Instance.ItemGet("item_mushimegane2_s");
		Singleton<NGUIManager>.Instance.TextDisp(160, PLAY_VOICE_OFF);
	}

	//次のドア開くタップ押された
	public override void DoorCloseTap()
	{
		base.DoorCloseTap();
	}

	//上下左右ドアタップ
	public override void DoorOpenTap()
	{
		// The door sound plays before the base handling runs.
		AudioController.Play("ドア開く");
		base.DoorOpenTap();
	}
}
