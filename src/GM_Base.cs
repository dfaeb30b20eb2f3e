/*
 * Drives a room stage. Awake finds the scene's groups, toolbars, fade objects and door, drawer and
 * vent objects by tag or name. Start shows the banners, binds virtual tap handlers to named gimmic
 * events and begins the opening fade, so a subclass can override any handler. The base handlers
 * show a numbered text through NGUIManager, open or close drawers, or hide vent covers. A
 * door-open tap runs StageClear, which cross-fades the door, saves, then shows the clear ad and
 * text.
 */
using UnityEngine;
using System.Collections;

public class GM_Base : Singleton<GM_Base> {

	protected const int PLAY_VOICE_OFF = 1;							// 話者番号(ボイス再生なし)

	public StageGroup			stage_group;						// ステージグループ
    public GimmicGroup          gimmic_group;	            // ギミックグループ
    public GimmicItemGroup      gimmic_item_group;              // ギミックアイテムグループ
	public NGUI_Toolbar_T		toolT;								// ツールバー(上部)
	public NGUI_Toolbar_B		toolB;								// ツールバー(下部)
	public NGUI_Info			info;								// インフォ
	public GameObject			FeadCollider;						// フェードコリジョン
	public UISprite				FeadBG;								// フェード背景		
	/// <summary>
	/// Only FeadOut uses this field, to call InitEnd once the opening fade is over.
	/// </summary>
	private InputEventTrigger	InputObj;							// 入力処理

	/// <summary>
	/// Index 0 holds the closed door and index 1 the open door; StageClear cross-fades from the
	/// first to the second.
	/// </summary>
	public SpriteRenderer[]		DoorObj		= new SpriteRenderer[2];// ドアの開閉用オブジェクト
	/// <summary>
	/// DrawerObj and DrawerOpenObj are paired by index, and DrawerTap and DrawerOpenTap swap one
	/// for the other.
	/// </summary>
	public GameObject[]			DrawerObj	= new GameObject[3];	// 引き出してない状態のオブジェクト
	public GameObject[]			DrawerOpenObj	= new GameObject[3];// 引き出した状態のオブジェクト
	public GameObject[]			VentCoverObj	= new GameObject[2];// ダクト蓋
	public string				GimmicName	= string.Empty;			// ギミック名
	public string				GimmicItemName	= string.Empty;		// アイテム名

	//--------------------------
	// 初期化
	//--------------------------
	public virtual void Awake () {
		// If no object carries a tag, or it lacks the component, the GetComponent call fails on
		// null, so every tagged object must already exist when Awake runs.
		stage_group			= GameObject.FindGameObjectWithTag("StageGroup").GetComponent<StageGroup>();
        gimmic_group        = GameObject.FindGameObjectWithTag("GimmicGroup").GetComponent<GimmicGroup>();
        gimmic_item_group   = GameObject.FindGameObjectWithTag("GimmicItemGroup").GetComponent<GimmicItemGroup>();
		toolT				= GameObject.FindGameObjectWithTag("Toolbar_T").GetComponent<NGUI_Toolbar_T>();
		toolB				= GameObject.FindGameObjectWithTag("Toolbar_B").GetComponent<NGUI_Toolbar_B>();
		info				= GameObject.FindGameObjectWithTag("Info").GetComponent<NGUI_Info>();
		FeadCollider		= GameObject.FindGameObjectWithTag("FeadCollider");
		FeadBG				= GameObject.FindGameObjectWithTag("FeadBG").GetComponent<UISprite>();
		InputObj			= GameObject.FindGameObjectWithTag("Input").GetComponent<InputEventTrigger>();
		
		// ドア関連
		DoorObj[0]	= GameObject.Find("DoorClose").GetComponent<SpriteRenderer>();
		// Both doors are found by name while still active, because GameObject.Find skips inactive
		// objects; Start hides the open door afterwards.
		DoorObj[1]	= GameObject.Find("DoorOpen").GetComponent<SpriteRenderer>();
		
		// The loop runs for i = 0, 1 and 2 and builds names such as Drawer0 and DrawerOpen0.
		for(int i = 0; i < DrawerObj.Length; i++)
		{
			DrawerObj[i]	= GameObject.Find("Drawer" + i.ToString());
			DrawerOpenObj[i]	= GameObject.Find("DrawerOpen" + i.ToString());
			// Each open drawer is found first and only then deactivated, since Find could not see
			// it once inactive, so every drawer starts closed.
			DrawerOpenObj[i].SetActive(false);


			// VentCoverObj has only two slots, so VentCover0 and VentCover1 are looked up on the
			// first two passes and skipped on the third.
			if(i < VentCoverObj.Length)
			{
				VentCoverObj[i]	= GameObject.Find("VentCover" + i.ToString());
			}
		}
	}

