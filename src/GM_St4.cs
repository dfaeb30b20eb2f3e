using UnityEngine;

/// <summary>
/// GM stage4.
/// </summary>
public class GM_St4 : GM_Base
{
	/// <summary>
	/// The item.
	/// </summary>
	[SerializeField]
	private SpriteRenderer[] Item;
	
	/// <summary>
	/// The clock object.
	/// </summary>
	[SerializeField]
	private GameObject ClockObj;
	
	/// <summary>
	/// The item sheet.
	/// </summary>
	[SerializeField]
	private GameObject ItemSheet;
	
	/// <summary>
	/// The hint sheet object.
	/// </summary>
	[SerializeField]
	private SpriteRenderer[] HintSheetObj;
	
	/// <summary>
	/// The door tenkey object.
	/// </summary>
	[SerializeField]
	private GameObject DoorTenkeyObj;
	
	/// <summary>
	/// The tenkey button.
	/// </summary>
	[SerializeField]
	private GameObject[] TenkeyBtn;
	
	/// <summary>
	/// The lamp.
	/// </summary>
	[SerializeField]
	private GameObject[] Lamp;

	/// <summary>
	/// The cnt.
	/// </summary>
	int Cnt;
	
	/// <summary>
	/// The store string.
	/// </summary>
	private string[] StoreString = new string[]{
		"",
		"",
		"",
		"",
		"",
	};
	
	/// <summary>
	/// The clear check string.
	/// </summary>
	private string[] ClearCheckString = new string[]{
		"R",
		"T",
		"L",
		"T",
		"R"
	};

