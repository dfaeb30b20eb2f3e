/*
 * Runs one escape-room stage in which items are picked up, used on scene objects, and finally a
 * keypad code opens the door. Start binds each named gimmick's tap to a handler here. A pickup
 * adds the item to the inventory, disables the item box and shows a text; TextUnDisp then chains
 * an enlarged view and a second text, and closing that re-enables the box. The candle lights the
 * fire, the hammer breaks the hole to reveal the box, and tilting the device while the box is
 * shown without its cover empties its water.
 */
using UnityEngine;
using System.Collections;

public class GM_St15 : GM_Base {

	[SerializeField]
	private SpriteRenderer[] Item;
	[SerializeField]
	private GameObject ItemCandleObj;
	[SerializeField]
	private GameObject ItemHammerObj;
	[SerializeField]
	private GameObject[] ItemBoxObj;
	[SerializeField]
	private SpriteRenderer FireObj;
	[SerializeField]
	private GameObject Bird0Obj;
	[SerializeField]
	private SpriteRenderer Bird1Obj;
	[SerializeField]
	private SpriteRenderer HoleObj;
	[SerializeField]
	private GameObject BoxCoverObj;
	[SerializeField]
	private SpriteRenderer WaterObj;
	/// <summary>
	/// Set when the box cover is tapped away; Update requires it before reading the tilt.
	/// </summary>
	private bool covertap;
	[SerializeField]
	private GameObject DoorTenkeyObj;
	[SerializeField]
	private GameObject Num;
	[SerializeField]
	private GameObject[] TenkeyBtn;
	[SerializeField]
	private GameObject[] Lamp;
	/// <summary>
	/// Local x of the four digit slots. Slot 0 (0.78) holds the newest digit, and higher slots sit
	/// further left.
	/// </summary>
	private float[] NumPos = {0.78f,0.43f,0.08f,-0.27f};
	/// <summary>
	/// Compared in entry order (child No0 first) against the sprite names of the entered digit
	/// objects.
	/// </summary>
	private string[] ClearCheckString = {"1","2","9","5"};
	/// <summary>
	/// Latches on the first qualifying tilt so WaterUnDisp starts only once.
	/// </summary>
	private bool acceleraflg;
	/// <summary>
	/// True only while item_box1_s is the enlarged item, as tracked by GimmicItemDisp and
	/// GimmicItemUnDisp.
	/// </summary>
	private bool itemboxup;
	
	public GM_St15() {

	}
	
	public override void Awake () {
		base.Awake();
	}
	