	//--------------------------
	// 初期化
	//--------------------------
	public virtual void Start ()
	{
		if(Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
			Singleton<AdManager>.Instance.BannerShow("上段バナー");
		}
		
		// The open door starts hidden; StageClear reactivates it at zero alpha.
		DoorObj[1].gameObject.SetActive(false);

		// Each DownEvent receives a virtual method, so a subclass override is what runs on a tap.
		stage_group.GetGimmicEvent("DoorOpen").DownEvent		= this.DoorOpenTap;		// ドアオープン
		stage_group.GetGimmicEvent("DoorClose").DownEvent		= this.DoorCloseTap;	// ドアクローズ
		stage_group.GetGimmicEvent("DoorTenkey").DownEvent		= this.DoorTenkeyTap;	// ドア暗証番号入力
		stage_group.GetGimmicEvent("Bottole").DownEvent			= this.BottoleTap;		// ガラス瓶
		stage_group.GetGimmicEvent("DrawerShelf").DownEvent		= this.DrawerShelfTap;	// 引き出し棚
		stage_group.GetGimmicEvent("Danro").DownEvent			= this.DanroTap;		// 暖炉
		stage_group.GetGimmicEvent("Vent0").DownEvent			= this.Vent0Tap;		// ダクト0
		stage_group.GetGimmicEvent("Vent1").DownEvent			= this.Vent1Tap;		// ダクト1
		stage_group.GetGimmicEvent("PC").DownEvent				= this.PCTap;			// PC
		stage_group.GetGimmicEvent("Bed").DownEvent				= this.BedTap;			// ベッド
		stage_group.GetGimmicEvent("Leaky").DownEvent			= this.LeakyTap;		// 水漏れ

		// Drawer and vent-cover events come from gimmic_group, not stage_group.
		gimmic_group.GetGimmicEvent("Drawer0").DownEvent		= this.DrawerTap0;		// 引き出し0
		gimmic_group.GetGimmicEvent("Drawer1").DownEvent		= this.DrawerTap1;		// 引き出し1
		gimmic_group.GetGimmicEvent("Drawer2").DownEvent		= this.DrawerTap2;		// 引き出し2

		gimmic_group.GetGimmicEvent("DrawerOpen0").DownEvent	= this.DrawerOpenTap0;	// 引き出し上
		gimmic_group.GetGimmicEvent("DrawerOpen1").DownEvent	= this.DrawerOpenTap1;	// 引き出し上
		gimmic_group.GetGimmicEvent("DrawerOpen2").DownEvent	= this.DrawerOpenTap2;	// 引き出し上

		gimmic_group.GetGimmicEvent("DrawerBottom").DownEvent	= this.DrawerBottomTap;	// 引き出し下

		gimmic_group.GetGimmicEvent("VentCover0").DownEvent		= this.VentCoverTap0;	// ダクト蓋0
		gimmic_group.GetGimmicEvent("VentCover1").DownEvent		= this.VentCoverTap1;	// ダクト蓋1
	
		// Start returns at once; FeadOut finishes the setup about two seconds later.
		StartCoroutine(FeadOut());
	}

	//--------------------------
	// フェードアウト後の処理
	//--------------------------
	public virtual void StartFeadEnd()
	{
	}

	//--------------------------
	// 非表示時
	//--------------------------
	public virtual void TextUnDisp(int OldTextNo)
	{
	}

	//--------------------------
	// ドアオープンタップ
	//--------------------------
	public virtual void DoorOpenTap()
	{
		// ボタンコライダーをオフ
		toolB.LeftBtn.collider2D.enabled	= false;
		// Both toolbar buttons stay disabled from here on, so they take no taps during the clear
		// sequence; nothing in this class turns them back on.
		toolB.RightBtn.collider2D.enabled	= false;

		// フェード処理
		StartCoroutine(StageClear());
	}

