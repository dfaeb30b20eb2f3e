/*
 * Runs one puzzle room. Start binds tap handlers to named gimmicks. Those handlers hand out three
 * items, open and close a compact, use the item_mushimegane_s item on the memo to reveal a hint,
 * and check a three-digit keypad code that unlocks the second door. Item pickups chain through
 * TextUnDisp: each pickup text, once closed, opens the item view with a follow-up text, and
 * closing that text turns the item box colliders back on. Keypad digits exist only as children of
 * Num named No0, No1 and No2 in entry order, and both entry and checking rely on those names.
 */
using UnityEngine;

public class GM_St9 : GM_Base {

	[SerializeField]
	private SpriteRenderer[] Item;				

	[SerializeField]
	private GameObject ItemMeganeObj;

	[SerializeField]
	private GameObject ItemMemoObj;

	[SerializeField]
	private GameObject[] CompactObj;			

	[SerializeField]
	private GameObject MemoObj;

	[SerializeField]
	private GameObject MemoHintObj;

	/// <summary>
	/// Set once item_mushimegane_s has been used on the memo; GimmicItemDisp then replays text 164
	/// each time the memo view opens.
	/// </summary>
	private bool itemmegane;				

	[SerializeField]
	private GameObject DoorTenkeyObj;
	
	[SerializeField]
	private GameObject Num;

	/// <summary>
	/// Local x positions of the three digit slots; every new digit appears in slot 0 and older
	/// digits sit in higher slots.
	/// </summary>
	float[] NumPos = {0.78f,0.43f,0.08f};

	/// <summary>
	/// Expected sprite names for No0, No1 and No2 in that order; its Length of 3 also caps how many
	/// digits can be entered.
	/// </summary>
	string[] ClearCheckString = {"0","8","3"};

	Color Pink = new Color(1f,0.43f,0.93f,1f);

	[SerializeField]
	private GameObject[] TenkeyBtn;

	[SerializeField]
	private GameObject[] Lamp;
	
	public override void Awake(){
		base.Awake();	
	}

	public override void Start(){
		base.Start();

		// Handlers are found by GameObject name in each group; Item1 is in gimmic_group while
		// Item0 and Item2 are in stage_group.
		stage_group.GetGimmicEvent("Clock").DownEvent = ClockUp;
		
		gimmic_item_group.GetGimmicEvent("Compact0").DownEvent = CompactTap0;
		gimmic_item_group.GetGimmicEvent("Compact1").DownEvent = CompactTap1;
		gimmic_item_group.GetGimmicEvent("Memo").DownEvent = MemoTap;

		gimmic_group.GetGimmicEvent("TenkeyBtn0").DownEvent = TenkeyBtnPush0;
		gimmic_group.GetGimmicEvent("TenkeyBtn1").DownEvent = TenkeyBtnPush1;
		gimmic_group.GetGimmicEvent("TenkeyBtn2").DownEvent = TenkeyBtnPush2;
		gimmic_group.GetGimmicEvent("TenkeyBtn3").DownEvent = TenkeyBtnPush3;
		gimmic_group.GetGimmicEvent("TenkeyBtn4").DownEvent = TenkeyBtnPush4;
		gimmic_group.GetGimmicEvent("TenkeyBtn5").DownEvent = TenkeyBtnPush5;
		gimmic_group.GetGimmicEvent("TenkeyBtn6").DownEvent = TenkeyBtnPush6;
		gimmic_group.GetGimmicEvent("TenkeyBtn7").DownEvent = TenkeyBtnPush7;
		gimmic_group.GetGimmicEvent("TenkeyBtn8").DownEvent = TenkeyBtnPush8;
		gimmic_group.GetGimmicEvent("TenkeyBtn9").DownEvent = TenkeyBtnPush9;
		// DeleteBtn clears the entry and OkBtn checks it.
		gimmic_group.GetGimmicEvent("DeleteBtn").DownEvent = TenkeyInit;
		gimmic_group.GetGimmicEvent("OkBtn").DownEvent = TenkeyCleraCheck;
						
		stage_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;
		gimmic_group.GetGimmicEvent("Item1").DownEvent = ItemGet1;
		stage_group.GetGimmicEvent("Item2").DownEvent = ItemGet2;
	}

