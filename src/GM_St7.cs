/*
 * Runs one escape-room stage by binding tap handlers in Start, then answering taps with item
 * pickups, gated gimmicks and a key-locked door. A pickup goes through a fixed chain: an ItemGet
 * method hides the sprite, adds the item, turns off the item box collider and shows a text. When
 * that text closes, TextUnDisp shows the item close-up and a follow-up text, and closing the
 * follow-up turns the item box back on. Gimmicks check ownership by scanning toolT's slot arrays
 * for a sprite name. The box lock records five L/R taps, and Update judges them one second after
 * the fifth tap.
 */
using UnityEngine;
using System.Collections;

public class GM_St7 : GM_Base 
{
	//アイテム
	[SerializeField] private SpriteRenderer[] Item = null;
	//ソファーのクッション
	[SerializeField] private GameObject CushionObj = null;
	//棚の梯子
	[SerializeField] private SpriteRenderer LadderObj = null;
	//使用後の換気口
	[SerializeField] private GameObject Vent1Obj = null;
	//換気口のふた
	[SerializeField] private GameObject Vent1UpObj = null;
	//換気口の模様
	[SerializeField] private SpriteRenderer Vent1HintObj = null;
	//使用後の棚
	[SerializeField] private GameObject ItemLadderObj = null;
	//ペンライト
	[SerializeField] private GameObject ItemPenlightObj = null;
	//鍵
	[SerializeField] private GameObject ItemKeyObj = null;
	//ケーキ箱
	[SerializeField] private GameObject BoxOpenObj = null;

	//梯子の使用
	bool ladderok;
	//明かりの使用
	bool lightok;
	//クッションの位置
	bool cushionflg;