	//--------------------------
	// ドアクローズタップ
	//--------------------------
	public virtual void DoorCloseTap()
	{
		// From here to LeakyTap each handler only passes a text number and 1 to TextDisp;
		// DrawerShelfTap, Vent0Tap and Vent1Tap share text 1.
		Singleton<NGUIManager>.Instance.TextDisp(7, 1);
	}
	
	//--------------------------
	// ドア暗証番号入力タップ
	//--------------------------
	public virtual void DoorTenkeyTap()
	{
		Singleton<NGUIManager>.Instance.TextDisp(4, 1);
	}

	//--------------------------
	// ガラス瓶タップ
	//--------------------------
	public virtual void BottoleTap()
	{
		Singleton<NGUIManager>.Instance.TextDisp(13, 1);
	}
	
	//--------------------------
	// 引き出し棚タップ
	//--------------------------
	public virtual void DrawerShelfTap()
	{
		Singleton<NGUIManager>.Instance.TextDisp(1, 1);
	}
	
	//--------------------------
	// 暖炉タップ
	//--------------------------
	public virtual void DanroTap()
	{
		Singleton<NGUIManager>.Instance.TextDisp(12, 1);
	}
	
	//--------------------------
	// ダクト0タップ
	//--------------------------
	public virtual void Vent0Tap()
	{
		Singleton<NGUIManager>.Instance.TextDisp(1, 1);
	}
	
	//--------------------------
	// ダクト1タップ
	//--------------------------
	public virtual void Vent1Tap()
	{
		Singleton<NGUIManager>.Instance.TextDisp(1, 1);
	}
	
	//--------------------------
	// PCタップ
	//--------------------------
	public virtual void PCTap()
	{
		Singleton<NGUIManager>.Instance.TextDisp(10, 1);
	}
	
	//--------------------------
	// ベッドタップ
	//--------------------------
	public virtual void BedTap()
	{
		Singleton<NGUIManager>.Instance.TextDisp(14, 1);
	}
	
	//--------------------------
	// 水漏れタップ
	//--------------------------
	public virtual void LeakyTap()
	{
		Singleton<NGUIManager>.Instance.TextDisp(11, 1);
	}

	//--------------------------
	// 引き出しタップ
	//--------------------------
	public virtual void DrawerTap(int No)
	{
		// Opens drawer No, which must be 0 to 2. It shows text 2 and plays the drawer sound. It
		// turns off the closed drawer's collider so that drawer takes no further taps, and shows
		// the open drawer.
		Singleton<NGUIManager>.Instance.TextDisp(2, 1);
		AudioController.Play("引き出し");
		DrawerObj[No].collider2D.enabled	= false;
		DrawerOpenObj[No].SetActive(true);
	}
	
	//--------------------------
	// 引き出し0タップ
	//--------------------------
	public virtual void DrawerTap0()
	{
		// DownEvent is bound to methods without parameters, so each drawer index has its own
		// wrapper.
		DrawerTap(0);
	}

	//--------------------------
	// 引き出し1タップ
	//--------------------------
	public virtual void DrawerTap1()
	{
		DrawerTap(1);
	}
	
	//--------------------------
	// 引き出し2タップ
	//--------------------------
	public virtual void DrawerTap2()
	{
		DrawerTap(2);
	}

	//--------------------------
	// 引き出しを閉じるタップ
	//--------------------------
	public virtual void DrawerOpenTap(int No)
	{
		// Undoes DrawerTap for the same index: it shows text 1 and plays the same sound. The
		// closed drawer's collider comes back on and the open drawer is hidden.
		Singleton<NGUIManager>.Instance.TextDisp(1, 1);
		AudioController.Play("引き出し");
		DrawerObj[No].collider2D.enabled	= true;
		DrawerOpenObj[No].SetActive(false);
	}

	//--------------------------
	// 引き出しを閉じる0タップ
	//--------------------------
	public virtual void DrawerOpenTap0()
	{
		DrawerOpenTap(0);
	}
	
	//--------------------------
	// 引き出しを閉じる1タップ
	//--------------------------
	public virtual void DrawerOpenTap1()
	{
		DrawerOpenTap(1);
	}
	
	//--------------------------
	// 引き出しを閉じる2タップ
	//--------------------------
	public virtual void DrawerOpenTap2()
	{
		DrawerOpenTap(2);
	}