	/// <summary>
	/// ItemGet1 and ItemGet2 turn the item box colliders off and show text 160 or 162. Closing that
	/// text opens the item view and shows 161 or 163, and closing those re-enables the colliders.
	/// </summary>
	public override void TextUnDisp(int OldTextNo) {

		if (OldTextNo == 160) {	
			ItemMeganeObj.SetActive (true);
			// These set the same open-item state that GimmicItemDisp records when the player opens
			// the view manually.
			GimmicItemName = "item_mushimegane_s";
            Singleton <NGUIManager>.Instance.gimmic_item_up_flg = true;
            Singleton<NGUIManager>.Instance.GimmicItemUpCollider.SetActive(true);
			Singleton <NGUIManager>.Instance.TextDisp (161, 1);
		}
		
		if (OldTextNo == 162) {	
			ItemMemoObj.SetActive (true);
			GimmicItemName = "item_memo_s";
            Singleton<NGUIManager>.Instance.gimmic_item_up_flg = true;
            Singleton<NGUIManager>.Instance.GimmicItemUpCollider.SetActive(true);
            Singleton<NGUIManager>.Instance.TextDisp(163, 1);
		}
		
		if (OldTextNo == 161 || OldTextNo == 163) {	
			base.ItemBoxColliderTrue ();		
		}
	}
	
	/// <summary>
	/// Removes each digit child by name, which works because TenkeyBtnPush names children No0 to
	/// No(count-1) with no gaps. Unity's Destroy takes effect at the end of the frame, so
	/// childCount keeps its old value until then.
	/// </summary>
	private void TenkeyInit() {
		AudioController.Play("デジタルテンキー");
	 	for (int k = Num.transform.childCount, i = 0; i < k; i++) {
			GameObject.Destroy(Num.transform.FindChild("No" + i.ToString()).gameObject);
		}		
	}

	/// <summary>
	/// A wrong length or any mismatched digit clears the entry and shows text 6; only an exact
	/// three-digit match unlocks.
	/// </summary>
	private void TenkeyCleraCheck() {
		
		int count = Num.transform.childCount;

		// For example, with two digits entered, count 2 differs from 3, so the entry resets
		// without comparing digits.
		if (count != ClearCheckString.Length) {			
			TenkeyInit ();
			Singleton <NGUIManager>.Instance.TextDisp (6, 1);
			return;
		}
		
		int num = 0;
		for (int i = 0; i < ClearCheckString.Length; i++) {
			// The digit sprite's name is compared, not the number of the button that was pressed.
			string argument = Num.transform.FindChild ("No" + i.ToString ()).gameObject.GetComponent<SpriteRenderer> ().sprite.name;
			if (ClearCheckString [i] == argument) {
				++num;
			}
		}
		
		if (num != ClearCheckString.Length) {
			TenkeyInit ();
			Singleton <NGUIManager>.Instance.TextDisp (6, 1);
		} else {
			AudioController.Play("クリア");
			// On success the lamp pair switches, all keypad input is disabled, and DoorObj[1]
			// takes door taps in place of DoorObj[0].
			Lamp[0].SetActive(false);
			Lamp[1].SetActive(true);
			for(int j = 0; j < TenkeyBtn.Length; j++){	TenkeyBtn[j].collider2D.enabled = false;}
			DoorTenkeyObj.collider2D.enabled = false;
			DoorObj[0].collider2D.enabled = false;
			DoorObj[1].SetActive(true);
			DoorObj[1].collider2D.enabled = true;										
			Singleton <NGUIManager>.Instance.TextDisp (5, 1);		
		}
	}

	/// <summary>
	/// Appends digit No at the right and shifts older digits along; after the third digit, presses
	/// only play the sound.
	/// </summary>
	private void TenkeyBtnPush(int No){
		
		AudioController.Play ("デジタルテンキー");												
				
		int count = Num.transform.childCount;		
		if (count == ClearCheckString.Length) {
			return;
		}
		
		// Text 6 is the message shown for a wrong entry; the first press after it replaces it with
		// text 4.
		if (toolB.OldTextNo == 6) {
			Singleton <NGUIManager>.Instance.TextDisp (4, 1);
		}
		
		GameObject Obj = (GameObject)Instantiate (Resources.Load ("No"+ No.ToString()));
		Obj.transform.parent = Num.transform;
		// Each child is named by its index before insertion, so names stay No0, No1, No2 in entry
		// order.
		Obj.name = "No" + count.ToString();
		Obj.transform.localPosition = new Vector3(NumPos[0],1.21f,-0.1f);
		Obj.GetComponent<SpriteRenderer>().color = Pink;

		if (count == 0) {
			return;
		}
		
		// Each older digit moves one slot further. For example, on the third press (count 2), No2
		// appears at 0.78, No0 moves to NumPos[2] = 0.08 and No1 moves to NumPos[1] = 0.43. Here
		// count is at most 2, so count-i stays inside NumPos.
		for (int i = 0; i < count; i++) {
			Num.transform.FindChild ("No" + i.ToString ()).transform.localPosition = new Vector3(NumPos[count-i],1.21f,-0.1f);
		}
	}	
	
