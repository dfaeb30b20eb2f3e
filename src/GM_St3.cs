/*
 * Drives a stage whose handlers are chained through dialog texts. A tap hands out or combines
 * items and shows a numbered text. TextUnDisp, called with that number once the text closes, then
 * opens the matching close-up or re-enables item box colliders. Items combine only while the right
 * one is selected, which is read from toolT's ItemPushFlg and SpriteName arrays. A four-digit
 * keypad builds sprite children named No0 to No3 under Num and checks their sprite names against
 * ClearCheckString; a full match unlocks the door objects.
 */
using UnityEngine;

/// <summary>
/// GM stage3.
/// </summary>
public class GM_St3 : GM_Base
{
	/// <summary>
	/// The item.
	/// </summary>
	[SerializeField]
	private SpriteRenderer[] Item;
	
	/// <summary>
	/// The vase object.
	/// </summary>
	[SerializeField]
	private GameObject VaseObj;
	
	/// <summary>
	/// The vase up object.
	/// </summary>
	[SerializeField]
	private GameObject VaseUpObj;

	/// <summary>
	/// The fishing rod.
	/// </summary>
	[SerializeField]
	private GameObject FishingRod;

	/// <summary>
	/// The yarn.
	/// </summary>
	[SerializeField]
	private GameObject Yarn;	

	/// <summary>
	/// The item fishing rod.
	/// </summary>
	[SerializeField]
	private GameObject ItemFishingRod;

	/// <summary>
	/// The item yarn.
	/// </summary>
	[SerializeField]
	private GameObject ItemYarn;

	/// <summary>
	/// The item metal.
	/// </summary>
	[SerializeField]
	private GameObject ItemMetal;

	/// <summary>
	/// The door tenkey.
	/// </summary>
	[SerializeField]
	private GameObject DoorTenkeyObj;

	/// <summary>
	/// The number.
	/// </summary>
	[SerializeField]
	private GameObject Num;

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
	/// The firstvase.
	/// </summary>
	bool firstvase;

	/// <summary>
	/// The number position.
	/// </summary>
	private float[] NumPos = new[] {
		0.78f,
		0.43f,
		0.08f,
		-0.27f
	};

	/// <summary>
	/// The clear check string.
	/// </summary>
	private string[] ClearCheckString = new[] {
		"2",
		"6",
		"7",
		"1",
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
		// Each handler is fetched by object name from one of three groups and assigned as that
		// object's DownEvent, so a tap on the named object calls it.
		stage_group.GetGimmicEvent("Vase").DownEvent = VaseUp;
		
		gimmic_group.GetGimmicEvent("VaseUp").DownEvent = VaseUpTap;	
		gimmic_item_group.GetGimmicEvent("FishingRod").DownEvent = ItemYarnGet;
		gimmic_item_group.GetGimmicEvent("Yarn").DownEvent = ItemYarnDocking;
		gimmic_item_group.GetGimmicEvent("Magenet").DownEvent = ItemMagenetDocking;
		gimmic_item_group.GetGimmicEvent("FishingRod").DownEvent = ItemYarnGet;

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

		stage_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;
		gimmic_group.GetGimmicEvent("Item1").DownEvent = ItemGet1;
		
	}
		
	/// <summary>
	/// Texts the un disp.
	/// </summary>
	/// <param name="OldTextNo">Old text no.</param>
	public override void TextUnDisp(int OldTextNo)
	{
		// Each branch follows up on the text that just closed. Texts 22, 25, 29 and 31 open a
		// close-up and show the next text. Texts 23, 26, 30 and 32 restore the item box colliders,
		// and some of them also enable the close-up's own collider so it can be tapped.
		if(OldTextNo == 22)
		{
			VaseObj.SetActive(true);
			GimmicName = "Vase";
			Singleton<NGUIManager>.Instance.gimmic_up_flg = true;
			Singleton<NGUIManager>.Instance.GimmicUpCollider.SetActive(true);
			Singleton<NGUIManager>.Instance.TextDisp(23);
		}
		else if(OldTextNo == 23)
		{
			ItemBoxColliderTrue();
			// Enabled only here, so the vase close-up cannot take a tap until text 23 has been
			// dismissed.
			VaseUpObj.collider2D.enabled = true;
		}
		else if(OldTextNo == 25)
		{
			ItemMetal.SetActive(true);
			GimmicItemName = "item_metal_s";
			Singleton<NGUIManager>.Instance.gimmic_item_up_flg = true;
			Singleton<NGUIManager>.Instance.GimmicItemUpCollider.SetActive(true);
			Singleton<NGUIManager>.Instance.TextDisp(26);		
		}		
		else if(OldTextNo == 26)
		{
			ItemBoxColliderTrue();
		}
		else if(OldTextNo == 29)
		{
			ItemFishingRod.SetActive(true);
			GimmicItemName = "item_fishing_rod_s";
			Singleton<NGUIManager>.Instance.gimmic_item_up_flg = true;
			Singleton<NGUIManager>.Instance.GimmicItemUpCollider.SetActive(true);
			Singleton<NGUIManager>.Instance.TextDisp(30,1);	
		}
		else if(OldTextNo == 30)
		{
			ItemBoxColliderTrue();
			// Lets the rod close-up receive the tap that triggers ItemYarnGet.
			FishingRod.collider2D.enabled = true;
		}
		else if(OldTextNo == 31)
		{
			ItemYarn.SetActive(true);
			GimmicItemName = "item_yarn_s";
			Singleton<NGUIManager>.Instance.gimmic_item_up_flg = true;
			Singleton<NGUIManager>.Instance.GimmicItemUpCollider.SetActive(true);
			Singleton<NGUIManager>.Instance.TextDisp(32,1);		
		}		
		else if(OldTextNo == 32)
		{
			ItemBoxColliderTrue();
			Yarn.collider2D.enabled = true;
		}
	}


