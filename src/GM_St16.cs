/*
 * Runs a stage where a coin, a ring puzzle and ring placement lead to the door. The coin from
 * Item[0] unlocks the bottom drawer and is used to pull all four box nails. Closing ring1's text
 * enables four direction buttons, and nine presses that match ClearCheckString swap ring1 for
 * ring2. Placing ring2 in both recesses sets KubomiOk, which OkBtn requires before it opens the
 * door.
 */
using UnityEngine;

public class GM_St16 : GM_Base {

	[SerializeField]
	private SpriteRenderer[] Item;
	[SerializeField]
	private GameObject ItemCoinObj;
	[SerializeField]
	private GameObject[] ItemRingObj;
	[SerializeField]
	private GameObject BoxObj;
	[SerializeField]
	private GameObject BoxOpenObj;
	[SerializeField]
	private GameObject[] BoxNailObj;
	/// <summary>
	/// Set on coin pickup; DrawerBottomTap opens only after this.
	/// </summary>
	private bool itemcoin;
	[SerializeField]
	private SpriteRenderer[] RingDispObj;
	[SerializeField]
	private GameObject[] KubomiObj;
	[SerializeField]
	private SpriteRenderer RingObj;
	[SerializeField]
	private Sprite[] RingSptire;
	[SerializeField]
	private GameObject[] RingBtn;
	[SerializeField]
	private GameObject[] Lamp;
	/// <summary>
	/// Index of the next StoreString slot, reset to 0 by TenkeyInit.
	/// </summary>
	private int RingCnt;
	/// <summary>
	/// Flips on every ring press so the ring sprite alternates between RingSptire[0] and
	/// RingSptire[1].
	/// </summary>
	private bool ringchange;
	private bool KubomiOk;
	/// <summary>
	/// Holds the directions entered so far and has the same length as ClearCheckString.
	/// </summary>
	public string[] StoreString = {"","","","","","","","",""};
	private string[] ClearCheckString = {"L","L","T","T","R","R","B","L","R"};

	public GM_St16() {

	}
	
	public override void Awake () {
		base.Awake();
	}
	