	/// <summary>
	/// Awake this instance.
	/// </summary>
	public override void Awake()
	{
		base.Awake();
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	public override void Start()
	{
		base.Start();
		stage_group.GetGimmicEvent("Clock").DownEvent = ClockUp;
		stage_group.GetGimmicEvent("WallHint").DownEvent = HintUp;
		gimmic_group.GetGimmicEvent("Hint").DownEvent = HintTap;
		gimmic_group.GetGimmicEvent("TenkeyBtnT").DownEvent = TenkeyBtnPushT;	
		gimmic_group.GetGimmicEvent("TenkeyBtnL").DownEvent = TenkeyBtnPushL;
		gimmic_group.GetGimmicEvent("TenkeyBtnR").DownEvent = TenkeyBtnPushR;
		gimmic_group.GetGimmicEvent("TenkeyBtnB").DownEvent = TenkeyBtnPushB;	
		gimmic_group.GetGimmicEvent("DeleteBtn").DownEvent = TenkeyInit;
		gimmic_group.GetGimmicEvent("OkBtn").DownEvent = TenkeyCleraCheck;	

		stage_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;
	}

	/// <summary>
	/// Texts the un disp.
	/// </summary>
	/// <param name="OldTextNo">Old text no.</param>
	public override void TextUnDisp(int OldTextNo)
	{
		// 34 opens the sheet close-up and 38 the clock close-up. Closing their follow-up texts
		// (35, 39) re-enables the item box.
		if(OldTextNo == 34)
		{
			ItemSheet.SetActive(true);
			GimmicItemName = "item_sheet_s";
			Singleton<NGUIManager>.Instance.gimmic_item_up_flg = true;
			Singleton<NGUIManager>.Instance.GimmicItemUpCollider.SetActive(true);
			Singleton<NGUIManager>.Instance.TextDisp(35,1);		
		}
		else if(OldTextNo == 38)
		{
			ClockObj.SetActive(true);
			GimmicName = "Clock";
			Singleton<NGUIManager>.Instance.gimmic_up_flg = true;
			Singleton<NGUIManager>.Instance.GimmicUpCollider.SetActive(true);
			Singleton<NGUIManager>.Instance.TextDisp(39,1);
		}
		else if(OldTextNo == 35 || OldTextNo == 39)
		{
			ItemBoxColliderTrue();
		}		
	}


	/// <summary>
	/// Tenkeies the init.
	/// </summary>
	private void TenkeyInit()
	{
		// Clears all five slots and the cursor, so a fresh five-symbol sequence can be entered.
		for(int i =0; i < StoreString.Length;i++)
		{
			StoreString[i] = "";	
		}
		Cnt = 0;
	}
	
	
	/// <summary>
	/// Tenkeies the cleara check.
	/// </summary>
	private void TenkeyCleraCheck()
	{
		AudioController.Play("テンキー");	
		int ClearCnt = 0;
		// The check compares the five stored slots with R,T,L,T,R. Slots that were never filled
		// stay empty and can never match.
		for(int i =0; i < ClearCheckString.Length;i++)
		{
			if(ClearCheckString[i] == StoreString[i])
			{
				ClearCnt++;
			}
		}
		if(ClearCnt == ClearCheckString.Length)
		{
			AudioController.Play("クリア");
			Lamp[0].SetActive(false);
			Lamp[1].SetActive(true);
			for(int i =0; i < TenkeyBtn.Length;i++)
			{
				TenkeyBtn[i].collider2D.enabled = false;
			}
			DoorTenkeyObj.collider2D.enabled = false;
			DoorObj[0].collider2D.enabled = false;
			DoorObj[1].SetActive(true);	
			DoorObj[1].collider2D.enabled = true;		
			Singleton<NGUIManager>.Instance.TextDisp(5,1);
		}
		else
		{
			TenkeyInit();
			Singleton<NGUIManager>.Instance.TextDisp(6,1);
		}

	}
	
	/// <summary>
	/// Tenkeies the button push.
	/// </summary>
	/// <param name="Place">Place.</param>
	private void TenkeyBtnPush(string Place)
	{
		AudioController.Play("テンキー");	
		// A sixth press restarts the entry with the new symbol, instead of writing past the five
		// slots. This also keeps Cnt within 0..4 when it is used as an index.
		if(Cnt == ClearCheckString.Length)
		{
			TenkeyInit();	
		}
		// If the last message was the wrong-code text (6), the next press restores prompt text 4.
		if(toolB.OldTextNo == 6)
		{
			Singleton<NGUIManager>.Instance.TextDisp(4,1);	
		}
		StoreString[Cnt] = Place;
		Cnt++;
	}
	
	
	private void TenkeyBtnPushT()
	{
		TenkeyBtnPush("T");	
	}
	
	private void TenkeyBtnPushL()
	{
		TenkeyBtnPush("L");	
	}
	
	private void TenkeyBtnPushR()
	{
		TenkeyBtnPush("R");	
	}
	
	private void TenkeyBtnPushB()
	{
		TenkeyBtnPush("B");	
	}
	
	/// <summary>
	/// Clocks up.
	/// </summary>
	private void ClockUp()
	{
		ItemBoxColliderFlase();	
		Singleton<NGUIManager>.Instance.TextDisp(38,1);
	}
	
	/// <summary>
	/// Hints the tap.
	/// </summary>
	private void HintTap()
	{
		bool Result = false;
		for(int i=0;i< toolT.ItemBox.Length;i++)
		{
			if(toolT.ItemPushFlg[i] == true)
			{
				if(toolT.SpriteName[i] == "item_sheet_s")
				{
					Result = true;
				}
			}
		}
		// Using the sheet item on the wall reveals both hint sprites, and the sheet is consumed.
		if(Result == true)
		{
			Singleton<NGUIManager>.Instance.ItemDelete("item_sheet_s");
			HintSheetObj[0].enabled = true;
			HintSheetObj[1].enabled = true;
			Singleton<NGUIManager>.Instance.TextDisp(37);
		}
	}
	
	/// <summary>
	/// Hints up.
	/// </summary>
	private void HintUp()
	{
		Singleton<NGUIManager>.Instance.TextDisp(36,1);	
	}
	
	/// <summary>
	/// Items the get0.
	/// </summary>
	private void ItemGet0()
	{
		Item[0].gameObject.SetActive(false);
		Singleton<NGUIManager>.Instance.ItemGet("item_sheet_s");
		ItemBoxColliderFlase();
		Singleton<NGUIManager>.Instance.TextDisp(34);
	}
	
	/// <summary>
	/// Doors the close tap.
	/// </summary>
	public override void DoorCloseTap()
	{
		base.DoorCloseTap();
	}
	
		
	/// <summary>
	/// Ddoors the open tap.
	/// </summary>
	public override void DoorOpenTap()
	{
		AudioController.Play("ドア開く");
		base.DoorOpenTap();
	}
}
