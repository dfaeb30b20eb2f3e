/*
 * Runs one room's item puzzle: pick up a book and matches, strike the matches at the star, light
 * the candle to reveal a key, then open the door with it. Pickup handlers add an item and show a
 * text. TextUnDisp reacts when that text closes by showing the item close-up and a follow-up text,
 * then re-enables the item box once the follow-up closes. After the book is picked up, Update
 * swaps the held book between two item names to match toolB.StageState, using the shared bookname
 * and bookget fields. Item checks scan toolT's slots for a selected slot whose sprite name
 * matches.
 */
using UnityEngine;
using System.Collections;


public class GM_St17 : GM_Base
{	

	/// <summary>
	/// Index 0 is the book pickup, 1 and 2 are the match pickups, and 3 is the key that the candle
	/// animation fades in.
	/// </summary>
	[SerializeField]
	private SpriteRenderer[] Item;
	[SerializeField]
	private GameObject ItemBookObj;
	[SerializeField]
	private GameObject ItemMatchObj;
	/// <summary>
	/// Name of the book item currently held; it stays empty until ItemGet0, then alternates between
	/// the two book names through BookChange.
	/// </summary>
	private string bookname = string.Empty;

	[SerializeField]
	private Sprite[] BookSptire;
	[SerializeField]
	private SpriteRenderer[] BookObj;
	/// <summary>
	/// Set only by ItemGet0; until then Update never swaps books.
	/// </summary>
	private bool bookget = false;

	[SerializeField]
	private GameObject StarObj;
	[SerializeField]
	private SpriteRenderer MatchFireObj;
	[SerializeField]
	private SpriteRenderer[] CandleFireObj;
	[SerializeField]
	private SpriteRenderer[] CandleObj;
	[SerializeField]
	private SpriteRenderer DummyItem3Obj;


	public override void Awake(){
		base.Awake();
	}
	
	public override void Start()
	{
		base.Start();
	
		// CandleUp has an empty body, so this stage tap does nothing here.
		stage_group.GetGimmicEvent("Candle").DownEvent = CandleUp;
		stage_group.GetGimmicEvent("Calendar").DownEvent = CalendarUp;
		stage_group.GetGimmicEvent("Poster").DownEvent = PosterUp;
		gimmic_group.GetGimmicEvent("Star").DownEvent = StarTap;

		// Book0 and Book2 share the opening handler, and Book1 and Book3 share the closing one.
		gimmic_item_group.GetGimmicEvent("Book0").DownEvent = BookTap0;
		gimmic_item_group.GetGimmicEvent("Book1").DownEvent = BookTap1;

		gimmic_item_group.GetGimmicEvent("Book2").DownEvent = BookTap0;
		gimmic_item_group.GetGimmicEvent("Book3").DownEvent = BookTap1;

		gimmic_group.GetGimmicEvent("CandleFire").DownEvent = CandleFireTap;


		stage_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;

		gimmic_item_group.GetGimmicEvent("Item1").DownEvent = ItemGet1;
		gimmic_item_group.GetGimmicEvent("Item2").DownEvent = ItemGet1;

		gimmic_group.GetGimmicEvent("Item3").DownEvent = ItemGet3;


	}
	
	/// <summary>
	/// OldTextNo is the text that just closed. Example: the book pickup shows 203; closing it opens
	/// the book close-up and text 204; closing 204 re-enables the item box that ItemGet0 disabled.
	/// </summary>
	public override void TextUnDisp(int OldTextNo){
			
		if(OldTextNo == 203){
			ItemBookObj.SetActive(true);
			GimmicItemName = "item_book1_s";
			NGUIManager.Instance.gimmic_item_up_flg = true;
			NGUIManager.Instance.GimmicItemUpCollider.SetActive(true);
			NGUIManager.Instance.TextDisp(204,1);			
		}		
		if(OldTextNo == 201){
			ItemMatchObj.SetActive(true);
			GimmicItemName = "item_match_s";
			NGUIManager.Instance.gimmic_item_up_flg = true;
			NGUIManager.Instance.GimmicItemUpCollider.SetActive(true);
			NGUIManager.Instance.TextDisp(202,1);			
		}		
		if(OldTextNo == 202||OldTextNo == 204){
			ItemBoxColliderTrue();
		}

	}
	


	/// <summary>
	/// Needs item_match2_s, which only StarTap hands out, so the matches must be taken to the star
	/// first.
	/// </summary>
	private void CandleFireTap(){
		bool item_flg = false;
		for(int i = 0;i < toolT.ItemBox.Length;i++){
			if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_match2_s"){
				item_flg = true;
			}
		}
		
