/*
 * Runs another stage with two puzzles: a four-digit door keypad made of digit objects instantiated
 * under Num, and a PC whose window opens on tap and shows a hint once the USB item is used on it.
 * Picking up Item0 leads to text 19 through TextUnDisp, and Item1 replaces that item with the USB
 * item. pcdispon and pcusbon record PC progress for PCTap. The keypad keeps no digit array: the
 * children under Num are the whole entry, and a correct entry opens the door directly.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GM_St2 : GM_Base
{
//======================================
//	Tooll2
//======================================
	
	//変数
	[SerializeField]private SpriteRenderer[] Item;				//お助けアイテム
	
	
	[SerializeField]private GameObject PCUp;					//PC
	[SerializeField]private GameObject PCWindow;				//PC
	[SerializeField]private SpriteRenderer PCHint;				//PC
	/// <summary>
	/// Set when the PC window is opened.
	/// </summary>
	private bool pcdispon;
	/// <summary>
	/// Set only after the hint fade finishes.
	/// </summary>
	private bool pcusbon;
	

	[SerializeField]private GameObject DoorTenkeyObj;			//ドア周りのテンキー
	[SerializeField]private GameObject Num;						//ドア周りのテンキー
	[SerializeField]private GameObject[] TenkeyBtn;				//ドア周りのテンキーボタン	
	[SerializeField]private GameObject[] Lamp;
	/// <summary>
	/// Local x slots for up to four digits, from right to left; the newest digit always takes slot
	/// 0.
	/// </summary>
	private float[] NumPos = new float[4]{0.78f,0.43f,0.08f,-0.27f};
	/// <summary>
	/// Expected digits in entry order, compared against the sprite names of children No0 to No3.
	/// </summary>
	private string[] ClearCheckString = new string[4]{"7","0","3","1"};

	//ドア-----------------------------------------------------------------------

	public override void Awake()									//awake
	{
		base.Awake();
	}
	
	public override void Start()									//start
	{
		base.Start();
		
		//ギミックボックス	
		
		//PC
		gimmic_group.GetGimmicEvent("PCUp").DownEvent = PCUpTap; 					//PCアップタップ
		gimmic_group.GetGimmicEvent("PCWindow").DownEvent = PCWindowTap; 			//PCウィンドウタップ
		
		
		//ドア周りテンキー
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
		gimmic_group.GetGimmicEvent("DeleteBtn").DownEvent = TenkeyInit;
		gimmic_group.GetGimmicEvent("OkBtn").DownEvent = TenkeyCleraCheck;
		
	
		//アイテムボックス=============================================
	
		stage_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;					//ナイフ

		gimmic_item_group.GetGimmicEvent("Item1").DownEvent = ItemGet1;					//USBメモリ

	}
	

	//テキスト---------
	
	public override void TextUnDisp(int OldTextNo)			//テキスト消
	{
		// After text 18 from ItemGet0 closes, text 19 follows.
		if(OldTextNo == 18)
		{
			Singleton<NGUIManager>.Instance.TextDisp(19,0);
		}
	}
	

	
	
	//ドア周りのテンキー
	
	private void TenkeyInit()
	{
		AudioController.Play("デジタルテンキー");
		
		int NumCh = Num.transform.childCount;
		
		// Children are looked up by the names No0 to No(n-1) that TenkeyBtnPush gives them;
		// Unity's Destroy removes them at the end of the frame, not immediately.
		for(int i = 0; i < NumCh; i++)
		{
			Destroy(Num.transform.FindChild("No"+ i.ToString()).gameObject);
		}
	}
	
	private void TenkeyCleraCheck()
	{
		int NumCh = Num.transform.childCount;
		
		// An entry of any other length counts as wrong: it is cleared and text 6 is shown.
		if(NumCh != ClearCheckString.Length)
		{
			TenkeyInit();
			Singleton<NGUIManager>.Instance.TextDisp(6,1);
			return ;
		}
		else		
		{
			int ClearCheck = 0;
			for(int i = 0; i < ClearCheckString.Length; i++)
			{
				// No i is the i-th digit entered, so order matters; each digit prefab's sprite
				// must be named with its digit character for the match to hold.
				string num = Num.transform.FindChild("No"+i).gameObject.GetComponent<SpriteRenderer>().sprite.name;
				
				if(ClearCheckString[i] == num)
				{
					ClearCheck ++;
				}
			}
			
			if(ClearCheck != ClearCheckString.Length)
			{
				TenkeyInit();
				Singleton<NGUIManager>.Instance.TextDisp(6,1);
				return ;
			}
			else
			{
				AudioController.Play("クリア");
				Lamp[0].SetActive(false);
				Lamp[1].SetActive(true);
				
				for(int i = 0; i < TenkeyBtn.Length; i++)
				{
					TenkeyBtn[i].collider2D.enabled = false;
				}
				// Locks the keypad and swaps the door colliders so the next door tap goes to the
				// open door.
				DoorTenkeyObj.collider2D.enabled = false;
				DoorObj[0].collider2D.enabled = false;
				MyExtention.SetActive(DoorObj[1],true);
				DoorObj[1].collider2D.enabled = true;	
				Singleton<NGUIManager>.Instance.TextDisp(5,1);
			}
			
		}
	}
	
	
	private void TenkeyBtnPush(int No)
	{
		AudioController.Play("デジタルテンキー");
		int NumCh = Num.transform.childCount;
		// Entry stops at four digits; further presses only play the sound.
		if(NumCh == ClearCheckString.Length)
		{
			return ;
		}					   
		
		if(toolB.OldTextNo == 6)
		{
			Singleton<NGUIManager>.Instance.TextDisp(4,1);
		}
		
		// Digit prefabs are loaded from Resources by the names No0 to No9.
		GameObject NumObj = (GameObject)Instantiate(Resources.Load("No"+No.ToString()));
		
		NumObj.transform.parent = Num.transform;
		
		// Named by entry index rather than by digit, which is what TenkeyInit and TenkeyCleraCheck
		// look up.
		NumObj.name = "No"+NumCh.ToString();
		
		NumObj.transform.localPosition = new Vector3(NumPos[0] , 1.21f, -0.1f);
		
		
		
		// With two digits already in (NumCh 2), the new No2 sits at 0.78, No1 moves to NumPos[1]
		// 0.43 and No0 to NumPos[2] 0.08, so earlier digits shift left.
		if(NumCh == 0)
		{
			return ;
		}
		
		
		for(int i = 0; i < NumCh ; i++)
		{
			Num.transform.FindChild("No"+ i.ToString()).transform.localPosition = new Vector3(NumPos[NumCh -i], 1.21f, -0.1f);
		}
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
	private void TenkeyBtnPush3()
	{
		TenkeyBtnPush(3);
	}
	private void TenkeyBtnPush4()
	{
		TenkeyBtnPush(4);
	}
	private void TenkeyBtnPush5()
	{
		TenkeyBtnPush(5);
	}
	private void TenkeyBtnPush6()
	{
		TenkeyBtnPush(6);
	}
	private void TenkeyBtnPush7()
	{
		TenkeyBtnPush(7);
	}
	private void TenkeyBtnPush8()
	{
		TenkeyBtnPush(8);
	}
	private void TenkeyBtnPush9()
	{
		TenkeyBtnPush(9);
	}
	

	
	//PCヒントタップ

	private void PCHintTap()
	{
	    //アイテムボックスを全部調べる
		bool ItemCheck = false;
		
		// Same USB check and hint reveal as PCWindowTap.
		for(int i = 0; i < toolT.ItemBox.Length; i++)
		{
			if(toolT.ItemPushFlg[i])
			{
				if(toolT.SpriteName[i] == "item_usb_s")
				{
					ItemCheck = true;
				}
			}
		}
		
		if(ItemCheck)//戻る
		{
			//使ったアイテム消す
			Singleton<NGUIManager>.Instance.ItemDelete("item_usb_s");
			Singleton<NGUIManager>.Instance.TextDisp(15,1);
			StartCoroutine(PCHintDisp());
		}
	  
	}
    //----
 	//PC表示ーーーーーーー		
	
    private IEnumerator PCHintDisp()
    {
		float start_time = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - start_time;
		float interval = 0.5f;
		
		// Fades the hint in over 0.5 s; Lerp clamps t, so alpha ends at 1.
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - start_time;
			float alpha = Mathf.Lerp(0,1.0f,diff/interval);
			
			MyExtention.SetColor(PCHint,alpha);
			
			yield return null;
		}
	    // The flag follows the fade, so a PCTap during the fade still shows text 9.
	    pcusbon = true;
		Singleton<NGUIManager>.Instance.TextDisp(21,1);
	}
    //----
	
	
	
	
	//PCウィンドウタップーー	
	private void PCWindowTap()
	{
	    //アイテムボックスを全部調べる
		bool ItemCheck = false;
		
		// Any pushed slot holding the USB item counts; without it the tap does nothing.
		for(int i = 0; i < toolT.ItemBox.Length; i++)
		{
			if(toolT.ItemPushFlg[i])
			{
				if(toolT.SpriteName[i] == "item_usb_s")
				{
					ItemCheck = true;
				}
			}
		}
		
		if(ItemCheck)//戻る
		{
			//使ったアイテム消す
			Singleton<NGUIManager>.Instance.ItemDelete("item_usb_s");
			Singleton<NGUIManager>.Instance.TextDisp(15,1);
			StartCoroutine(PCHintDisp());
		}


	}
    //----
	//PCウィンドウ表示ーーーーーーー		
    private IEnumerator PCWindowDisp()
    {
		float start_time = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - start_time;
		float interval = 0.2f;
		
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - start_time;
			// Grows the window from 0 to 1.14 on x and y over 0.2 s; its collider is enabled only
			// once it is fully grown.
			float scale = Mathf.Lerp(0,1.14f,diff/interval);
			
			PCWindow.transform.localScale = new Vector3(scale,scale,1);
			
			yield return null;
		}
	    PCWindow.collider2D.enabled = true;
		Singleton<NGUIManager>.Instance.TextDisp(9,1);
	}
    //----
		
	
	//PCアップーーー	
	private void PCUpTap()
	{
		pcdispon = true;
		// Collider off so the window can be opened only once.
		PCUp.collider2D.enabled = false;
		StartCoroutine(PCWindowDisp());
	}
	//----
	
	public override void PCTap()
	{
		// Before the window opens, PC taps show nothing; afterwards they show text 9, or text 21
		// once the hint is revealed.
		if(pcdispon)
		{
			if(!pcusbon)
			{
				Singleton<NGUIManager>.Instance.TextDisp(9,1);
			}
			else
			{
				Singleton<NGUIManager>.Instance.TextDisp(21,1);
			}
		}
	}
	//アイテム--------------
	
	
	//ナイフ
	private void ItemGet0()
	{
		//アイテム取る
		Item[0].gameObject.SetActive(false);
		Singleton<NGUIManager>.Instance.ItemGet("item_nife_s");
		Singleton<NGUIManager>.Instance.TextDisp(18);
	}
	
	//USBメモリ
	private void ItemGet1()
	{
		// Item1 swaps the Item0 pickup for the USB item in the item box.
		Singleton<NGUIManager>.Instance.ItemDelete("item_nife_s");
		Singleton<NGUIManager>.Instance.ItemGet("item_usb_s");
		Singleton<NGUIManager>.Instance.TextDisp(20,1);
	}
	
	
	
	
	//ドア動かす---------------
	public override void DoorCloseTap()
	{
		base.DoorCloseTap();
	}
	
	public override void DoorOpenTap()
	{
		// Plays the door sound before the base handling.
		AudioController.Play("ドア開く");
			base.DoorOpenTap();
	}	
	
	
	
	
	
}