	//--------------------------
	// 引き出しを開けるタップ下
	//--------------------------
	public virtual void DrawerBottomTap()
	{
		// Shows the same text as opening a drawer but changes no drawer state.
		Singleton<NGUIManager>.Instance.TextDisp(2, 1);
	}

	//--------------------------
	// ダクト蓋0タップ
	//--------------------------
	public virtual void VentCoverTap0()
	{
		// Hiding a cover is one-way; nothing in this class shows it again.
		VentCoverObj[0].SetActive(false);
	}
	
	//--------------------------
	// ダクト蓋1タップ
	//--------------------------
	public virtual void VentCoverTap1()
	{
		VentCoverObj[1].SetActive(false);
	}

	//--------------------------
	// フェードして全面クリア
	//--------------------------
	public virtual IEnumerator AllClearFead ()
	{
		// コライダーを有効
		FeadCollider.SetActive(true);
		FeadBG.SetActive(true);
		
		// フェードの開始時間
		float starttime = Time.timeSinceLevelLoad;
		// diff starts at 0, so the loop body runs at least once.
		float diff		= Time.timeSinceLevelLoad - starttime;
		// 補完間隔
		float interval	= 1.5f;
		// The loop ramps alpha over 1.5 s, so at 0.75 s alpha is 0.5. diff is updated inside the
		// loop, so the last pass sees diff above interval, and Lerp clamps the ratio to 1, leaving
		// the background fully opaque before the Result scene loads.
		while(diff <= interval) {
			// 経過時間
			diff	= Time.timeSinceLevelLoad - starttime;
			// アルファ値の取得
			float alpha	= Mathf.Lerp(0.0f, 1.0f, diff / interval);
			FeadBG.SetColor(alpha);
			
			// Yields one frame between alpha steps.
			yield return null;
		}

		// リザルト画面へ
		Application.LoadLevel("Result");
	}

	//--------------------------
	// フェードしてクリア
	//--------------------------
	public virtual IEnumerator StageClear ()
	{
		// コライダーを有効
		FeadCollider.SetActive(true);
		
		// 開いている扉を見えない状態へ
		DoorObj[1].color	= new Color(1.0f, 1.0f, 1.0f, 0.0f);
		// Alpha is set to 0 before activation, so the open door appears invisible and only then
		// fades in.
		DoorObj[1].gameObject.SetActive(true);
		
		// フェードの開始時間
		float starttime = Time.timeSinceLevelLoad;
		float diff		= Time.timeSinceLevelLoad - starttime;
		// 補完間隔
		float interval	= 1.5f;
		// Cross-fade over 1.5 s: at 0.3 s the closed door has alpha 0.8 and the open door 0.2, and
		// the two alphas always sum to 1.
		while(diff <= interval) {
			// 経過時間
			diff	= Time.timeSinceLevelLoad - starttime;
			// アルファ値の取得
			float alpha0	= Mathf.Lerp(1.0f, 0.0f, diff / interval);
			float alpha1	= Mathf.Lerp(0.0f, 1.0f, diff / interval);
			DoorObj[0].SetColor(alpha0);
			DoorObj[1].SetColor(alpha1);
			
			yield return null;
		}
		
		// ステージの状態を保存
		GameObject.Find("SavetoSaver").SendMessage("StageSave");
		
		// The two 0.2 s waits separate saving, the ad calls and the clear text.
		yield return new WaitForSeconds(0.2f);
		
		// As in Start, the ads are skipped if no AdManager exists.
		if(Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerHide("上段バナー");
			Singleton<AdManager>.Instance.BannerHide("下段バナー");
			
			// A missing adenable key counts as adon, so the clear rectangle ad is shown unless
			// another value is stored.
			if(PlayerPrefs.GetString("adenable", "adon") == "adon")
			{
				Singleton<AdManager>.Instance.RectangleShow("クリア");
			}
		}

		yield return new WaitForSeconds(0.2f);
		
		// テキストを出す
		Singleton<NGUIManager>.Instance.RectangleDisp();
		
		
		// フェード背景をオフ
		FeadBG.SetActive(false);
	}

	//--------------------------
	// ギミックを表示する
	//--------------------------
	public virtual void GimmicDisp(string Name)
	{
		// The base version only records the name and shows nothing.
		GimmicName	= Name;
	}

	//--------------------------
	// ギミックアイテムを表示する
	//--------------------------
	public virtual void GimmicItemDisp(string Name)
	{
		GimmicItemName	= Name;
	}

