/*
 * Runs one room whose door opens with a four-symbol keypad code. Each digit button instantiates a
 * digit sprite under Num, named No0 upward and shifted left as more are typed. OK compares each
 * child's sprite name with ClearCheckString, then either opens the door or clears the entry. A
 * coin is used on newspaper pieces: each tap fades one piece out, and once every piece is cleared
 * the coin is removed and text 210 appears. TextUnDisp chains close-up texts after the coin and
 * newspaper pickups, and the drawer overrides expose the newspaper item only while the drawer is
 * open.
 */
using UnityEngine;
using System.Collections;


public class GM_St18 : GM_Base
{	
	[SerializeField]
	private SpriteRenderer[] Item;
	[SerializeField]
	private GameObject ItemCoinObj;
	[SerializeField]
	private GameObject[] ItemNewspaperObj;
	[SerializeField]
	private SpriteRenderer[] NewspaperObj;


	/// <summary>
	/// X positions of the four display slots, from right to left. The newest digit always goes to
	/// NumPos[0], and older digits move to higher indexes.
	/// </summary>
	private float[] NumPos = new float[] {
        0.78f,
        0.43f,
        0.08f,
        -0.27f
    };

	/// <summary>
	/// Expected sprite names for No0 to No3 in typing order; the array length also caps entry at
	/// four digits.
	/// </summary>
	private string[] ClearCheckString = new string[] {
		"く",
		"う",
		"こ",
		"う"
	};

	[SerializeField]
	private GameObject DoorTenkeyObj;
	[SerializeField]
	private GameObject Num;
	[SerializeField]
	private GameObject[] TenkeyBtn;

	[SerializeField]
	private GameObject[] Lamp;


	public override void Awake(){
		base.Awake();
	}
	
	public override void Start()
	{
		base.Start();
	
		stage_group.GetGimmicEvent("WallHint").DownEvent = WallHintTap;
	
		gimmic_group.GetGimmicEvent("TenkeyBtn1").DownEvent = TenkeyBtnPush1;	
		gimmic_group.GetGimmicEvent("TenkeyBtn2").DownEvent = TenkeyBtnPush2;
		gimmic_group.GetGimmicEvent("TenkeyBtn3").DownEvent = TenkeyBtnPush3;
		gimmic_group.GetGimmicEvent("TenkeyBtn4").DownEvent = TenkeyBtnPush4;	
		gimmic_group.GetGimmicEvent("TenkeyBtn5").DownEvent = TenkeyBtnPush5;
		gimmic_group.GetGimmicEvent("TenkeyBtn6").DownEvent = TenkeyBtnPush6;
		gimmic_group.GetGimmicEvent("TenkeyBtn7").DownEvent = TenkeyBtnPush7;
		gimmic_group.GetGimmicEvent("TenkeyBtn8").DownEvent = TenkeyBtnPush8;
		gimmic_group.GetGimmicEvent("TenkeyBtn9").DownEvent = TenkeyBtnPush9;	
		gimmic_group.GetGimmicEvent("DeleteBtn").DownEvent = TenkeyInit;	
		gimmic_group.GetGimmicEvent("OkBtn").DownEvent = TenkeyCleraCheck;	

		gimmic_item_group.GetGimmicEvent("Newspaper0").DownEvent = NewspaperTap0;
		gimmic_item_group.GetGimmicEvent("Newspaper1").DownEvent = NewspaperTap1;
		gimmic_item_group.GetGimmicEvent("Newspaper2").DownEvent = NewspaperTap2;
		gimmic_item_group.GetGimmicEvent("Newspaper3").DownEvent = NewspaperTap3;
		gimmic_item_group.GetGimmicEvent("Newspaper4").DownEvent = NewspaperTap4;
		gimmic_item_group.GetGimmicEvent("Newspaper5").DownEvent = NewspaperTap5;
		gimmic_item_group.GetGimmicEvent("Newspaper6").DownEvent = NewspaperTap6;
		gimmic_item_group.GetGimmicEvent("Newspaper7").DownEvent = NewspaperTap7;
		gimmic_item_group.GetGimmicEvent("Newspaper8").DownEvent = NewspaperTap8;

		gimmic_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;
		gimmic_group.GetGimmicEvent("Item1").DownEvent = ItemGet1;


		
	}
	/// <summary>
	/// Text 195 follows the coin pickup and 208 follows the newspaper pickup; closing the follow-up
	/// text 196 or 209 re-enables the item box.
	/// </summary>
	public override void TextUnDisp(int OldTextNo){

		if(OldTextNo == 195){
			ItemCoinObj.SetActive(true);
			GimmicItemName = "item_coin_s";
			NGUIManager.Instance.gimmic_item_up_flg = true;
			NGUIManager.Instance.GimmicItemUpCollider.SetActive(true);
			NGUIManager.Instance.TextDisp(196,1);			
		}		
		if(OldTextNo == 208){
			ItemNewspaperObj[0].SetActive(true);
			GimmicItemName = "item_newspaper1_s";
			NGUIManager.Instance.gimmic_item_up_flg = true;
			NGUIManager.Instance.GimmicItemUpCollider.SetActive(true);
			NGUIManager.Instance.TextDisp(209,1);			
		}
		if(OldTextNo == 196 || OldTextNo == 209){
			ItemBoxColliderTrue();
		}

	}

