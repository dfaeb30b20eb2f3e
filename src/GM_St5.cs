/*
 * Runs one puzzle room in which tapping scene objects hands out a ferris item and a penlight, and
 * each pickup shows a text whose dismissal, routed back through TextUnDisp, shows the item
 * enlarged and then re-enables the item box. A four-button keypad records presses, and once the
 * sequence R, B, P, O is entered it lights the lamp, locks the keypad and plays a timed coroutine
 * that opens the box. Using the ferris item on its socket reveals a wheel that turns one slot per
 * tap. Using the penlight on the light reveals Item[2], whose pickup swaps the penlight for the
 * key that opens the door. Awake records the piece positions the wheel reuses, and Start wires
 * every handler to its gimmick event.
 */
using UnityEngine;
using System.Collections;
#pragma warning disable 168 // warning: variable declared but not used.
#pragma warning disable 219 // warning: variable assigned but not used.
#pragma warning disable 414 // warning: private property is assigned but its value is never used.
public class GM_St5 : GM_Base
{
	[SerializeField] private SpriteRenderer[] Item ;
	[SerializeField] private SpriteRenderer FerrisDummy;
	[SerializeField] private GameObject Ferriss;
	[SerializeField] private GameObject FerrisCircle;
	[SerializeField] private GameObject ItemFerrisCircle;
	[SerializeField] private GameObject FerrisNum;
	[SerializeField] private SpriteRenderer[] FerrisObj;
	[SerializeField] private SpriteRenderer[] ItemFerrisObj;
	/// <summary>
	/// Rest positions of the FerrisObj pieces, captured in Awake; FerrisCircleTap only ever moves
	/// pieces between these saved slots, so rotation never accumulates drift.
	/// </summary>
	private Vector3[] FerrisObjPos;
	/// <summary>
	/// Current rotation offset of the wheel, kept between 0 and FerrisObj.Length - 1.
	/// </summary>
	private int FerrisCnt;
	[SerializeField] private GameObject BoxTenkeyObj;
	[SerializeField] private GameObject BoxTenkeyUpObj;
	[SerializeField] private GameObject BoxOpenObj;
	[SerializeField] private GameObject[] TenkeyBtn;
	[SerializeField] private GameObject[] Lamp;
	[SerializeField] private GameObject ItemFerris;
	[SerializeField] private GameObject ItemPenlight;
	[SerializeField] private GameObject ItemKeyObj;
	[SerializeField] private SpriteRenderer LightObj;
	/// <summary>
	/// Set when the correct code is entered; BoxTenkeyUpTap repeats text 5 only while this is true
	/// and the key has not been picked up.
	/// </summary>
	private bool TenkeyClear;
	private bool itemkeyget;
	/// <summary>
	/// Index of the next StoreString slot; it reaches 4 only for the moment the entry is scored,
	/// after which TenkeyInit resets it or the buttons are disabled.
	/// </summary>
	private int Cnt;
	/// <summary>
	/// Set once the ferris item is placed, after which FerrisUp stops showing hint text 44.
	/// </summary>
	private bool itemferrisflg;
	
	private int[] FerrisRote = new int[10]{
		0,
		-36,
		-72,
		-104,
		-140,
		-172,
		-208,
		-240,
		-272,
		-304,
	};
	
	/// <summary>
	/// Letters pressed so far, one per slot, compared position by position against
	/// ClearCheckString.
	/// </summary>
	public string[] StoreString = new string[4]{
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
	};
	
	/// <summary>
	/// Required press order; its length also sets how many presses trigger a check.
	/// </summary>
	private string[] ClearCheckString = new string[4]{
		"R",
		"B",
		"P",
		"O",
	};
	
	public override void Awake ()
	{
		base.Awake ();
		// Positions are captured here, before any tap handler wired in Start can move the pieces.
		FerrisObjPos = new Vector3[FerrisObj.Length];
		for(int i = 0;i < FerrisObj.Length;i++){
			FerrisObjPos[i] = FerrisObj[i].transform.localPosition;
		}
	}
	
	public override void Start ()
	{
		base.Start ();
		stage_group.GetGimmicEvent("Ferris").DownEvent = FerrisUp;
		gimmic_group.GetGimmicEvent("FerrisNum").DownEvent = FerrisNumTap;
		gimmic_group.GetGimmicEvent("FerrisCircle0").DownEvent = FerrisCircleTap;
		gimmic_item_group.GetGimmicEvent("FerrisCircle1").DownEvent = FerrisCircleTap;
		stage_group.GetGimmicEvent("BoxTenkeyUp").DownEvent = BoxTenkeyUpTap;
		gimmic_group.GetGimmicEvent("BoxTenkey").DownEvent = BoxTenkeyTap;
		gimmic_group.GetGimmicEvent("TenkeyBtnP").DownEvent = TenkeyBtnPushP;
		gimmic_group.GetGimmicEvent("TenkeyBtnB").DownEvent = TenkeyBtnPushB;
		gimmic_group.GetGimmicEvent("TenkeyBtnO").DownEvent = TenkeyBtnPushO;
		gimmic_group.GetGimmicEvent("TenkeyBtnR").DownEvent = TenkeyBtnPushR;
		gimmic_group.GetGimmicEvent("Light").DownEvent = LightTap;
		
		stage_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;
		gimmic_group.GetGimmicEvent("Item1").DownEvent = ItemGet1;
		gimmic_group.GetGimmicEvent("Item2").DownEvent = ItemGet2;
		Ferriss.SetActive(false);
	}
	