	public override void Start () {
		base.Start ();
		stage_group.GetGimmicEvent("Box").DownEvent = BoxTap;
		stage_group.GetGimmicEvent("Poster").DownEvent = PosterTap;
		gimmic_item_group.GetGimmicEvent("RingBtnT").DownEvent = RingBtnPushT;
		gimmic_item_group.GetGimmicEvent("RingBtnR").DownEvent = RingBtnPushR;
		gimmic_item_group.GetGimmicEvent("RingBtnB").DownEvent = RingBtnPushB;
		gimmic_item_group.GetGimmicEvent("RingBtnL").DownEvent = RingBtnPushL;
		gimmic_group.GetGimmicEvent("BoxNail0").DownEvent = BoxNailTap0;
		gimmic_group.GetGimmicEvent("BoxNail1").DownEvent = BoxNailTap1;
		gimmic_group.GetGimmicEvent("BoxNail2").DownEvent = BoxNailTap2;
		gimmic_group.GetGimmicEvent("BoxNail3").DownEvent = BoxNailTap3;
		gimmic_group.GetGimmicEvent("BoxObj").DownEvent = BoxObjTap;
		gimmic_group.GetGimmicEvent("Kubomi0").DownEvent = Kubomi0Tap;
		gimmic_group.GetGimmicEvent("Kubomi1").DownEvent = Kubomi1Tap;
		gimmic_group.GetGimmicEvent("OkBtn").DownEvent		= TenkeyCleraCheck;
		gimmic_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;
		gimmic_group.GetGimmicEvent("Item1").DownEvent = ItemGet1;
	}
	/// <summary>
	/// Texts 195 and 197 follow the coin and ring1 pickups and chain to 196 and 198. Closing 198
	/// enables the ring buttons, and closing 196 or 198 restores the item box.
	/// </summary>
	public override void TextUnDisp (int OldTextNo) {
		if(OldTextNo == 195) {
			ItemCoinObj.SetActive(true);
			GimmicItemName = "item_coin_s";
			NGUIManager.Instance.gimmic_item_up_flg = true;
			NGUIManager.Instance.GimmicItemUpCollider.SetActive(true);
			NGUIManager.Instance.TextDisp(196,1);
		}
		if(OldTextNo == 197) {
			ItemRingObj[0].SetActive(true);
			GimmicItemName = "item_ring1_s";
			NGUIManager.Instance.gimmic_item_up_flg = true;
			NGUIManager.Instance.GimmicItemUpCollider.SetActive(true);
			NGUIManager.Instance.TextDisp(198,1);
		}
		if(OldTextNo == 198) {
			for(int i = 0; i < RingBtn.Length; i ++) {
				RingBtn[i].collider2D.enabled = true;
			}
		}
		if((OldTextNo == 196) || (OldTextNo == 198)) {
			ItemBoxColliderTrue();
		}
	}
	/// <summary>
	/// Needs ring2 selected. Each recess is disabled after use, shows its placed ring (0 or 1) and
	/// hides its matching sprite (2 or 3). Ring2 is deleted only when both recesses are filled, so
	/// one ring item serves both.
	/// </summary>
	private void KubomiTap(int No) {
		bool itemflg = false;
		for(int i = 0; i < toolT.ItemBox.Length; i ++) {
			if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_ring2_s") {
				itemflg = true;
			}
		}
		if(itemflg) {
			KubomiObj[No].collider2D.enabled = false;
			if(No == 0) {
				RingDispObj[0].renderer.enabled = true;
				RingDispObj[2].renderer.enabled = false;
			}
			else {
				RingDispObj[1].renderer.enabled = true;
				RingDispObj[3].renderer.enabled = false;
			}
			if(RingDispObj[0].renderer.enabled && RingDispObj[1].renderer.enabled) {
				NGUIManager.Instance.ItemDelete("item_ring2_s");
				KubomiOk = true;
			}
		}
	}
	private void Kubomi0Tap() {
		KubomiTap(0);
	}
	private void Kubomi1Tap() {
		KubomiTap(1);
	}
	/// <summary>
	/// Involves no code entry; it checks only whether both rings have been placed.
	/// </summary>
	private void TenkeyCleraCheck() {
		AudioController.Play("テンキー");
		if(!KubomiOk) {
			NGUIManager.Instance.TextDisp(6,1);
		}
		else {
			AudioController.Play("クリア");
			Lamp[0].SetActive(false);
			Lamp[1].SetActive(true);
			DoorObj[0].collider2D.enabled = false;
			DoorObj[1].SetActive(true);
			DoorObj[1].collider2D.enabled = true;
			NGUIManager.Instance.TextDisp(5,1);
		}
	}
	/// <summary>
	/// Clears the entered directions, resets the sprite and toggle, and shows text 6. It runs after
	/// any wrong nine-press sequence.
	/// </summary>
	private void TenkeyInit() {
		for(int i = 0 ; i < StoreString.Length; i ++) {
			StoreString[i] = string.Empty;
		}
		RingCnt = 0;
		ringchange = false;
		RingObj.sprite = RingSptire[0];
		NGUIManager.Instance.TextDisp(6,1);
	}
	/// <summary>
	/// Records the direction and force-closes any open text. After the ninth press it compares all
	/// slots. The presses L,L,T,T,R,R,B,L,R score 9 and clear; any single mismatch scores 8 and
	/// resets.
	/// </summary>
	private void RingBtnPush(string Vectol) {
		AudioController.Play("知恵の輪");
		StoreString[RingCnt] = Vectol;
		if(toolB.TextCloseBtn.activeSelf) {
			TextForcingClose("ItemUp");
		}
		RingCnt ++;
		if(!ringchange) {
			RingObj.sprite = RingSptire[1];
			ringchange = true;
		}
		else {
			RingObj.sprite = RingSptire[0];
			ringchange = false;
		}
		if(RingCnt == ClearCheckString.Length) {
			int cleraflg = 0;
			for(int i = 0; i < ClearCheckString.Length; i ++) {
				if(ClearCheckString[i] == StoreString[i]) {
					cleraflg ++;
					
				}
			}
			if(cleraflg != ClearCheckString.Length) {
				TenkeyInit();
			}
			else {
				AudioController.Play("クリア");
				for(int i = 0; i < RingBtn.Length; i ++) {
					RingBtn[i].collider2D.enabled = false;
				}
				NGUIManager.Instance.ItemDelete("item_ring1_s");
				NGUIManager.Instance.ItemGet("item_ring2_s");
				NGUIManager.Instance.TextDisp(200,1);
			}
		}
	}
	private void RingBtnPushT() {
		RingBtnPush("T");
	}
	private void RingBtnPushR() {
		RingBtnPush("R");
	}
	private void RingBtnPushB() {
		RingBtnPush("B");
	}
	private void RingBtnPushL() {
		RingBtnPush("L");
	}
	/// <summary>
	/// Before the coin is picked up, shows text 3 instead of opening the drawer.
	/// </summary>
	public override void DrawerBottomTap () {
		if(itemcoin) {
			base.DrawerBottomTap ();
		}
		else {
			NGUIManager.Instance.TextDisp(3,1);
		}
	}
	private void PosterTap() {
		NGUIManager.Instance.TextDisp(174,1);
	}
	/// <summary>
	/// Only becomes tappable once BoxNail has removed every nail.
	/// </summary>
	private void BoxObjTap() {
		BoxObj.collider2D.enabled = false;
		BoxOpenObj.SetActive(true);
	}
	/// <summary>
	/// Needs the coin selected, otherwise shows text 199. Removed nails are counted by inactive
	/// state, so any tap order works. The coin is consumed when the last nail goes.
	/// </summary>
	private void BoxNail(int No) {
		bool itemflg = false;
		for(int i = 0; i < toolT.ItemBox.Length; i ++) {
			if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_coin_s") {
				itemflg = true;
			}
		}
		if(itemflg) {
			BoxNailObj[No].SetActive(false);

			int cnt = 0;
			for(int i = 0; i < BoxNailObj.Length; i++) {
				if(!BoxNailObj[i].activeSelf) {
					cnt ++;
				}
			}
			if(cnt == BoxNailObj.Length) {
				NGUIManager.Instance.ItemDelete("item_coin_s");
				BoxObj.collider2D.enabled = true;
			}
			if(toolB.TextCloseBtn.activeSelf) {
				TextForcingClose("Up");
			}

		}
		else {
			NGUIManager.Instance.TextDisp(199,1);
		}
	}
	private void BoxNailTap0() {
		BoxNail(0);
	}
	private void BoxNailTap1() {
		BoxNail(1);
	}
	private void BoxNailTap2() {
		BoxNail(2);
	}
	private void BoxNailTap3() {
		BoxNail(3);
	}
	private void BoxTap() {
	}
	/// <summary>
	/// Besides the usual pickup steps, marks the coin as obtained to unlock the bottom drawer.
	/// </summary>
	private void ItemGet0() {
		Item[0].gameObject.SetActive(false);
		NGUIManager.Instance.ItemGet("item_coin_s");
		ItemBoxColliderFlase();
		NGUIManager.Instance.TextDisp(195);
		itemcoin = true;
	}
	private void ItemGet1() {
		Item[1].gameObject.SetActive(false);
		NGUIManager.Instance.ItemGet("item_ring1_s");
		ItemBoxColliderFlase();
		NGUIManager.Instance.TextDisp(197);
	}
	public override void DoorCloseTap () {
		base.DoorCloseTap ();
	}
	public override void DoorOpenTap () {
		AudioController.Play("ドア開く");
		base.DoorOpenTap ();
	}
}