	public override void Start () {
		base.Start ();
		stage_group.GetGimmicEvent("Bird0").DownEvent  = Bird0Tap;
		stage_group.GetGimmicEvent("Hole").DownEvent = HoleTap;
		gimmic_item_group.GetGimmicEvent("BoxCover").DownEvent = BoxCoverTap;
		gimmic_group.GetGimmicEvent("TenkeyBtn1").DownEvent = TenkeyBtnPush1;
		gimmic_group.GetGimmicEvent("TenkeyBtn2").DownEvent = TenkeyBtnPush2;
		gimmic_group.GetGimmicEvent("TenkeyBtn3").DownEvent = TenkeyBtnPush3;
		gimmic_group.GetGimmicEvent("TenkeyBtn4").DownEvent = TenkeyBtnPush4;
		gimmic_group.GetGimmicEvent("TenkeyBtn5").DownEvent = TenkeyBtnPush5;
		gimmic_group.GetGimmicEvent("TenkeyBtn6").DownEvent = TenkeyBtnPush6;
		gimmic_group.GetGimmicEvent("TenkeyBtn7").DownEvent = TenkeyBtnPush7;
		gimmic_group.GetGimmicEvent("TenkeyBtn8").DownEvent = TenkeyBtnPush8;
		gimmic_group.GetGimmicEvent("TenkeyBtn9").DownEvent = TenkeyBtnPush9;
		gimmic_group.GetGimmicEvent("DeleteBtn").DownEvent	= TenkeyInit;
		gimmic_group.GetGimmicEvent("OkBtn").DownEvent		= TenkeyCleraCheck;
		stage_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;
		gimmic_group.GetGimmicEvent("Item1").DownEvent = ItemGet1;
		stage_group.GetGimmicEvent("Item2").DownEvent = ItemGet2;
	}
	/// <summary>
	/// Receives the number of the text just closed. Texts 190, 188 and 193 follow pickups: each
	/// shows its item enlarged and chains to 191, 189 or 194. Closing one of those restores the
	/// item box colliders that ItemGet turned off.
	/// </summary>
	public override void TextUnDisp (int OldTextNo) {
		if(OldTextNo == 190) {
			ItemCandleObj.SetActive(true);
			GimmicItemName = "item_candle_s";
			NGUIManager.Instance.gimmic_item_up_flg = true;
			NGUIManager.Instance.GimmicItemUpCollider.SetActive(true);
			NGUIManager.Instance.TextDisp(191,1);
		}
		if(OldTextNo == 188) {
			ItemHammerObj.SetActive(true);
			GimmicItemName = "item_hammer_s";
			NGUIManager.Instance.gimmic_item_up_flg = true;
			NGUIManager.Instance.GimmicItemUpCollider.SetActive(true);
			NGUIManager.Instance.TextDisp(189,1);
		}
		if(OldTextNo == 193) {
			ItemBoxObj[0].SetActive(true);
			GimmicItemName = "item_box1_s";
			NGUIManager.Instance.gimmic_item_up_flg = true;
			NGUIManager.Instance.GimmicItemUpCollider.SetActive(true);
			NGUIManager.Instance.TextDisp(194,1);
		}
		if(OldTextNo == 194) {
			// The cover becomes tappable only after the box's second text closes, so the tilt
			// gimmick cannot begin earlier.
			BoxCoverObj.collider2D.enabled = true;
		}
		if((OldTextNo == 189) || (OldTextNo == 191) || (OldTextNo == 194)) {
			ItemBoxColliderTrue();
		}
	}

	/// <summary>
	/// Relies on the digit children being named No0 to No(n-1) with no gaps, as TenkeyBtnPush names
	/// them. FindChild on a missing name would throw here.
	/// </summary>
	private void TenkeyInit() {
		AudioController.Play("デジタルテンキー");
		int childcnt = Num.transform.childCount;
		for(int i = 0; i < childcnt; i ++) {
			Destroy(Num.transform.FindChild("No" + i).gameObject);
		}
	}
	/// <summary>
	/// A wrong digit count or any mismatched digit clears the entry and shows text 6. A match swaps
	/// the lamps, disables the keypad and the closed door, and activates the open door.
	/// </summary>
	private void TenkeyCleraCheck() {
		int cnt = Num.transform.childCount;
		if(cnt != ClearCheckString.Length) {
			TenkeyInit();
			NGUIManager.Instance.TextDisp(6,1);
			return;
		}
		int clearcnt = 0;
		for(int i = 0; i < ClearCheckString.Length; i ++) {
			// Checks the sprite name of each spawned digit, not the number that was pushed.
			string str =  Num.transform.FindChild("No" + i).gameObject.GetComponent<SpriteRenderer>().sprite.name;
			if(ClearCheckString[i] == str) {
				clearcnt ++;
			}
		}
		
		if(clearcnt != ClearCheckString.Length) {
			TenkeyInit();
			NGUIManager.Instance.TextDisp(6,1);
		}
		else {
			AudioController.Play("クリア");
			Lamp[0].SetActive(false);
			Lamp[1].SetActive(true);
			for(int i = 0; i < TenkeyBtn.Length; i ++) {
				TenkeyBtn[i].collider2D.enabled = false;
			}
			DoorTenkeyObj.collider2D.enabled = false;
			DoorObj[0].collider2D.enabled = false;
			DoorObj[1].SetActive(true);
			DoorObj[1].collider2D.enabled = true;
			NGUIManager.Instance.TextDisp(5,1);
		}
	}
	/// <summary>
	/// Ignores presses once four digits exist. The new digit is named No{cnt} and goes to slot 0,
	/// and each older digit i moves to NumPos[cnt-i]. On the third press (cnt=2), No2 goes to 0.78,
	/// No1 to 0.43 and No0 to 0.08. Because cnt is at most 3 here, the index stays within NumPos.
	/// </summary>
	private void TenkeyBtnPush(int No) {
		AudioController.Play("デジタルテンキー");
		int cnt = Num.transform.childCount;
		if(cnt == ClearCheckString.Length) {
			return;
		}
		// Replaces the error text left by a failed check with text 4 once a new entry begins.
		if(toolB.OldTextNo == 6) {
			NGUIManager.Instance.TextDisp(4,1);
		}
		GameObject num = (GameObject)Instantiate(Resources.Load("Graphic" + No));
		num.transform.parent = Num.transform;
		num.name = "No" + cnt;
		num.transform.localPosition = new Vector3(NumPos[0],1.21f,-0.1f);
		if(cnt == 0) {
			return;
		}
		for(int i = 0; i < cnt; i ++) {
			Num.transform.FindChild("No" + i).transform.localPosition = new Vector3(NumPos[cnt-i],1.21f,-0.1f);
		}
	}