	/// <summary>
	/// Destroy is deferred until the end of the frame, so childCount stays fixed during the loop
	/// and every No0 to No(n-1) is still found.
	/// </summary>
	private void TenkeyInit(){
		AudioController.Play("デジタルテンキー");
		for(int i =0;i < Num.transform.childCount;i++){
			Destroy(Num.transform.FindChild("No" + i).gameObject);
		}
	}

	/// <summary>
	/// A wrong length clears the entry and shows text 6 without looking at the symbols.
	/// </summary>
	private void TenkeyCleraCheck(){
		int UIcnt = Num.transform.childCount;
		if(UIcnt != ClearCheckString.Length){
			TenkeyInit();
			NGUIManager.Instance.TextDisp(6,1);
			return;
		}
		int cnt = 0;
		for(int i =0;i < ClearCheckString.Length;i++){
			// Compares the sprite name of the font prefab instantiated for each position.
			string tenkeyNo = Num.transform.FindChild("No" + i).gameObject.GetComponent<SpriteRenderer>().sprite.name;
			if(ClearCheckString[i] == tenkeyNo){
				cnt++;
			}
		}

		if(cnt != ClearCheckString.Length){
			TenkeyInit();
			NGUIManager.Instance.TextDisp(6,1);
		}else {
			AudioController.Play("クリア");
			Lamp[0].SetActive(false);
			Lamp[1].SetActive(true);
			for(int i =0;i < TenkeyBtn.Length;i++){
				TenkeyBtn[i].GetComponent<Collider2D>().enabled = false;
			}
			DoorTenkeyObj.GetComponent<Collider2D>().enabled = false;
			DoorObj[0].GetComponent<Collider2D>().enabled = false;
			DoorObj[1].SetActive(true);
			DoorObj[1].GetComponent<Collider2D>().enabled = true;
			NGUIManager.Instance.TextDisp(5,1);
		}

	}

