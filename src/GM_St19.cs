/*
 * Runs one stage's puzzle flow. Start wires taps on stage_group and gimmic_group so the rubble
 * slides aside to expose Item0, and a three-column shelf keypad opens a drawer holding Item1. A
 * faucet then needs both of those items before a water animation reveals the key, which unlocks
 * the door. Progress is kept in StoreInt, TenkeyClear and the active and collider states of scene
 * objects, while TextUnDisp continues text chains when a message closes. The first two pickups
 * switch the item box off and rely on TextUnDisp to switch it back on.
 */
using UnityEngine;
using System.Collections;

public class GM_St19 : GM_Base
{
	//======================================
	//	Tooll1
	//======================================
	
	//変数
	[SerializeField]private SpriteRenderer[] Item;				//お助けアイテム

	[SerializeField]private GameObject ItemFaucetObj;		//ぼうグラフィック
	[SerializeField]private GameObject ItemHoseObj;			//ばねグラフィック
	[SerializeField]private GameObject GarekiObj;           //瓦礫

	[SerializeField]private GameObject ShelfTenkeyObj;		//棚テンキー
	[SerializeField]private GameObject[] Lamp;
	[SerializeField]private GameObject[] TenkeyBtn;	
	[SerializeField]private SpriteRenderer[] FontObj;
	[SerializeField]private Sprite[] FontString;
	/// <summary>
	/// Set by TenkeyClearAnime once the code is accepted; it switches DrawerTap1 from forwarding
	/// taps to the keypad over to opening the drawer.
	/// </summary>
	private bool TenkeyClear;

	[SerializeField]private GameObject FaucetObj;
	[SerializeField]private SpriteRenderer FaucetHandleObj;
	[SerializeField]private SpriteRenderer FaucetHoseObj;

	[SerializeField]private GameObject VaseObj;
	[SerializeField]private GameObject[] VaseUpObj;
	[SerializeField]private SpriteRenderer[] VaseWaterObj;
	[SerializeField]private SpriteRenderer[] DummyItemObj;

	/// <summary>
	/// Current sprite index for each of the three keypad columns, advanced by TenkeyBtnPush and
	/// wrapped at FontString.Length; every column starts at 0.
	/// </summary>
	private int[] StoreInt = new int[3];		
	/// <summary>
	/// Index each column must show for TenkeyCleraCheck to pass, column by column; its length must
	/// match StoreInt.
	/// </summary>
	private int[] ClearCheckInt = new int[3]{0,3,7};


	//そのた
//-----------------------------------------------------------------------

	public override void Awake()									//awake
	{
		base.Awake();
	}

	public override void Start()									//start
	{
		base.Start();
		//アイテムボックス=============================================

			stage_group.GetGimmicEvent("WallHint").DownEvent = WallHintTap;				//WallHint
			stage_group.GetGimmicEvent("Poster").DownEvent = PosterTap;

			stage_group.GetGimmicEvent("GarekiObj").DownEvent = GarekiTap;					//瓦礫
			stage_group.GetGimmicEvent("Faucet").DownEvent = FaucetTap;						//水道

			stage_group.GetGimmicEvent("Vase").DownEvent = VaseTap;


		 

		//棚3キーテンキーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
		gimmic_group.GetGimmicEvent("ShelfTenkey").DownEvent = ShelfTenkeyTap;			//棚
		gimmic_group.GetGimmicEvent("TenkeyBtn0").DownEvent = TenkeyBtnPush0;
		gimmic_group.GetGimmicEvent("TenkeyBtn1").DownEvent = TenkeyBtnPush1;
		gimmic_group.GetGimmicEvent("TenkeyBtn2").DownEvent = TenkeyBtnPush2;
		gimmic_group.GetGimmicEvent("OkBtn").DownEvent = TenkeyCleraCheck;

	
		
			//アイテム
			stage_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;					//ぼう
			gimmic_group.GetGimmicEvent("Item1").DownEvent = ItemGet1;					//ばね
			gimmic_group.GetGimmicEvent("Item2").DownEvent = ItemGet2;					//Key

	}


	//テキスト---------