		if(item_flg){
			// The match is removed before the fade starts, so a second tap fails the check and
			// cannot start the coroutine again.
			NGUIManager.Instance.ItemDelete("item_match2_s");
			CandleFireObj[0].enabled = true;
			CandleFireObj[1].enabled = true;
			CandleFireObj[1].GetComponent<Collider2D>().enabled = false;
			StartCoroutine(CandleAnimation());
		}

	}
	/// <summary>
	/// Two one-second fades with a one-second pause between. CandleObj 0/3 fade out while 1/4 fade
	/// in, then 1/4 fade out while 2/5 and the key fade in. The key collider is enabled only after
	/// the second fade, so the key cannot be taken while it is still invisible.
	/// </summary>
	private IEnumerator CandleAnimation () {
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 1.0f;
		// diff is updated at the top of the loop, so the last pass uses a ratio a little above 1,
		// which Mathf.Lerp clamps to exactly 0 and 1; at 0.5 s both alphas are 0.5.
		while (diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(1.0f, 0.0f,(diff / interval));
			float alpha1 = Mathf.Lerp(0, 1.0f,(diff / interval));
			CandleFireObj[0].SetColor(alpha);
			CandleFireObj[1].SetColor(alpha);
			CandleObj[0].SetColor(alpha);
			CandleObj[3].SetColor(alpha);
			CandleObj[1].SetColor(alpha1);
			CandleObj[4].SetColor(alpha1);
			yield return null;
		}
		yield return new WaitForSeconds(interval);

		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while (diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(1.0f, 0.0f,(diff / interval));
			float alpha1 = Mathf.Lerp(0, 1.0f,(diff / interval));
			CandleObj[1].SetColor(alpha);
			CandleObj[4].SetColor(alpha);
			CandleObj[2].SetColor(alpha1);
			CandleObj[5].SetColor(alpha1);
			Item[3].SetColor(alpha1);
			DummyItem3Obj.SetColor(alpha1);
			yield return null;
		}
		Item[3].GetComponent<Collider2D>().enabled = true;

	}
	/// <summary>
	/// Hides renderers 0 and 2 and shows 1 and 3; BookTap1 is the exact inverse, so the pair
	/// toggles between two states.
	/// </summary>
	private void BookTap0(){
		AudioController.Play("本開く");
		BookObj[0].gameObject.SetActive(false);
		BookObj[1].gameObject.SetActive(true);
		BookObj[2].gameObject.SetActive(false);
		BookObj[3].gameObject.SetActive(true);
	}
	private void BookTap1(){
		AudioController.Play("本閉じる");
		BookObj[0].gameObject.SetActive(true);
		BookObj[1].gameObject.SetActive(false);
		BookObj[2].gameObject.SetActive(true);
		BookObj[3].gameObject.SetActive(false);
	}
	/// <summary>
	/// Deletes the given book and gives the other one, storing the new name so Update's next check
	/// compares against it.
	/// </summary>
	private void BookChange(string BookName){
		NGUIManager.Instance.ItemDelete(BookName);

		if(BookName == "item_book1_s"){
			bookname = "item_book2_s";
		}else {
			bookname = "item_book1_s";
		}
		toolT.FirstItemGet(bookname);
	}
	/// <summary>
	/// Example: book1 is held and StageState becomes 1, so the first branch swaps to book2; the
	/// second branch then needs StageState 0, so at most one swap happens per frame.
	/// </summary>
	void Update () {
		if(bookget){
			if(bookname == "item_book1_s" && toolB.StageState != 0){
				BookChange(bookname);
			}
			if(bookname == "item_book2_s" && toolB.StageState == 0){
				BookChange(bookname);
			}
		}


	}
	private void  CandleUp(){
	}
	private void  CalendarUp(){
		NGUIManager.Instance.TextDisp(205,1);
	}
	private void  PosterUp(){
		NGUIManager.Instance.TextDisp(206,1);
	}


	/// <summary>
	/// Turns the selected item_match_s into item_match2_s, closing the gimmick view before the
	/// swap.
	/// </summary>
	private void  StarTap(){
		bool item_flg = false;
		for(int i = 0;i < toolT.ItemBox.Length;i++){
			if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_match_s"){
				item_flg = true;
			}
		}

		if(item_flg){
			NGUIManager.Instance.GimmicUnDisp();
			NGUIManager.Instance.ItemDelete("item_match_s");
			NGUIManager.Instance.ItemGet("item_match2_s");
			NGUIManager.Instance.TextDisp(207, 1);
		}
	}

	/// <summary>
	/// The item box stays disabled until TextUnDisp re-enables it after text 204.
	/// </summary>
	private void  ItemGet0(){
		bookget = true;
		Item[0].gameObject.SetActive(false);
		NGUIManager.Instance.ItemGet("item_book1_s");
		bookname = "item_book1_s";
		ItemBoxColliderFlase();
		NGUIManager.Instance.TextDisp(203);
	}
	/// <summary>
	/// Both match pickups call this, and it hides both renderers, so the matches can be taken only
	/// once.
	/// </summary>
	private void  ItemGet1(){
		Item[1].gameObject.SetActive(false);
		Item[2].gameObject.SetActive(false);
		NGUIManager.Instance.ItemGet("item_match_s");
		ItemBoxColliderFlase();
		NGUIManager.Instance.TextDisp(201);
	}
	/// <summary>
	/// Unlike the other pickups, this leaves the item box enabled, and TextUnDisp has no case for
	/// text 16.
	/// </summary>
	private void ItemGet3(){
		Item[3].gameObject.SetActive(false);
		NGUIManager.Instance.ItemGet("item_key_s");
		NGUIManager.Instance.TextDisp(16);
	}

	/// <summary>
	/// With the key selected, this consumes it, disables the closed-door collider and activates the
	/// open door; return skips the base behaviour. Without the key, only the base runs.
	/// </summary>
	public override void DoorCloseTap(){
		bool item_flg = false;
		for(int i = 0;i < toolT.ItemBox.Length;i++){
			if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_key_s"){
				item_flg = true;
			}
		}
		if(item_flg){
			NGUIManager.Instance.ItemDelete("item_key_s");
			NGUIManager.Instance.TextDisp(15, 1);
			DoorObj[0].GetComponent<Collider2D>().enabled = false;
			DoorObj[1].SetActive(true);
			DoorObj[1].GetComponent<Collider2D>().enabled = true;
			AudioController.Play("ドア開く");
			return;
		}
		base.DoorCloseTap();
	}
}