	/// <summary>
	/// Chains item popups: dismissing pickup text 16, 40 or 42 shows the matching item enlarged
	/// with follow-up text 17, 41 or 43, and dismissing that follow-up re-enables the item box that
	/// the pickup handler disabled.
	/// </summary>
	public override void TextUnDisp (int OldTextNo)
	{
		if(OldTextNo == 16) {
			ItemKeyObj.SetActive(true);
			GimmicItemName = "item_key_s";
			Singleton<NGUIManager>.Instance.gimmic_item_up_flg = true;
			Singleton<NGUIManager>.Instance.GimmicItemUpCollider.SetActive(true);
			Singleton<NGUIManager>.Instance.TextDisp(17, 1);
		}
		
		if(OldTextNo == 40) {
			ItemPenlight.SetActive(true);
			GimmicItemName = "item_penlight_s";
			Singleton<NGUIManager>.Instance.gimmic_item_up_flg = true;
			Singleton<NGUIManager>.Instance.GimmicItemUpCollider.SetActive(true);
			Singleton<NGUIManager>.Instance.TextDisp(41, 1);
		}
			
		if(OldTextNo == 42) {
			ItemFerris.SetActive(true);
			GimmicItemName = "item_ferris_s";
			Singleton<NGUIManager>.Instance.gimmic_item_up_flg = true;
			Singleton<NGUIManager>.Instance.GimmicItemUpCollider.SetActive(true);
			Singleton<NGUIManager>.Instance.TextDisp(43, 1);
		}
		
		if(OldTextNo == 17 || OldTextNo == 41 || OldTextNo == 43)
			ItemBoxColliderTrue();
	}
	
	/// <summary>
	/// The close button and item box stay locked for about 1.75 s in total (0.5 + 0.75 + 0.5), so
	/// the player cannot interrupt before BoxOpenObj appears.
	/// </summary>
	private IEnumerator TenkeyClearAnime()
	{
		TenkeyClear = true;
		ItemBoxColliderFlase();
		Singleton<NGUIManager>.Instance.TextDisp(5, 1);
		toolB.TextCloseBtn.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		Singleton<NGUIManager>.Instance.GimmicUnDisp();
		yield return new WaitForSeconds(0.75f);
		BoxOpenObj.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		toolB.TextCloseBtn.SetActive(true);
		ItemBoxColliderTrue();
	}
	
	private void TenkeyInit()
	{
		for(int i = 0;i < StoreString.Length;i++) StoreString[i] = string.Empty;
		Cnt = 0;
	}
	
	/// <summary>
	/// Every press stores its letter and advances Cnt; on the fourth press the whole entry is
	/// scored.
	/// </summary>
	private void TenkeyBtnPush(string Name)
	{
		AudioController.Play("テンキー");
		StoreString[Cnt] = Name;
		// If the last text was the wrong-code message 6, a new press swaps it back to the keypad
		// text 4.
		if(toolB.OldTextNo == 6)
			Singleton<NGUIManager>.Instance.TextDisp(4, 1);
		Cnt++;
		if(Cnt == ClearCheckString.Length) {
			int ClearNo = 0;
			// Counts matching positions; for example, entering R, B, O, P scores 2 of 4 and resets
			// the entry, and only R, B, P, O scores 4.
			for(int i = 0;i < ClearCheckString.Length;i++) {
				if(ClearCheckString[i] == StoreString[i])
					ClearNo++;
			}
			
			if(ClearNo != ClearCheckString.Length) {
				TenkeyInit();
				Singleton<NGUIManager>.Instance.TextDisp(6, 1);
			} else {
				AudioController.Play("クリア");
				Lamp[0].gameObject.SetActive(false);
				Lamp[1].gameObject.SetActive(true);
				// With the keypad and every button collider off, no further press can write past
				// the fourth slot of StoreString.
				BoxTenkeyObj.collider2D.enabled = false;
				
				for(int i = 0;i < TenkeyBtn.Length;i++)
					TenkeyBtn[i].collider2D.enabled = false;
				
				StartCoroutine(TenkeyClearAnime());
			}
		}
	}
	
	private void TenkeyBtnPushP()
	{
		TenkeyBtnPush("P");
	}
	
	private void TenkeyBtnPushB()
	{
		TenkeyBtnPush("B");
	}
	