	private void TenkeyBtnPush0(){
		TenkeyBtnPush (0);
	}	

	private void TenkeyBtnPush1(){
		TenkeyBtnPush (1);
	}	

	private void TenkeyBtnPush2(){
		TenkeyBtnPush (2);
	}	

	private void TenkeyBtnPush3(){
		TenkeyBtnPush (3);
	}	
	
	private void TenkeyBtnPush4(){
		TenkeyBtnPush (4);
	}	

	private void TenkeyBtnPush5(){
		TenkeyBtnPush (5);
	}	

	private void TenkeyBtnPush6(){
		TenkeyBtnPush (6);
	}	

	private void TenkeyBtnPush7(){
		TenkeyBtnPush (7);
	}	
	
	private void TenkeyBtnPush8(){
		TenkeyBtnPush (8);
	}	

	private void TenkeyBtnPush9(){
		TenkeyBtnPush (9);
	}	

	private void ClockUp(){
		Singleton <NGUIManager>.Instance.TextDisp (165, 1);
	}
	
	private void CompactTap0(){
		AudioController.Play("コンパクト");
		CompactObj[0].SetActive (false);
		CompactObj[1].SetActive (true);
		Singleton <NGUIManager>.Instance.TextDisp (159, 1);		
	}
	
	/// <summary>
	/// Closes the compact and also dismisses any open text, such as text 159 shown on opening it.
	/// </summary>
	private void CompactTap1(){
		AudioController.Play("コンパクト");
		CompactObj[0].SetActive (true);
		CompactObj[1].SetActive (false);
		if (toolB.TextCloseBtn.activeSelf) {
			TextForcingClose("ItemUp");
		}
	}
	
	/// <summary>
	/// Acts only while a selected item box slot holds item_mushimegane_s. That item is then used up
	/// and the memo's collider turned off, so this runs once.
	/// </summary>
	private void MemoTap(){
		bool itemcheck = false;
		for (int i = 0; i < toolT.ItemBox.Length; i++) {			
			if (toolT.ItemPushFlg[i] && toolT.SpriteName [i] == "item_mushimegane_s") {
				itemcheck = true;
			}
		}

		if (itemcheck) {
			itemmegane = true;
			Singleton <NGUIManager>.Instance.ItemDelete ("item_mushimegane_s");
			MemoObj.collider2D.enabled = false;
			MemoHintObj.SetActive (true);
			Singleton <NGUIManager>.Instance.TextDisp (164, 1);
		}		
		
	}

	/// <summary>
	/// Records which item view is open. Opening the compact while it is in its opened state, or the
	/// memo after the hint was revealed, repeats the matching text.
	/// </summary>
	public override void GimmicItemDisp(string Name) {
		GimmicItemName = Name;
		if (Name == "item_compact_s" && !CompactObj [0].activeSelf) {
			Singleton <NGUIManager>.Instance.TextDisp (159, 1);
		}
		if (Name == "item_memo_s") {
			if(itemmegane){
				Singleton <NGUIManager>.Instance.TextDisp (164, 1);
			}
		}	
	}
	
	/// <summary>
	/// Unlike ItemGet1 and ItemGet2, this leaves the item box colliders on, and TextUnDisp has no
	/// follow-up for text 158.
	/// </summary>
	private void ItemGet0(){
		Item [0].gameObject.SetActive(false);		
		Singleton <NGUIManager>.Instance.ItemGet ("item_compact_s");
		Singleton <NGUIManager>.Instance.TextDisp (158);		
	}	

	private void ItemGet1(){
		Item [1].gameObject.SetActive(false);		
		Singleton <NGUIManager>.Instance.ItemGet ("item_mushimegane_s");
		base.ItemBoxColliderFlase();
		Singleton <NGUIManager>.Instance.TextDisp (160);
	}	
	
	private void ItemGet2(){
		Item [2].gameObject.SetActive(false);		
		Singleton <NGUIManager>.Instance.ItemGet ("item_memo_s");
		base.ItemBoxColliderFlase();
		Singleton <NGUIManager>.Instance.TextDisp (162);
	}	

	public override void DoorCloseTap() {
		base.DoorCloseTap ();		
	}
	
	/// <summary>
	/// Plays the door sound before the base open logic runs.
	/// </summary>
	public override void DoorOpenTap() {
		AudioController.Play("ドア開く");		
		base.DoorOpenTap ();
	}
}