	public override void TextUnDisp(int OldTextNo)			//テキスト消
	{
		// Closing text 213 (shown by ItemGet0) chains straight into text 214 with the item
		// close-up raised, so the item box stays off until that text closes too.
		if(OldTextNo == 213)
		{
			ItemFaucetObj.SetActive(true);
			GimmicItemName = "item_faucet_s";
			Singleton<NGUIManager>.Instance.gimmic_item_up_flg = true;
			Singleton<NGUIManager>.Instance.GimmicItemUpCollider.SetActive(true);
			Singleton<NGUIManager>.Instance.TextDisp(214,1);
		}
		// End of the pickup text chains from ItemGet0 (via 214) and ItemGet1 (212): re-enables the
		// item box that those pickups switched off.
		if(OldTextNo == 214 || OldTextNo == 212)
		{
			ItemBoxColliderTrue();
		}
	}





	//水道アニメ
	private IEnumerator FaucetWaterAnime()
	{
		AudioController.Play("水道音");		//水道音


		// Taps on the faucet, vase, side buttons and item box are blocked for the four one-second
		// phases (about 4 s in all). At the end the vase collider, the side buttons and the item
		// box come back; the faucet stays off.
		FaucetObj.collider2D.enabled = false;
		VaseObj.collider2D.enabled = false;
		VaseUpObj[0].SetActive(false);
		VaseUpObj[1].SetActive(true);
		// The key item becomes visible and tappable at the start, ahead of the fades.
		Item[2].enabled = true;
		Item[2].collider2D.enabled = true;
		
		toolB.LeftBtn.SetActive(false);
		toolB.RightBtn.SetActive(false);
		ItemBoxColliderFlase();
		

		//花徐々に消える
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 1.0f;
		
		// Each phase lasts interval seconds of level time. On the last frame diff/interval exceeds
		// 1, which Mathf.Lerp clamps, so alpha lands exactly on its target: diff 1.02 gives t 1.02
		// and alpha 0.
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(1.0f,0,diff/interval);
			
			MyExtention.SetColor(DummyItemObj[0],alpha);
			
			yield return null;
		}
		