	//テンキーボタン
	[SerializeField] private GameObject[] BoxBtns = null;
	//テンキーの数
	int BoxFlagCnt;
	//テンキーのLRが実行されたらON
	bool btnon;
	//テンキーのLRでLを実行
	bool btnvectol;
	//テンキーの正解判定
	bool btnendinput;
	//テンキーLRの操作時の待ち時間
	float time;
	//テンキーの入力履歴
	public string[] StoreString = new string[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
	//テンキー番号の正解
	string[] ClearCheckString = new string[] { "R", "R", "L", "R", "L" };

	#region 初期設定
    public override void Awake()
	{
		base.Awake();
	}

    // Use this for initialization
    public override void Start () 
	{
		base.Start();

		// Each DownEvent assignment replaces whatever handler was set before, so a tap on that
		// named gimmick runs only the method bound here.
		stage_group.GetGimmicEvent("VentDummy").DownEvent = VentDummyTap;
		stage_group.GetGimmicEvent("Cushion").DownEvent = CushionTap;
		gimmic_group.GetGimmicEvent("Vent1up").DownEvent = Vent1UpTap;
		//Box
		stage_group.GetGimmicEvent("Box").DownEvent = BoxTap;
		//テンキーボタン押下
		gimmic_group.GetGimmicEvent("BoxBtnL").DownEvent = TenkeyBtnPushL;
		gimmic_group.GetGimmicEvent("BoxBtnR").DownEvent = TenkeyBtnPushR;

		//アイテム取得
		stage_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;
		gimmic_group.GetGimmicEvent("Item1").DownEvent = ItemGet1;
		stage_group.GetGimmicEvent("Item2").DownEvent = ItemGet2;
	}

	//会話に連なりがないときの個別処理
    public override void TextUnDisp(int OldTextNo)
	{
		//鍵を取得出来る文章
		if(OldTextNo == 16)
		{
			// Text 16 is the key pickup text from ItemGet1, so closing it brings up the key
			// close-up with text 17; 40 to 41 and 146 to 147 follow the same pattern for the
			// penlight and the ladder.
			ItemKeyObj.SetActive(true);

			GimmicItemName = "item_key_s";
			Singleton<NGUIManager>.Instance.gimmic_item_up_flg = true;
			Singleton<NGUIManager>.Instance.GimmicItemUpCollider.SetActive(true);
			Singleton<NGUIManager>.Instance.TextDisp(17, 1);
		}
		//明かりを取得出来る文章
		if(OldTextNo == 40)
		{
			ItemPenlightObj.SetActive(true);

			GimmicItemName = "item_penlight_s";
			Singleton<NGUIManager>.Instance.gimmic_item_up_flg = true;
			Singleton<NGUIManager>.Instance.GimmicItemUpCollider.SetActive(true);
			Singleton<NGUIManager>.Instance.TextDisp(41, 1);
		}
		//梯子を取得出来る文章
		if(OldTextNo == 146)
		{
			ItemLadderObj.SetActive(true);

			GimmicItemName = "item_ladder_s";
			Singleton<NGUIManager>.Instance.gimmic_item_up_flg = true;
			Singleton<NGUIManager>.Instance.GimmicItemUpCollider.SetActive(true);
			Singleton<NGUIManager>.Instance.TextDisp(147, 1);
		}

		//アイテム取得文が終了したらボックスコライダー有効
		if(OldTextNo == 17 || OldTextNo == 41 || OldTextNo == 147)
		{
			// These are the follow-up texts from the branches above; closing one turns back on the
			// item box collider that the ItemGet methods turned off.
			ItemBoxColliderTrue();
		}
	}
	#endregion

	#region 箱のテンキー

	//テンキー初期設定
	void TenkeyInit()
	{
		//入力履歴の初期化
		for(int i = 0; i < StoreString.Length; i++)
		{
			StoreString[i] = string.Empty;
		}

		BoxFlagCnt = 0;
		btnon = false;
		btnvectol = false;
		btnendinput = false;
		time = 0.0f;
		// Text 6 marks a fresh lock, and TenkeyBtnPush switches it to text 4 on the first press
		// after a reset.
		Singleton<NGUIManager>.Instance.TextDisp(6, 1);	//デジタルキー(レ)2行目 間違い
	}

	//テンキー文字で途中で離したら初期化
	public void MouseUp(string name)
	{
		// Nothing is reset before the fifth press, since btnon is set only then. After that, a
		// release resets the input unless the last press was L and the one-second judgement has
		// already run.
		if(btnon)
		{
			if(!btnvectol || !btnendinput)
			{
				TenkeyInit();
			}
		}
	}

	void Update()
	{
		//テンキーLRの間隔一秒になったら判定
		if (btnon && !btnendinput) {
			// The timer counts only from the fifth press until the judgement. TenkeyInit sets it
			// back to zero for the next try.
			time += Time.deltaTime;
			if (time >= 1) {
				// The flag is set before the check so the judgement runs only once for each
				// completed input.
				btnendinput = true;
				TenkeyBtnCheck();
			}
		}
	}

	//テンキー判定
	void TenkeyBtnCheck()
	{
		// The lock is judged only when all five entries are filled.
		if(BoxFlagCnt == ClearCheckString.Length)
		{
			//チェック番号
			int checkInt = 0;
			//テンキー回数分チェック
			for(int i = 0; i < ClearCheckString.Length; i++)
			{
				// Entries are compared by position. For example, R,R,L,R,R matches 4 of 5, so the
				// input is reset.
				if (ClearCheckString[i] == StoreString[i])
				{
					checkInt++;
				}
			}

			//不正解
			if(checkInt != ClearCheckString.Length)
			{
				TenkeyInit();
			}
			//正解
			else
			{
				//クリア音
				AudioController.Play("クリア");

				// Turning off every button collider stops further input. Because btnon and
				// btnendinput stay true, Update never judges again.
				for(int i = 0; i < BoxBtns.Length; i++)
				{
					BoxBtns[i].collider2D.enabled = false;
				}

				BoxOpenObj.SetActive(true);
				Singleton<NGUIManager>.Instance.TextDisp(5, 1);	//デジタルキー(レ)2行目 正解
			}
		}
	}

	//テンキー押下
	void TenkeyBtnPush(string Name)
	{
		//入力数を超えたら無視
		if(BoxFlagCnt >= StoreString.Length) return;

		AudioController.Play("テンキー");
		// BoxFlagCnt is both the write index and the count, and the guard above ignores a sixth
		// press.
		StoreString[BoxFlagCnt] = Name;
		//過去の会話が2行目テンキーなら更新
		if(toolB.OldTextNo == 6)	Singleton<NGUIManager>.Instance.TextDisp(4, 1);	//デジタルキー(レ)2行目 続き
		BoxFlagCnt++;

		//テンキー数に達したらタッチ他のテンキーを離しても判定
		if(BoxFlagCnt == ClearCheckString.Length)
		{
			//左テンキー
			btnon = true;
			// btnvectol is set only when the fifth press is L, which is what lets MouseUp leave
			// the input alone after that press.
			if(Name == "L")
			{
				btnvectol = true;
			}
		}
	}
	/// <summary>
	/// These wrappers exist because DownEvent takes methods without parameters.
	/// </summary>
	void TenkeyBtnPushL()	{	TenkeyBtnPush("L");	}
	void TenkeyBtnPushR()	{	TenkeyBtnPush("R");	}

	//お菓子箱
	void BoxTap()
	{
	}
	#endregion

	//ソファのクッションをタップ
	void CushionTap()
	{
		AudioController.Play("ボタン");

		// Each tap toggles the cushion between local y 4.65 (raised) and 4.25. Raising it shows
		// Item[2] and makes it tappable, and lowering it hides Item[2] again.
		Vector3 pos = CushionObj.transform.localPosition;

		//棚から使っていたら
		if(!cushionflg)
		{
			pos.y = 4.65f;
			cushionflg = true;
		}
		else
		{
			pos.y = 4.25f;
			cushionflg = false;
		}

		//金庫タップ
		Item[2].collider2D.enabled = cushionflg;
		//金庫表示
		Item[2].enabled = cushionflg;

		CushionObj.transform.localPosition = pos;
	}

	//換気口 - 文章表示. 共通文章を変更
	public override void Vent1Tap()
	{
		//使用後の換気口
		if(lightok)
		{
			// Once the pattern has been revealed, text 148 replaces the shared vent text.
			Singleton<NGUIManager>.Instance.TextDisp(148, 1);	//ひどく暗い。
		}
		else
		{
			//通常文
			base.Vent1Tap();
		}
	}

	//換気口のふた
	public override void VentCoverTap1()
	{
		// Tapping inside the vent only becomes possible after the cover is opened.
		base.VentCoverTap1();

		//換気口の中のタッチ判定
		Vent1UpObj.collider2D.enabled = true;
	}
	void Vent1UpTap()
	{
		//ペンライト取得判定
		bool penlightgetflg = false;

		// A slot counts only when ItemPushFlg is true and its sprite name matches. The scan checks
		// every slot without stopping early.
		for(int i = 0; i < toolT.ItemBox.Length; i++)
		{
			if(toolT.ItemPushFlg[i] == true && toolT.SpriteName[i] == "item_penlight_s")
			{
				penlightgetflg = true;
			}
		}

		//模様の表示
		if(penlightgetflg)
		{
			//明かりをとっていたら
			lightok = true;

			//換気口のふたの再タッチ不可
			Vent1UpObj.collider2D.enabled = false;

			//換気口の模様のフェードイン
			StartCoroutine(Vent1HintDisp());
		}
	}
	//模様のフェードイン
	IEnumerator Vent1HintDisp()
	{
		// The fade is timed with timeSinceLevelLoad. diff starts at 0, so the loop runs at least
		// once, and Lerp clamps t at 1 when the last frame passes 0.1 s, ending at full alpha.
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.1f;

		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0.04f, 1, diff / interval);
			Vent1HintObj.SetColor(alpha);
			yield return null;
		}