    /// <summary>
    /// Ignores input once four digits are shown. If the failure text 6 was last shown, it is
    /// replaced with text 4. Example: with No0 to No2 present, the new No3 goes to 0.78, and No0,
    /// No1 and No2 move to NumPos[3], [2] and [1], so the first digit typed ends up leftmost.
    /// </summary>
    private void TenkeyBtnPush(int No)
    {
        AudioController.Play("デジタルテンキー");
        int UIcnt = Num.transform.childCount;
        if (UIcnt == ClearCheckString.Length)
        {
            return;
        }
        if (toolB.OldTextNo == 6)
        {
            NGUIManager.Instance.TextDisp(4, 1);
        }

        GameObject NumObj = (GameObject)Instantiate(Resources.Load("st18_Font" + No));
        NumObj.transform.parent = Num.transform;
        // The name uses the count taken before this child was added, keeping names contiguous from
        // No0, which TenkeyInit and the check rely on.
        NumObj.name = "No" + UIcnt;
        NumObj.transform.localPosition = new Vector3(NumPos[0], 1.21f, -0.1f);
        // A single digit needs no shifting.
        if (UIcnt == 0)
        {
            return;
        }
        for (int i = 0; i < UIcnt; i++)
        {
            Num.transform.FindChild("No" + i).transform.localPosition = new Vector3(NumPos[UIcnt - i], 1.21f, -0.1f);
        }

    }
	private void  TenkeyBtnPush1(){
		TenkeyBtnPush(1);
	}	
	private void  TenkeyBtnPush2(){
		TenkeyBtnPush(2);
	}
	private void  TenkeyBtnPush3(){
		TenkeyBtnPush(3);
	}
	private void  TenkeyBtnPush4(){
		TenkeyBtnPush(4);
	}	
	private void  TenkeyBtnPush5(){
		TenkeyBtnPush(5);
	}
	private void  TenkeyBtnPush6(){
		TenkeyBtnPush(6);
	}
	private void  TenkeyBtnPush7(){
		TenkeyBtnPush(7);
	}
	private void  TenkeyBtnPush8(){
		TenkeyBtnPush(8);
	}	
	private void  TenkeyBtnPush9(){
		TenkeyBtnPush(9);
	}
	/// <summary>
	/// Needs the coin selected. Disabling this piece's collider first marks the piece as cleared
	/// for NewspaperUnDisp and blocks repeat taps.
	/// </summary>
	private void NewspaperTap(int No){

		bool item_flg = false;
		for(int i = 0;i < toolT.ItemBox.Length;i++){
			if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_coin_s"){
				item_flg = true;
			}
		}
		if(item_flg){
            NewspaperObj[No].GetComponent<Collider2D>().enabled = false;
			StartCoroutine(NewspaperUnDisp(No));
			
		}

	}


	/// <summary>
	/// The cleared count is taken after the caller disabled this piece's collider, so only the
	/// coroutine for the last remaining piece sees cnt equal to NewspaperObj.Length.
	/// </summary>
	private IEnumerator NewspaperUnDisp (int No) {
		int cnt = 0;
		for(int i = 0;i < NewspaperObj.Length; i++){
            if (!NewspaperObj[i].GetComponent<Collider2D>().enabled)
			{				
				cnt++;
			}
		}
		// During that last fade, the item box and the close button are disabled; the same cnt
		// check after the fade re-enables them and shows text 210.
		if(cnt == NewspaperObj.Length){
			NGUIManager.Instance.ItemDelete("item_coin_s");
			ItemBoxColliderFlase();
			toolB.UpItemCloseBtn.GetComponent<Collider2D>().enabled = false;
		}
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 1.0f;
		// A one-second fade; Mathf.Lerp clamps the final ratio above 1 to an alpha of 0.
		while (diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(1.0f, 0.0f,(diff / interval));
			NewspaperObj[No].SetColor(alpha);
			yield return null;
		}
		if(cnt == NewspaperObj.Length){
			NGUIManager.Instance.TextDisp(210,1);
			ItemBoxColliderTrue();
			toolB.UpItemCloseBtn.GetComponent<Collider2D>().enabled = true;
		}
		
		
	}

	private void  NewspaperTap0(){
		NewspaperTap(0);
	}
	private void  NewspaperTap1(){
		NewspaperTap(1);
	}
	private void  NewspaperTap2(){
		NewspaperTap(2);
	}	
	private void  NewspaperTap3(){
		NewspaperTap(3);
	}	
	private void  NewspaperTap4(){
		NewspaperTap(4);
	}	
	private void  NewspaperTap5(){
		NewspaperTap(5);
	}
	private void  NewspaperTap6(){
		NewspaperTap(6);
	}	
	private void  NewspaperTap7(){
		NewspaperTap(7);
	}	
	private void  NewspaperTap8(){
		NewspaperTap(8);
	}
	
	private void  WallHintTap(){
		NGUIManager.Instance.TextDisp(174,1);
	}

	/// <summary>
	/// Replaces the base drawer opening and also shows Item[1] with its collider, so the newspaper
	/// item can be tapped only while the drawer is open.
	/// </summary>
	public override void DrawerTap0(){
		NGUIManager.Instance.TextDisp(3,1);
		AudioController.Play("引き出し");
		DrawerObj[0].GetComponent<Collider2D>().enabled = false;		
		DrawerOpenObj[0].SetActive(true);
		Item[1].GetComponent<Collider2D>().enabled = true;	
		Item[1].enabled = true;
	}


	/// <summary>
	/// After the base handling, Item[1] is hidden again so it cannot be tapped through the closed
	/// drawer.
	/// </summary>
	public override void DrawerOpenTap0(){
		base.DrawerOpenTap0();
		Item[1].GetComponent<Collider2D>().enabled = false;	
		Item[1].enabled = false;
	}

	/// <summary>
	/// The item box stays disabled until TextUnDisp re-enables it after text 196.
	/// </summary>
	private void  ItemGet0(){
		Item[0].gameObject.SetActive(false);
		NGUIManager.Instance.ItemGet("item_coin_s");
		ItemBoxColliderFlase();
		NGUIManager.Instance.TextDisp(195);
	}
	/// <summary>
	/// The item box stays disabled until TextUnDisp re-enables it after text 209.
	/// </summary>
	private void  ItemGet1(){
		Item[1].gameObject.SetActive(false);
		NGUIManager.Instance.ItemGet("item_newspaper1_s");
		ItemBoxColliderFlase();
		NGUIManager.Instance.TextDisp(208);
	}

	public override void DoorCloseTap(){
		base.DoorCloseTap();
	}
	/// <summary>
	/// Plays the door sound before the base handling.
	/// </summary>
	public override void DoorOpenTap(){
		AudioController.Play("ドア開く");
		base.DoorOpenTap();
	}
}