		//水うかぶアニメーション
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		
		// Second phase fades water 0 and dummy 1 in together; the third fades the same pair back
		// out.
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0,1.0f,diff/interval);
			
			MyExtention.SetColor(VaseWaterObj[0],alpha);
			MyExtention.SetColor(DummyItemObj[1],alpha);
			yield return null;
		}

		AudioController.Play("水道音");		//水道音

		//水消える
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(1.0f,0,diff/interval);
			
			MyExtention.SetColor(VaseWaterObj[0],alpha);
			MyExtention.SetColor(DummyItemObj[1],alpha);
			yield return null;
		}
		
		//花に戻る
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		
		// Last phase fades in water 1 and dummy 2, the image that ItemGet2 later hides.
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0,1.0f,diff/interval);
			
			MyExtention.SetColor(VaseWaterObj[1],alpha);
			MyExtention.SetColor(DummyItemObj[2],alpha);
			yield return null;
		}
		VaseObj.collider2D.enabled = true;
		toolB.StageArrowChange();
		ItemBoxColliderTrue();

	}
	



	//水道タップ
	private void FaucetTap()
	{
		bool ItemCheck = false;
		string ItemName = string.Empty;
		
		// Checks every pushed slot; if both the faucet and the hose item are pushed, the later
		// slot's name wins.
		for(int i = 0; i < toolT.ItemBox.Length; i++)
		{
			if(toolT.ItemPushFlg[i])
			{
				if(toolT.SpriteName[i] == "item_faucet_s" ||  toolT.SpriteName[i] == "item_hose_s")
				{
					ItemCheck = true;
					ItemName = toolT.SpriteName[i];
				}
			}
		}
		
		if(ItemCheck)//戻る
		{
			
			//使ったアイテム消す
			Singleton<NGUIManager>.Instance.ItemDelete(ItemName);
			
			//アイテム付けるアニメーション
			if(ItemName == "item_faucet_s")
			{
				FaucetHandleObj.enabled = true;
			}
			else
			{
				FaucetHoseObj.enabled = true;
			}
			
			// Either order of use works: the animation starts only once both renderers are on,
			// whichever arrived second.
			if(FaucetHandleObj.enabled && FaucetHoseObj.enabled)
			{
				StartCoroutine(FaucetWaterAnime());
			}
		}
	}


	//花瓶タップ
	
	private void VaseTap()
	{
		// VaseUpObj[0] is switched off by FaucetWaterAnime, so text 215 appears only before the
		// water sequence.
		if(VaseUpObj[0].activeSelf)
			 Singleton<NGUIManager>.Instance.TextDisp(215,1);
	}






	//テンキークリア
	//アニメーション---------------
	private IEnumerator TenkeyClearAnime()
	{
		// Must be set before the DrawerTap1 call below, or that call would forward to the keypad
		// instead of opening the drawer.
		TenkeyClear = true;
		ItemBoxColliderFlase();
		Singleton<NGUIManager>.Instance.TextDisp(5,1);
		
		// Hides the close button so text 5 cannot be dismissed during the 0.5 + 0.75 + 0.5 s
		// sequence.
		toolB.TextCloseBtn.SetActive(false);
		
		yield return new WaitForSeconds(0.5f);
		
		Singleton<NGUIManager>.Instance.GimmicUnDisp();
		
		yield return new WaitForSeconds(0.75f);


		DrawerTap1();
		
		yield return new WaitForSeconds(0.5f);
		
		toolB.TextCloseBtn.SetActive(true);
		ItemBoxColliderTrue();
		
	}

	/// <summary>
	/// Counts the columns whose StoreInt equals ClearCheckInt, and all three must match: StoreInt
	/// {0,3,7} gives 3 and clears, while {0,3,6} gives 2 and shows text 6.
	/// </summary>
	private void TenkeyCleraCheck()
	{
		AudioController.Play("テンキー");
		int ClearCheck = 0;
		
		for(int i = 0; i < StoreInt.Length; i++)
		{
			if(StoreInt[i] == ClearCheckInt[i])
			{
				ClearCheck ++;
			}
		}
		
		if(ClearCheck != ClearCheckInt.Length)
		{
			Singleton<NGUIManager>.Instance.TextDisp(6,1);
			return ;
		}
		else
		{
			AudioController.Play("クリア");
			
			
			Lamp[0].SetActive(false);
			Lamp[1].SetActive(false);
			Lamp[2].SetActive(false);
			
			Lamp[3].SetActive(true);
			Lamp[4].SetActive(true);
			Lamp[5].SetActive(true);
			
			
			
			// Keypad buttons stay off after a clear, so the accepted code can no longer change.
			for(int i = 0; i < TenkeyBtn.Length; i++)
			{
				TenkeyBtn[i].collider2D.enabled = false;
			}
			
			
			StartCoroutine(TenkeyClearAnime());
			
		}
	}
	
	/// <summary>
	/// Advances one column by one step and wraps to 0, so with 10 sprites in FontString index 9
	/// goes to 0. FontObj needs at least nine renderers, since No, No+3 and No+6 all show the same
	/// sprite.
	/// </summary>
	private void TenkeyBtnPush(int No)
	{
		AudioController.Play("テンキー");
		StoreInt[No] ++;
		
		if(StoreInt[No] == FontString.Length)
		{
			StoreInt[No] = 0;
		}
		
		// A press after the failure text 6 swaps back to text 4.
		if(toolB.OldTextNo == 6)
		{
			Singleton<NGUIManager>.Instance.TextDisp(4,1);
		}
		
		FontObj[No].sprite = FontString[StoreInt[No]];
		FontObj[No+3].sprite = FontString[StoreInt[No]];
		FontObj[No+6].sprite = FontString[StoreInt[No]];
	}	
	
	private void TenkeyBtnPush0()
	{
		TenkeyBtnPush(0);
	}
	private void TenkeyBtnPush1()
	{
		TenkeyBtnPush(1);
	}
	private void TenkeyBtnPush2()
	{
		TenkeyBtnPush(2);
	}
	
	//棚ーーーーーー
	private void ShelfTenkeyTap()
	{
		Singleton<NGUIManager>.Instance.TextDisp(4,1);
	}
	
	//棚1
	public override void DrawerTap1()
	{
		//テンキーでテキスト出す
		if(TenkeyClear)
		{
			// Opens drawer 1 and exposes Item[1]; the drawer collider goes off and the keypad is
			// hidden so later taps reach the open drawer.
			Singleton<NGUIManager>.Instance.TextDisp(3,1);
			AudioController.Play("引き出し");		//開ける音
			DrawerObj[1].collider2D.enabled = false;
			DrawerOpenObj[1].SetActive(true);
			
			Item[1].enabled = true;
			Item[1].collider2D.enabled = true;
			
			ShelfTenkeyObj.SetActive(false);

		}
		else
		{
			// Before the code is entered, a drawer tap is passed on as a ButtonDown message to the
			// keypad object.
			ShelfTenkeyObj.SendMessage("ButtonDown");
		}
	}
	
	//棚2開く
	public override void DrawerOpenTap1()
	{
		// After the base handling, Item[1] is hidden and the keypad shown again.
		base.DrawerOpenTap1();
		Item[1].enabled = false;
		Item[1].collider2D.enabled = false;

		ShelfTenkeyObj.SetActive(true);
	}
	//---------------
	
	
	
	//ガレキ動く
	private IEnumerator GarekiMove()
	{
		// Collider goes off first so the rubble can be moved only once.
		GarekiObj.collider2D.enabled = false;
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.5f;

		Vector3 pos = GarekiObj.transform.localPosition;
		Vector3 targetpos = pos;
		// Only x changes: the rubble slides to local x 1.0 over 0.5 s, keeping y and z.
		targetpos.x = 1.0f;
		
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			GarekiObj.transform.localPosition = Vector3.Lerp(pos,targetpos,diff/interval);
			yield return null; 
		}
		
		// Item[0] becomes tappable only after the slide ends.
		Item[0].collider2D.enabled = true;
	}

	private void GarekiTap()
	{
		StartCoroutine(GarekiMove());
	}

	private void WallHintTap()
	{
		// WallHintTap and PosterTap show the same text 174.
		Singleton<NGUIManager>.Instance.TextDisp(174,1);
	}

	private void PosterTap()
	{
		Singleton<NGUIManager>.Instance.TextDisp(174,1);
	}

	//アイテム--------------

	//ぼう
	private void ItemGet0()
	{
		//アイテム取る
		Item[0].gameObject.SetActive(false);
		Singleton<NGUIManager>.Instance.ItemGet("item_faucet_s");
		// The item box stays off until text 214 closes; see TextUnDisp.
		ItemBoxColliderFlase();

		Singleton<NGUIManager>.Instance.TextDisp(213);
	}
		
	//ばね
	private void ItemGet1()
	{
		//アイテム取る
		Item[1].gameObject.SetActive(false);
		Singleton<NGUIManager>.Instance.ItemGet("item_hose_s");
		// The item box stays off until text 212 closes.
		ItemBoxColliderFlase();
		Singleton<NGUIManager>.Instance.TextDisp(212);
	}


	//Key
	private void ItemGet2()
	{
		//アイテム取る
		Item[2].gameObject.SetActive(false);
		
		// Removes the flower image left by the last phase of FaucetWaterAnime.
		DummyItemObj[2].enabled = false;			//花消す
		
		Singleton<NGUIManager>.Instance.ItemGet("item_key_s");
		Singleton<NGUIManager>.Instance.TextDisp(16);
	}


	//ドアタップ
	public override void DoorCloseTap()
	{
			
		//アイテムボックスを全部調べる
		bool ItemCheck = false;
		
		// Any pushed slot holding the key counts.
		for(int i = 0; i < toolT.ItemBox.Length; i++)
		{
			if(toolT.ItemPushFlg[i])
			{
				if(toolT.SpriteName[i] == "item_key_s")
				{
					ItemCheck = true;
				}
			}
		}
		
		if(ItemCheck)//戻る
		{
			//使ったアイテム消す
			Singleton<NGUIManager>.Instance.ItemDelete("item_key_s");
			
			Singleton<NGUIManager>.Instance.TextDisp(15,1);
			
			
			
			// Swaps the closed door's collider for the open door's, so the next tap goes to the
			// open door.
			DoorObj[0].collider2D.enabled = false;
			MyExtention.SetActive(DoorObj[1],true);
			DoorObj[1].collider2D.enabled = true;
			
			AudioController.Play("ドア開く");		//アンロック
		}
		else
		{	
			// Without the key pushed, the base class handles the tap.
			base.DoorCloseTap();
		}
	}


}
