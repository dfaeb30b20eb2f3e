/*
 * Runs a stage with two linked puzzles plus a vent item and a key-locked door. Opening the vent
 * cover makes Item[0] tappable, and that pickup gives item_arrow_s. Placing that item on the wall
 * picture fades in offset colours; the ship parts then cycle through six colours, and the right
 * combination swaps the room to its open state and shows Item[1], item_red_s. Placing that item
 * slides the picture arrow away and shows DummyItem2, and picking up Item[2] gives the key for the
 * door. Each pickup follows the same text chain through TextUnDisp, which turns the item box
 * collider back on at the end.
 */
using UnityEngine;
using System.Collections;

public class GM_St8 : GM_Base 
{
	//アイテム
	[SerializeField] private SpriteRenderer[] Item = null;
	//立矢印のある棚
	[SerializeField] private GameObject ItemArrowObj = null;
	//使用後の棚
	[SerializeField] private GameObject ItemArrowRedObj = null;
	//鍵
	[SerializeField] private GameObject ItemKeyObj = null;
	//絵の矢印
	[SerializeField] private SpriteRenderer[] ArrowWhiteObj = null;
	//絵のずれた色
	[SerializeField] private SpriteRenderer[] PicColorObj = null;
	//色が表示されているか
	bool colordisp;

	//船のパーツ - 上
	[SerializeField] private SpriteRenderer[] ShipTop = null;
	//船のパーツ - 中
	[SerializeField] private SpriteRenderer[] ShipCenter = null;
	//船のパーツ - 下
	[SerializeField] private SpriteRenderer[] ShipBottom = null;
	//部屋 - 閉まっている
	[SerializeField] private GameObject[] BGCloseObj = null;
	//部屋 - 開いている
	[SerializeField] private GameObject[] BGOpenObj = null;
	//立矢印のある棚（立矢印なし）
	[SerializeField] private SpriteRenderer DummyItem1 = null;

	//通常の棚
	[SerializeField] private SpriteRenderer[] ArrowRed = null;
	//矢印が赤になっているか
	bool arrowred;
	//衣装確認棚の矢印を押したら絵が変化
	[SerializeField] private GameObject[] PictureArrowCloseObj = null;
	[SerializeField] private SpriteRenderer[] PictureArrowOpenObj = null;
	//衣装確認棚の丸矢印のある棚（丸矢印なし）
	[SerializeField] private SpriteRenderer DummyItem2 = null;
	//絵画の矢印以外
	[SerializeField] private SpriteRenderer[] UnDispObj = null;

	//船ボタンの初
	bool shipbtnfirst = true;
	//船タップの回数
	int[] PicStoreCnt = new int[3] { 0, 0, 0 };
	//船タップ
	int[] PicClearInt = new int[] { 2, 4, 3 };
	/// <summary>
	/// Index 0 is white, the untouched state, followed by five colours. Counts wrap at six, which
	/// is this array's length.
	/// </summary>
	Color[] PicColor = new Color[] {
		new Color(1, 1, 1, 1),
		new Color(0f, 0.59f, 0.87f, 1),
		new Color(0.93f, 0.47f, 0.8f, 1),
		new Color(0.85f, 0.85f, 0.15f, 1),
		new Color(0f, 0.85f, 0.45f, 1),
		new Color(0.93f, 0.23f, 0.15f, 1)
	};

	#region 初期設定
	public override void Awake()
	{
		base.Awake();
	}

	public override void Start () 
	{
		base.Start();

		//壁絵の矢印 - 文章表示
		stage_group.GetGimmicEvent("PictureArrow").DownEvent = PictureArrowUp;
		//壁絵の矢印を押下
		gimmic_group.GetGimmicEvent("PictureArrowUp").DownEvent = PictureArrowUpTap;

		//船ボタン - 文章表示
		stage_group.GetGimmicEvent("PictureShip").DownEvent = PictureShipUp;
		//船ボタン押下
		gimmic_group.GetGimmicEvent("ShipTop").DownEvent = ShipTapT;
		gimmic_group.GetGimmicEvent("ShipCenter").DownEvent = ShipTapC;
		gimmic_group.GetGimmicEvent("ShipBottom").DownEvent = ShipTapB;

		//アイテム取得
		gimmic_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;
		gimmic_group.GetGimmicEvent("Item1").DownEvent = ItemGet1;
		gimmic_group.GetGimmicEvent("Item2").DownEvent = ItemGet2;
	}