	//--------------------------
	// ギミックアイテムを非表示にする
	//--------------------------
	public virtual void GimmicItemUnDisp(string Name)
	{
	}

	//--------------------------
	// ギミックアイテム使用
	//--------------------------
	public virtual void GimmicItemUse(string ItemBoxName)
	{
	}

	//--------------------------
	// ギミックアイテムを使用しない
	//--------------------------
	public virtual void GimmicItemUnUse(string ItemBoxName)
	{
	}

	//--------------------------
	// フェードイン
	//--------------------------
	public virtual IEnumerator FeadIn ()
	{
		// コライダーを有効
		FeadCollider.SetActive(true);
		// FeadCollider and FeadBG are activated before the ramp starts, so the fade covers the
		// whole screen from its first frame.
		FeadBG.SetActive(true);
		
		// フェードの開始時間
		float starttime = Time.timeSinceLevelLoad;
		float diff		= Time.timeSinceLevelLoad - starttime;
		// 補完間隔
		float interval	= 0.5f;
		// Same ramp as AllClearFead but over 0.5 s and with no scene load, so the screen is left
		// covered and FeadCollider stays active.
		while(diff <= interval) {
			// 経過時間
			diff	= Time.timeSinceLevelLoad - starttime;
			// アルファ値の取得
			float alpha	= Mathf.Lerp(0.0f, 1.0f, diff / interval);
			FeadBG.SetColor(alpha);
			
			yield return null;
		}
	}

	//--------------------------
	// フェードアウト
	//--------------------------
	public virtual IEnumerator FeadOut ()
	{
		// フェードの開始時間
		float starttime = Time.timeSinceLevelLoad;
		float diff		= Time.timeSinceLevelLoad - starttime;
		// 補完間隔
		float interval	= 2.0f;
		// The reverse ramp runs over 2 s: at 0.5 s alpha is 0.75, and at 2 s or later it is 0.
		while(diff <= interval) {
			// 経過時間
			diff	= Time.timeSinceLevelLoad - starttime;
			// アルファ値の取得
			float alpha	= Mathf.Lerp(1.0f, 0.0f, diff / interval);
			FeadBG.SetColor(alpha);
			
			yield return null;
		}
		
		// フェードのコリジョンをオフ
		FeadCollider.SetActive(false);
		// FeadCollider and FeadBG turn off only after the ramp completes, and then InitEnd and
		// StartFeadEnd run in that order.
		FeadBG.SetActive(false);
		
		// 入力処理の初期化
		InputObj.InitEnd();

		// フェード終了後の処理
		StartFeadEnd();
	}
	
	//--------------------------
	// コリジョンをすべてオフ
	//--------------------------
	public virtual void ItemBoxColliderFlase()
	{
		// すべてfalse
		for(int i = 0; i < toolT.UseItemBox.Length; i++)
		{
			// Walks toolT.UseItemBox; an empty array leaves nothing to change.
			toolT.UseItemBox[i].collider2D.enabled	= false;
		}
	}
	
	//--------------------------
	// コリジョンをすべてオン
	//--------------------------
	public virtual void ItemBoxColliderTrue()
	{
		// すべてtrue
		for(int i = 0; i < toolT.UseItemBox.Length; i++)
		{
			toolT.UseItemBox[i].collider2D.enabled	= true;
		}
	}

	//--------------------------
	// テキストの強制クローズ
	//--------------------------
	public void TextForcingClose(string Name)
	{
		// 動いてなかった場合
		if(toolB.Text.gameObject.activeSelf)
		{
			// テキストを非表示に
			toolB.Text.gameObject.SetActive(false);
			
			// ×非表示
			toolB.TextCloseBtn.gameObject.SetActive(false);
			
			// テキストコライダーをオフ
			Singleton<NGUIManager>.Instance.TextCollider.SetActive(false);
			
			// The whole block runs only while the text is shown. Name then picks the close button
			// that replaces the text's own: Up shows UpCloseBtn, ItemUp shows UpItemCloseBtn, and
			// any other name shows neither.
			if(Name == "Up" )
			{
				toolB.UpCloseBtn.gameObject.SetActive(true);
			}
			
			if(Name == "ItemUp" )
			{
				toolB.UpItemCloseBtn.gameObject.SetActive(true);
			}
		}
	}
}