	private void TenkeyBtnPushO()
	{
		TenkeyBtnPush("O");
	}
	
	private void TenkeyBtnPushR()
	{
		TenkeyBtnPush("R");
	}
	
	/// <summary>
	/// Reveals Item[2] only when the penlight is the selected item, meaning ItemPushFlg is set on a
	/// slot whose sprite is item_penlight_s; otherwise the tap does nothing.
	/// </summary>
	private void LightTap()
	{
		bool ItemCheckFlg = false;
		for(int i = 0;i < toolT.ItemBox.Length;i++)
			if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_penlight_s")
			ItemCheckFlg = true;
			
		if(ItemCheckFlg) {
			LightObj.enabled = true;
			Item[2].enabled = true;
			Item[2].collider2D.enabled = true;
		}
	}
	
	private void BoxTenkeyTap()
	{
		Singleton<NGUIManager>.Instance.TextDisp(4, 1);
	}
	
	private void BoxTenkeyUpTap()
	{
		if(TenkeyClear && !itemkeyget)
			Singleton<NGUIManager>.Instance.TextDisp(5, 1);
	}
	
	/// <summary>
	/// Turns the wheel one slot: piece i moves to saved position i + FerrisCnt, wrapping past 10.
	/// For example, with FerrisCnt 3, piece 8 goes to 11 - 10 = 1.
	/// </summary>
	private void FerrisCircleTap()
	{
		FerrisCnt ++;
		if(FerrisCnt == FerrisObj.Length)
			FerrisCnt = 0;
		for(int i = 0;i < FerrisObj.Length;i++) {
			int num = i + FerrisCnt;
			if(num >= 10) num -= 10;
			FerrisObj[i].transform.localPosition = FerrisObjPos[num];
			// The item-view copy of each piece takes the same slot, so both views stay in step.
			ItemFerrisObj[i].transform.localPosition = FerrisObjPos[num];
		}
	}
	
	/// <summary>
	/// Placing the ferris item consumes it, disables this socket so it cannot be used twice, and
	/// shows the wheel.
	/// </summary>
	private void FerrisNumTap()
	{
		bool ItemFerrisCheck = false;
		for(int i = 0;i < toolT.ItemBox.Length;i++)
			if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_ferris_s")
			ItemFerrisCheck = true;
			
		if(ItemFerrisCheck) {
			itemferrisflg = true;
			FerrisDummy.enabled = true;
			Singleton<NGUIManager>.Instance.ItemDelete("item_ferris_s");
			FerrisNum.collider2D.enabled = false;
			FerrisCircle.SetActive(true);
			Ferriss.SetActive(true);
			TextForcingClose("Up");
		}
	}
	
	private void FerrisUp()
	{
		if(!itemferrisflg)
			Singleton<NGUIManager>.Instance.TextDisp(44, 1);
	}
	
	/// <summary>
	/// Empty override, so no base drawer handling runs for this tap in this room.
	/// </summary>
	public override void DrawerBottomTap ()
	{
	}
	
	private void ItemGet0()
	{
		Item[0].gameObject.SetActive(false);
		Singleton<NGUIManager>.Instance.ItemGet("item_ferris_s");
		ItemBoxColliderFlase();
		Singleton<NGUIManager>.Instance.TextDisp(42);
	}
	
	private void ItemGet1()
	{
		Item[1].gameObject.SetActive(false);
		Singleton<NGUIManager>.Instance.ItemGet("item_penlight_s");
		ItemBoxColliderFlase();
		Singleton<NGUIManager>.Instance.TextDisp(40);
	}
	
	private void ItemGet2()
	{
		// Setting itemkeyget silences BoxTenkeyUpTap; picking up the key also consumes the
		// penlight.
		itemkeyget = true;
		Item[2].gameObject.SetActive(false);
		Singleton<NGUIManager>.Instance.ItemDelete("item_penlight_s");
		Singleton<NGUIManager>.Instance.ItemGet("item_key_s");
		ItemBoxColliderFlase();
		Singleton<NGUIManager>.Instance.TextDisp(16, 1);
	}
	
	/// <summary>
	/// With the key selected, the door opens by disabling the closed door's collider and activating
	/// DoorObj[1]; otherwise the base class handles the tap.
	/// </summary>
	public override void DoorCloseTap ()
	{
		bool ItemCheckFlg = false;
		for(int i = 0;i < toolT.ItemBox.Length;i++) {
			if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_key_s")
				ItemCheckFlg = true;
		}
		if(ItemCheckFlg) {
			Singleton<NGUIManager>.Instance.ItemDelete("item_key_s");
			Singleton<NGUIManager>.Instance.TextDisp(15, 1);
			DoorObj[0].collider2D.enabled = false;
			DoorObj[1].SetActive(true);
			DoorObj[1].collider2D.enabled = true;
			AudioController.Play("ドア開く");
		}
		else
			base.DoorCloseTap ();
	}
}