	//会話に連なりがないときの個別処理
	public override void TextUnDisp(int OldTextNo)
	{
		//鍵を取得出来る文章
		if(OldTextNo == 16)
		{
			// Closing pickup text 16 shows the key close-up and text 17. Texts 149 and 151 lead
			// the same way to 150 and 152.
			ItemKeyObj.SetActive(true);

			GimmicItemName = "item_key_s";
			Singleton<NGUIManager>.Instance.gimmic_item_up_flg = true;
			Singleton<NGUIManager>.Instance.GimmicItemUpCollider.SetActive(true);
			Singleton<NGUIManager>.Instance.TextDisp(17, 1);
		}
		//立矢印を取得出来る文章
		if(OldTextNo == 149)
		{
			ItemArrowObj.SetActive(true);

			GimmicItemName = "item_arrow_s";
			Singleton<NGUIManager>.Instance.gimmic_item_up_flg = true;
			Singleton<NGUIManager>.Instance.GimmicItemUpCollider.SetActive(true);
			Singleton<NGUIManager>.Instance.TextDisp(150, 1);
		}
		//アース球を取得出来る文章
		if(OldTextNo == 151)
		{
			ItemArrowRedObj.SetActive(true);

			GimmicItemName = "item_red_s";
			Singleton<NGUIManager>.Instance.gimmic_item_up_flg = true;
			Singleton<NGUIManager>.Instance.GimmicItemUpCollider.SetActive(true);
			Singleton<NGUIManager>.Instance.TextDisp(152, 1);
		}

		//アイテム取得文が終了したらボックスコライダー有効
		if(OldTextNo == 5 || OldTextNo == 17 || OldTextNo == 150 || OldTextNo == 152)
		{
			// Text 5 is included because ShipOpenAnime ends on it after turning the item box off.
			ItemBoxColliderTrue();
		}
	}
	#endregion

	#region 船ボタン

	//船ボタン押下
	void ShipTap(int No)
	{
		//始めてタップしたら、ログが終わっていなければ閉じる
		if(shipbtnfirst)
		{
			shipbtnfirst = false;
			// Only the first tap closes the open log, and later taps go straight to the colour
			// change.
			TextForcingClose("Up");
		}
		//テンキー音を利用
		AudioController.Play("テンキー");

		//タッチのタップカウント数
		PicStoreCnt[No]++;

		//タップ数が色の数に達したら0に戻し、繰り返し
		if (PicStoreCnt[No] == PicColor.Length)
		{
			// The count goes up first, then wraps. A part at index 5 goes to 6, which equals the
			// length, so it returns to 0 (white).
			PicStoreCnt[No] = 0;
		}

		//船の色変化
		if(No == 0)
		{
			// Both renderers of a part always share one colour. Only index [1] has a collider, and
			// that collider is turned off once the puzzle is solved.
			ShipTop[0].color = PicColor[PicStoreCnt[No]];
			ShipTop[1].color = PicColor[PicStoreCnt[No]];
		}
		if(No == 1)
		{
			ShipCenter[0].color = PicColor[PicStoreCnt[No]];
			ShipCenter[1].color = PicColor[PicStoreCnt[No]];
		}
		if(No == 2)
		{
			ShipBottom[0].color = PicColor[PicStoreCnt[No]];
			ShipBottom[1].color = PicColor[PicStoreCnt[No]];
		}

		//解法チェック
		int checkint = 0;
		//ループ回数分
		for (int i = 0; i < PicStoreCnt.Length; i++)
		{
			// The puzzle is checked after every tap. It is solved when top, centre and bottom sit
			// at indices 2, 4 and 3; for example, eight taps on the top part also gives index 2.
			if (PicStoreCnt[i] == PicClearInt[i])
			{
				checkint++;
			}
		}

		//解法の個数とチェック回数が同じだったら
		if (checkint == PicStoreCnt.Length)
		{
			//クリア音
			AudioController.Play("クリア");

			// Turning off the tappable parts keeps taps from changing the solved colours while the
			// animation runs.
			ShipTop[1].collider2D.enabled = false;
			ShipCenter[1].collider2D.enabled = false;
			ShipBottom[1].collider2D.enabled = false;
			StartCoroutine(ShipOpenAnime());
		}
	}
	//アイテムが出てくるアニメーション
	IEnumerator ShipOpenAnime()
	{
		//アイテムボックスのタッチ無効
		ItemBoxColliderFlase();
		// Hides the close button and item box during the 0.5 s wait, so the view can't be left in
		// the middle of the animation. Closing line 5 closes the view and brings the item box back.
		toolB.UpCloseBtn.SetActive(false);
		yield return new WaitForSeconds(0.5f);

		// The background swap to the open room also reveals Item[1] with a working collider.
		BGCloseObj[0].SetActive(false);
		BGCloseObj[1].SetActive(false);
		BGOpenObj[0].SetActive(true);
		BGOpenObj[1].SetActive(true);
		DummyItem1.enabled = true;
		Item[1].enabled = true;
		Item[1].collider2D.enabled = true;
		Singleton<NGUIManager>.Instance.TextDisp(5, 1);
	}
	/// <summary>
	/// These wrappers map each bound gimmick to its PicStoreCnt index.
	/// </summary>
	void ShipTapT()	{	ShipTap(0);	}
	void ShipTapC()	{	ShipTap(1);	}
	void ShipTapB()	{	ShipTap(2);	}
	#endregion