	private void TenkeyBtnPush1(){ TenkeyBtnPush(1); }
	private void TenkeyBtnPush2(){ TenkeyBtnPush(2); }
	private void TenkeyBtnPush3(){ TenkeyBtnPush(3); }
	private void TenkeyBtnPush4(){ TenkeyBtnPush(4); }
	private void TenkeyBtnPush5(){ TenkeyBtnPush(5); }
	private void TenkeyBtnPush6(){ TenkeyBtnPush(6); }
	private void TenkeyBtnPush7(){ TenkeyBtnPush(7); }
	private void TenkeyBtnPush8(){ TenkeyBtnPush(8); }
	private void TenkeyBtnPush9(){ TenkeyBtnPush(9); }
	
	
	/// <summary>
	/// Uses up the candle and disables Bird0 so the fire cannot start twice. It then fades the fire
	/// and Bird1 from alpha 0 to 1 over one second, measured from level time. The loop runs one
	/// frame past the interval, so the final frame's Lerp clamps to 1. The hole is enabled only
	/// after the fade ends.
	/// </summary>
	private IEnumerator FireDisp(){
		AudioController.Play("暖炉");
		NGUIManager.Instance.ItemDelete("item_candle_s");
		Bird0Obj.collider2D.enabled = false;
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 1.0f;
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0, 1, diff/interval);
			FireObj.SetColor(alpha);
			Bird1Obj.SetColor(alpha);
			yield return null;
		}
		HoleObj.collider2D.enabled = true;
	}
	private void BoxCoverTap() {
		covertap = true;
		AudioController.Play("ボタン");
		BoxCoverObj.SetActive(false);
	}
	/// <summary>
	/// The candle counts only if it is the selected item (ItemPushFlg) in some inventory slot.
	/// Otherwise text 192 is shown.
	/// </summary>
	private void Bird0Tap() {
		bool itemflg = false;
		for(int i = 0; i < toolT.ItemBox.Length; i ++) {
			if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_candle_s") {
				itemflg = true;
			}
		}
		if(itemflg) {
			StartCoroutine(FireDisp());
		}
		else {
			NGUIManager.Instance.TextDisp(192,1);
		}
	}
	/// <summary>
	/// Same selection check as Bird0Tap, but for the hammer, and a tap with no hammer does nothing.
	/// Breaking the hole reveals Item[2].
	/// </summary>
	private void HoleTap() {
		bool itemflg = false;
		for(int i = 0; i < toolT.ItemBox.Length; i ++) {
			if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_hammer_s") {
				itemflg = true;
			}
		}
		if(itemflg) {
			AudioController.Play("床壊れる");
			NGUIManager.Instance.ItemDelete("item_hammer_s");
			HoleObj.renderer.enabled = true;
			HoleObj.collider2D.enabled = false;
			Item[2].renderer.enabled = true;
			Item[2].collider2D.enabled = true;
		}
	}
	/// <summary>
	/// Opening drawer 1 exposes Item[1] for pickup.
	/// </summary>
	public override void DrawerTap1 () {
		NGUIManager.Instance.TextDisp(3,1);
		AudioController.Play("引き出し");
		DrawerObj[1].collider2D.enabled = false;
		DrawerOpenObj[1].SetActive(true);
		Item[1].renderer.enabled = true;
		Item[1].collider2D.enabled = true;
	}
	/// <summary>
	/// Hides Item[1] again when the drawer closes. Once picked up, Item[1] is already inactive.
	/// </summary>
	public override void DrawerOpenTap1 () {
		base.DrawerOpenTap1 ();
		Item[1].renderer.enabled = false;
		Item[1].collider2D.enabled = false;
	}
	/// <summary>
	/// Locks the item box and the enlarged-item close button for the 1.5 s pour, so the box cannot
	/// be dismissed mid-animation. Alpha goes from 1 to 0 and y scale from 20 to 0. Afterwards box1
	/// is replaced by box2 and both controls are restored.
	/// </summary>
	private IEnumerator WaterUnDisp() {
		AudioController.Play("水こぼれ落ちる");
		ItemBoxColliderFlase();
		toolB.UpItemCloseBtn.SetActive(false);
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 1.5f;
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(1, 0, diff/interval);
			float scale = Mathf.Lerp(20, 0, diff/interval);
			WaterObj.SetColor(alpha);
			WaterObj.transform.localScale = new Vector3(1,scale,1);
			yield return null;
		}
		NGUIManager.Instance.ItemDelete("item_box1_s");
		NGUIManager.Instance.ItemGet("item_box2_s");
		ItemBoxColliderTrue();
		toolB.UpItemCloseBtn.SetActive(true);
	}
	/// <summary>
	/// Polls the device tilt every frame, but only after all three conditions hold; a y
	/// acceleration above 0.75 triggers the pour.
	/// </summary>
	void Update() {
		if(!acceleraflg && itemboxup && covertap) {
			if(Input.acceleration.y > 0.75f) {
				acceleraflg = true;
				StartCoroutine(WaterUnDisp());
			}
		}
	}
	public override void GimmicItemDisp (string Name) {
		GimmicItemName = Name;
		if(Name == "item_box1_s") {
			itemboxup = true;
		}
	}
	public override void GimmicItemUnDisp (string Name) {
		if(Name == "item_box1_s") {
			itemboxup = false;
		}
	}
	/// <summary>
	/// Disables the item box until text 190 and its follow-up text have closed, at which point
	/// TextUnDisp re-enables it. The two item getters below follow the same pattern.
	/// </summary>
	private void ItemGet0() {
		Item[0].gameObject.SetActive(false);
		NGUIManager.Instance.ItemGet("item_candle_s");
		ItemBoxColliderFlase();
		NGUIManager.Instance.TextDisp(190);
	}
	private void ItemGet1() {
		Item[1].gameObject.SetActive(false);
		NGUIManager.Instance.ItemGet("item_hammer_s");
		ItemBoxColliderFlase();
		NGUIManager.Instance.TextDisp(188);
	}
	private void ItemGet2() {
		Item[2].gameObject.SetActive(false);
		NGUIManager.Instance.ItemGet("item_box1_s");
		ItemBoxColliderFlase();
		NGUIManager.Instance.TextDisp(193);
	}
	public override void DoorCloseTap () {
		base.DoorCloseTap ();
	}
	public override void DoorOpenTap () {
		// The sound plays before the base door handling runs.
		AudioController.Play("ドア開く");
		base.DoorOpenTap ();
	}
}