		//模様"ひどく暗い"
		Singleton<NGUIManager>.Instance.TextDisp(148, 1);
	}

	//梯子穴 - 文章表示
	void VentDummyTap()
	{
		//梯子穴が使用されていなかったら
		if(!ladderok)
		{
			//持っていた場合
			//梯子持っているかのチェック
			bool ladderflg = false;
			for(int i = 0; i < toolT.ItemBox.Length; i++)
			{
				if(toolT.ItemPushFlg[i] == true && toolT.SpriteName[i] == "item_ladder_s")
				{
					ladderflg = true;
				}
			}
			//持っていた
			if(ladderflg)
			{
				// ladderok sends every later tap to the else branch, so the ladder is used up only
				// once.
				ladderok = true;
				LadderObj.enabled = true;

				//梯子を使用後の表示
				Singleton<NGUIManager>.Instance.ItemDelete("item_ladder_s");

				//共通文章のGimmicを代用
				Vent1Obj.SendMessage("ButtonDown");
			}
			else
			{
				//持ってない表示
				Singleton<NGUIManager>.Instance.TextDisp(145, 1);	//見たところ何も出来ないようだ
			}
		}
		//梯子を使用した後の穴
		else
		{
			//共通文章のGimmicを代用
			Vent1Obj.SendMessage("ButtonDown");
		}
	}
	//アイテム取得
	void ItemGet0()
	{
		// This text leads into TextUnDisp's 146 branch, which shows the ladder close-up.
		Item[0].gameObject.SetActive(false);
		Singleton<NGUIManager>.Instance.ItemGet("item_ladder_s");	//梯子
		ItemBoxColliderFlase();
		Singleton<NGUIManager>.Instance.TextDisp(146);	//"使えそうだから持っていこう"
	}
	void ItemGet1()
	{
		// Text 16 leads into TextUnDisp's key close-up branch.
		Item[1].gameObject.SetActive(false);
		Singleton<NGUIManager>.Instance.ItemGet("item_key_s");	//鍵
		ItemBoxColliderFlase();
		Singleton<NGUIManager>.Instance.TextDisp(16);	//鍵かな…持っていこう
	}
	void ItemGet2()
	{
		// Text 40 leads into the penlight close-up branch in TextUnDisp.
		Item[2].gameObject.SetActive(false);
		Singleton<NGUIManager>.Instance.ItemGet("item_penlight_s");	//ペンライト
		ItemBoxColliderFlase();
		Singleton<NGUIManager>.Instance.TextDisp(40);	//"なにか役に立ちそうだから持っていこう"
	}

	//鍵を使用してドアを開ける
	public override void DoorCloseTap()
	{
		//鍵の所持フラグ
		bool keyflg = false;

		// This uses the same slot scan as the other gimmicks. When the key is found, it is removed
		// and the open door and its collider replace the closed one.
		for(int i = 0; i < toolT.ItemBox.Length; i++)
		{
			if(toolT.ItemPushFlg[i] == true && toolT.SpriteName[i] == "item_key_s")
			{
				keyflg = true;
			}
		}

		//所持していれば
		if(keyflg)
		{
			//フラグのアイテムがあったらアイテム削除
			Singleton<NGUIManager>.Instance.ItemDelete("item_key_s");	//鍵
			//フラグを持っていたら表示
			Singleton<NGUIManager>.Instance.TextDisp(15, 1);	//扉が開いた

			//ドアを閉じるコライダーを消去
			DoorObj[0].collider2D.enabled = false;
			//ドアが開く
			DoorObj[1].SetActive(true);
			//ドアを開けるコライダーを再タッチ可
			DoorObj[1].collider2D.enabled = true;

			//ドアの開閉のSE
			AudioController.Play("ドア開く");
		}
		else
		{
			// Without the key, the door behaves as the base class defines.
			base.DoorCloseTap();
		}
	}
}