	/// <summary>
	/// Tenkeies the init.
	/// </summary>
	private void TenkeyInit()
	{
		AudioController.Play("デジタルテンキー");
		// childCount is read once before the loop. Unity's Destroy takes effect at the end of the
		// frame, so every name No0 to NoCnt-1 can still be found while the loop runs.
		int Cnt = Num.transform.childCount;
		for(int i =0; i < Cnt;i++)
		{
			Destroy(Num.transform.FindChild("No" + i.ToString()).gameObject);		
		}	
	}


	/// <summary>
	/// Tenkeies the cleara check.
	/// </summary>
	private void TenkeyCleraCheck()
	{
		int Cnt = Num.transform.childCount;
		// Fewer than four digits counts as a wrong entry: the display is cleared and text 6 is
		// shown.
		if(Cnt != ClearCheckString.Length)
		{
			TenkeyInit();
			Singleton<NGUIManager>.Instance.TextDisp(6,1);
			return;
		}
		int ClearCnt = 0;
		for(int i =0; i < ClearCheckString.Length;i++)
		{
			// Digits are compared by the name of the sprite on each child. No0 is the first digit
			// entered, so the entry must be 2, 6, 7, 1 in that order.
			string SpriteName = Num.transform.FindChild("No" + i.ToString()).gameObject.GetComponent<SpriteRenderer>().sprite.name;
			if(ClearCheckString[i] == SpriteName)
			{
				ClearCnt++;
			}
		}
		if(ClearCnt == ClearCheckString.Length)
		{
			AudioController.Play("クリア");
			// On success the lamp swaps, every keypad button and the door keypad stop taking taps,
			// and DoorObj[1] becomes the active, tappable door.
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
	/// <param name="No">No.</param>
	private void TenkeyBtnPush(int No)
	{
		AudioController.Play("デジタルテンキー");
		int Cnt = Num.transform.childCount;
		// Input stops at four digits; the key sound still plays, but nothing is added.
		if(Cnt == ClearCheckString.Length)
		{
			return;	
		}

		// Text 6 is the wrong-code message shown by TenkeyCleraCheck, so a new key press replaces
		// it with text 4.
		if(toolB.OldTextNo == 6)
		{
			Singleton<NGUIManager>.Instance.TextDisp(4,1);	
		}
		GameObject obj = (GameObject)(Instantiate(Resources.Load("No" + No.ToString())));
		obj.transform.parent = Num.transform;
		// The child's name records its entry order (No0 is first), which both the check and the
		// delete rely on.
		obj.name = "No" + Cnt.ToString();
		// The newest digit always goes to NumPos[0], the rightmost x.
		obj.transform.localPosition = new Vector3(NumPos[0],1.21f,-0.1f);
		if(Cnt == 0)
		{
			return;
		}
		else
		{
			for(int i =0; i < Cnt;i++)
			{
				// Older digits shift left: child i moves to NumPos[Cnt - i]. On the third press
				// (Cnt 2), No0 goes to 0.08 and No1 to 0.43, while No2 sits at 0.78.
				Num.transform.FindChild("No" + i.ToString()).transform.localPosition = new Vector3(NumPos[Cnt - i],1.21f,-0.1f);
			}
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


	/// <summary>
	/// Drawers the tap2.
	/// </summary>
	public override void DrawerTap2()
	{
		AudioController.Play("引き出し");
		DrawerObj[2].collider2D.enabled = false;
		DrawerOpenObj[2].SetActive(true);
		// Opening drawer 2 reveals Item[1] by enabling both its renderer and its collider;
		// DrawerOpenTap2 turns both off again.
		Item[1].collider2D.enabled = true;
		Item[1].enabled = true;
		Singleton<NGUIManager>.Instance.TextDisp(3,1);
	}

	/// <summary>
	/// Drawers the open tap2.
	/// </summary>
	public override void DrawerOpenTap2()
	{
		base.DrawerOpenTap2();
		Item[1].collider2D.enabled = false;
		Item[1].enabled = false;
	}


	/// <summary>
	/// Vases up tap.
	/// </summary>
	private void VaseUpTap()
	{
		bool Result = false;
		// Result becomes true if any selected slot holds the yarn-and-magnet item.
		for(int i=0;i< toolT.ItemBox.Length;i++)
		{
			if(toolT.ItemPushFlg[i] == true)
			{
				if(toolT.SpriteName[i] == "item_yarn_magnet_s")
				{
					Result = true;
				}
			}
		}
		if(Result == true)
		{
			// The combined item is swapped for the metal item; text 25, once closed, shows the
			// metal close-up.
			ItemBoxColliderFlase();
			Singleton<NGUIManager>.Instance.ItemDelete("item_yarn_magnet_s");
			Singleton<NGUIManager>.Instance.ItemGet("item_metal_s");
			Singleton<NGUIManager>.Instance.TextDisp(25);
		}
	}
	
	/// <summary>
	/// Vases up.
	/// </summary>
	private void VaseUp()
	{
		// Only the first vase tap leads, through text 22, to the close-up; later taps just show
		// text 24.
		if(!firstvase)
		{
			firstvase = true;
			ItemBoxColliderFlase();
			Singleton<NGUIManager>.Instance.TextDisp(22,1);	
		}
		else
		{
			Singleton<NGUIManager>.Instance.TextDisp(24,1);	
		}
	}
	
	/// <summary>
	/// Items the docking.
	/// </summary>
	private void ItemDocking()
	{
		// Both parts are removed and replaced by the combined item. This is reached from either
		// part's handler.
		Singleton<NGUIManager>.Instance.ItemDelete("item_yarn_s");
		Singleton<NGUIManager>.Instance.ItemDelete("item_magnet_s");
		Singleton<NGUIManager>.Instance.ItemGet("item_yarn_magnet_s");
		Singleton<NGUIManager>.Instance.TextDisp(33);
	}
	
	/// <summary>
	/// Items the yarn docking.
	/// </summary>
	private void ItemYarnDocking()
	{
		// Tapping the yarn combines it only while the magnet is selected; ItemMagenetDocking
		// mirrors this the other way round.
		bool Result = false;
		for(int i=0;i< toolT.ItemBox.Length;i++)
		{
			if(toolT.ItemPushFlg[i] == true)
			{
				if(toolT.SpriteName[i] == "item_magnet_s")
				{
					Result = true;
				}
			}
		}
		if(Result == true)
		{
			ItemDocking();
		}
	}
	
	/// <summary>
	/// Items the magenet docking.
	/// </summary>
	private void ItemMagenetDocking()
	{
		bool Result = false;
		for(int i=0;i< toolT.ItemBox.Length;i++)
		{
			if(toolT.ItemPushFlg[i] == true)
			{
				if(toolT.SpriteName[i] == "item_yarn_s")
				{
					Result = true;
				}
			}
		}
		if(Result == true)
		{
			ItemDocking();
		}
	}

	/// <summary>
	/// Items the yarn get.
	/// </summary>
	private void ItemYarnGet()
	{
		// The fishing rod is exchanged for the yarn item; closing text 31 then opens the yarn
		// close-up.
		Singleton<NGUIManager>.Instance.ItemDelete("item_fishing_rod_s");
		Singleton<NGUIManager>.Instance.ItemGet("item_yarn_s");
		ItemBoxColliderFlase();
		Singleton<NGUIManager>.Instance.TextDisp(31);
	}
	
	/// <summary>
	/// Items the get0.
	/// </summary>
	private void ItemGet0()
	{
		// Hides the stage object, gives the fishing rod item, and leads through text 29 to the rod
		// close-up.
		Item[0].gameObject.SetActive(false);
		Singleton<NGUIManager>.Instance.ItemGet("item_fishing_rod_s");
		ItemBoxColliderFlase();
		Singleton<NGUIManager>.Instance.TextDisp(29);
	}

	/// <summary>
	/// Items the get1.
	/// </summary>
	private void ItemGet1()
	{
		Item[1].gameObject.SetActive(false);
		// Unlike ItemGet0, this leaves the item box colliders as they are.
		Singleton<NGUIManager>.Instance.ItemGet("item_magnet_s");
		Singleton<NGUIManager>.Instance.TextDisp(27);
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
		// The door-opening sound plays before the base open-tap handling runs.
		AudioController.Play("ドア開く");
		base.DoorOpenTap();
	}
}