	#region 壁絵の矢印

	//衣装確認棚の矢印 - 文章表示
	void PictureArrowUp()
	{
		//赤、緑はじめどちらもノーマル色の場合
		if(!colordisp)
		{
			// There are three states: text 153 before the standing arrow is placed, 157 after the
			// red arrow is placed, and 154 in between.
			Singleton<NGUIManager>.Instance.TextDisp(153, 1);
		}
		//矢印が赤になっている場合（色が表示されている）
		else if(arrowred)
		{
			Singleton<NGUIManager>.Instance.TextDisp(157, 1);	
		}
		//赤、緑ノーマル、赤が未使用場合（色が選択できる）
		else
		{
			Singleton<NGUIManager>.Instance.TextDisp(154, 1);
		}
	}
	//絵の矢印を押下
	void PictureArrowUpTap()
	{
		//ずれた色が表示されていない場合
		if(!colordisp)
		{
			//立矢印持っているかのチェック
			bool arrowflg = false;
			// The ownership scan works the same way as in DoorCloseTap and the red-arrow branch
			// below.
			for(int i = 0; i < toolT.ItemBox.Length; i++)
			{
				if(toolT.ItemPushFlg[i] == true && toolT.SpriteName[i] == "item_arrow_s")
				{
					arrowflg = true;
				}
			}
			//立矢印を持っていた
			if(arrowflg)
			{
				//色のズレを表示
				colordisp = true;
				ArrowWhiteObj[0].enabled = true;
				ArrowWhiteObj[1].enabled = true;
				//立矢印を使用後の表示
				Singleton<NGUIManager>.Instance.ItemDelete("item_arrow_s");

				//矢印タップの再判定不可
				ItemBoxColliderFlase();
				// The close button stays hidden until PictureColorDisp shows it again, so the text
				// can't be dismissed mid-fade.
				Singleton<NGUIManager>.Instance.TextDisp(156);	//立矢印を置いた
				toolB.TextCloseBtn.SetActive(false);

				//立矢印のずれた色のフェードイン
				StartCoroutine(PictureColorDisp());
			}
		}
		//赤い矢印のタップ
		else
		{
			//赤い矢印持っているかのチェック
			bool redflg = false;
			for(int i = 0; i < toolT.ItemBox.Length; i++)
			{
				if(toolT.ItemPushFlg[i] == true && toolT.SpriteName[i] == "item_red_s")
				{
					redflg = true;
				}
			}
			//赤い矢印を持っていた
			if(redflg)
			{
				// After arrowred is set, PictureArrowUp shows text 157, and this branch can run
				// again only if another item_red_s is owned.
				arrowred = true;
				//赤い矢印を表示
				ArrowRed[0].enabled = true;
				ArrowRed[1].enabled = true;

				//赤い矢印を使用後の表示
				Singleton<NGUIManager>.Instance.ItemDelete("item_red_s");

				//赤矢印タップの再判定不可
				ItemBoxColliderFlase();
				Singleton<NGUIManager>.Instance.TextDisp(156);	//赤い矢印を置いた
				toolB.TextCloseBtn.SetActive(false);

				//矢印赤のフェードイン
				StartCoroutine(PictureRedDisp());
			}
		}
	}
	//赤い矢印に変化
	IEnumerator PictureRedDisp()
	{
		// Over one second, the arrow slides to local y -3 while every UnDispObj fades from alpha 1
		// to 0. The arrow's collider is turned off before the loop so it can't be tapped while
		// moving.
		PictureArrowCloseObj[0].SetActive(false);
		PictureArrowOpenObj[0].SetActive(true);
		DummyItem2.enabled = true;
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 1.0f;

		//差分
		Vector3 pos = PictureArrowCloseObj[1].transform.localPosition;
		Vector3 target = pos;
		target.y = -3;

		//矢印タップさせない
		PictureArrowCloseObj[1].collider2D.enabled = false;

		while (diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			PictureArrowCloseObj[1].transform.localPosition = Vector3.Lerp(pos, target, diff / interval);
			float alpha = Mathf.Lerp(1, 0, diff / interval);

			for(int i = 0; i < UnDispObj.Length; i++)
			{
				UnDispObj[i].SetColor(alpha);
			}

			yield return null;
		}

		PictureArrowCloseObj[1].SetActive(false);

		// This turns the item box collider back on, since it was turned off when the red arrow was
		// placed.
		ItemBoxColliderTrue();

		//矢印は赤に変化したようだ
		Singleton<NGUIManager>.Instance.TextDisp(157, 1);
		toolB.TextCloseBtn.SetActive(true);
	}

	//立矢印のずれた色のフェードイン
	IEnumerator PictureColorDisp()
	{
		// The offset colours fade from alpha 0 to 1 over one second, using the same clamped timing
		// as PictureRedDisp.
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 1.0f;

		while (diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0f, 1, diff / interval);
			PicColorObj[0].SetColor(alpha);
			PicColorObj[1].SetColor(alpha);
			yield return null;
		}

		ItemBoxColliderTrue();

		//矢印は廊下だけ違う色だ。赤い矢印が必要
		Singleton<NGUIManager>.Instance.TextDisp(154, 1);
		toolB.TextCloseBtn.SetActive(true);
	}
	//船ボタン - 文章表示
	void PictureShipUp()
	{
		//船ボタンをZoomしたときボタンに触れていなければ表示
		if(shipbtnfirst)
		{
			// The hint appears only until a ship part has been tapped once.
			Singleton<NGUIManager>.Instance.TextDisp(155, 1);	//船に何かコードを探るパーツがある
		}
	}

	#endregion

	//換気口のふた
	public override void VentCoverTap1()
	{
		// Item[0], inside the vent, becomes tappable only after the cover is opened.
		base.VentCoverTap1();

		//換気口の中のタッチ判定
		Item[0].collider2D.enabled = true;
	}

	void ItemGet0()
	{
		// Text 149 leads into TextUnDisp's standing-arrow close-up branch.
		Item[0].gameObject.SetActive(false);
		Singleton<NGUIManager>.Instance.ItemGet("item_arrow_s");	//立矢印
		ItemBoxColliderFlase();
		Singleton<NGUIManager>.Instance.TextDisp(149);	//縦に移動させてみよ
	}
	void ItemGet1()
	{
		Item[1].gameObject.SetActive(false);
		// The placeholder shelf sprite is hidden together with the item, so the shelf is not shown
		// twice.
		DummyItem1.gameObject.SetActive(false);
		Singleton<NGUIManager>.Instance.ItemGet("item_red_s");	//LIVEの赤い矢印
		ItemBoxColliderFlase();
		Singleton<NGUIManager>.Instance.TextDisp(151);	//壁の裏にあった何か
	}
	void ItemGet2()
	{
		Item[2].gameObject.SetActive(false);
		// DummyItem2 was turned on in PictureRedDisp and is hidden here along with the key item.
		DummyItem2.gameObject.SetActive(false);
		Singleton<NGUIManager>.Instance.ItemGet("item_key_s");	//鍵
		ItemBoxColliderFlase();
		Singleton<NGUIManager>.Instance.TextDisp(16);	//鍵かな…持っていこう
	}

	//鍵を使用してドアを開ける
	public override void DoorCloseTap()
	{
		//鍵の所持フラグ
		bool keyflg = false;

		// The scan checks every slot for a key marked with ItemPushFlg. When one is found, the key
		// is removed and the door's open object and collider replace the closed one; otherwise the
		// base class handles the tap.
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
			Singleton<NGUIManager>.Instance.TextDisp(15, 1);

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
			base.DoorCloseTap();
		}
	}
}
