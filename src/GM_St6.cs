/*
 * Runs a room in which items lead to one another. The pot from Item0, filled at the faucet,
 * becomes the pot of water, which placed on the stove starts a coroutine that fogs the mirror. The
 * crab item from drawer 1 opens an enlarged view whose two eyes cycle through sprites and whose
 * four arms cycle through three angles. Each tap calls ClearChekc, and when eyes and arms match
 * KaniClearInt the crab is replaced by the spanner. With the spanner selected, the two door plates
 * can be removed, and removing both enables the open door, while TextUnDisp turns each pickup text
 * into an enlarged item view.
 */
using UnityEngine;
using System.Collections;
public class GM_St6 : GM_Base
{
	[SerializeField] private SpriteRenderer[] Item;
	[SerializeField] private GameObject ItemKaniObj;
	[SerializeField] private GameObject ItemPotObj;
	[SerializeField] private GameObject ItemPotWaterObj;
	[SerializeField] private GameObject ItemSpannerObj;
	[SerializeField] private SpriteRenderer[] KaniEyeObj;
	[SerializeField] private Sprite[] KaniEyeSprite;
	[SerializeField] private GameObject[] KaniArmObj;
	/// <summary>
	/// Sprite index of each eye, from 0 to KaniEyeSprite.Length - 1, read by ClearChekc as entries
	/// 0 and 1 of the solution.
	/// </summary>
	private int[] EyeCnt = new int[2];
	/// <summary>
	/// Angle state per arm, where 0 is upright, 1 is +50 degrees and 2 is -30 degrees; arms L0, L1,
	/// R0 and R1 map to indices 0 to 3.
	/// </summary>
	private int[] KaniArmObjCnt = new int[4];
	/// <summary>
	/// Solution made of two eye indices followed by four arm states, so entry i &gt;= 2 checks arm
	/// i - 2: the left eye at sprite 0, the right eye at sprite 2, and arms L0, L1, R0, R1 at
	/// states 1, 2, 2, 1.
	/// </summary>
	private int[] KaniClearInt = new int[6]{
		0,
		2,
		1,
		2,
		2,
		1,
	};
	
	[SerializeField] private GameObject StoveObj;
	[SerializeField] private GameObject StovePot;
	[SerializeField] private GameObject StoveFire;
	[SerializeField] private GameObject MirrorObj;
	[SerializeField] private SpriteRenderer[] SmokeObj;
	[SerializeField] private SpriteRenderer[] MirrorSmoke;
	
	[SerializeField] private GameObject[] DoorPlateObj;
	[SerializeField] private GameObject FaucetObj;
	
	public override void Awake ()
	{
		base.Awake ();
	}
	
	public override void Start ()
	{
		base.Start ();
		stage_group.GetGimmicEvent("Stove").DownEvent = StoveTap;
		stage_group.GetGimmicEvent("Mirror").DownEvent = MirrorTap;
		stage_group.GetGimmicEvent("Faucet").DownEvent = FaucetTap;

		gimmic_item_group.GetGimmicEvent("KaniEye_L").DownEvent = EyeTapL;
		gimmic_item_group.GetGimmicEvent("KaniEye_R").DownEvent = EyeTapR;
		
		gimmic_item_group.GetGimmicEvent("KaniArmL0").DownEvent = KaniArmTapL0;
		gimmic_item_group.GetGimmicEvent("KaniArmL1").DownEvent = KaniArmTapL1;
		gimmic_item_group.GetGimmicEvent("KaniArmR0").DownEvent = KaniArmTapR0;
		gimmic_item_group.GetGimmicEvent("KaniArmR1").DownEvent = KaniArmTapR1;
		
		stage_group.GetGimmicEvent("DoorPlate0").DownEvent = DoorPlateTap0;
		stage_group.GetGimmicEvent("DoorPlate1").DownEvent = DoorPlateTap1;
		
		stage_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;
		gimmic_group.GetGimmicEvent("Item1").DownEvent = ItemGet1;
	}
	
	/// <summary>
	/// Each pickup text (45, 47, 48, 50) is followed by the enlarged item view and its own text,
	/// and dismissing that second text (46, 55, 49, 51) re-enables the item box.
	/// </summary>
	public override void TextUnDisp (int OldTextNo)
	{
		if(OldTextNo == 45) {
			ItemKaniObj.SetActive(true);
			GimmicItemName = "item_kani_s";
			Singleton<NGUIManager>.Instance.gimmic_item_up_flg = true;
			Singleton<NGUIManager>.Instance.GimmicItemUpCollider.SetActive(true);
			Singleton<NGUIManager>.Instance.TextDisp(46, 1);
		}
		
		if(OldTextNo == 47) {
			ItemSpannerObj.SetActive(true);
			GimmicItemName = "item_spanner_s";
			Singleton<NGUIManager>.Instance.gimmic_item_up_flg = true;
			Singleton<NGUIManager>.Instance.GimmicItemUpCollider.SetActive(true);
			Singleton<NGUIManager>.Instance.TextDisp(55, 1);
		}
		
		if(OldTextNo == 48) {
			ItemPotObj.SetActive(true);
			GimmicItemName = "item_pot_s";
			Singleton<NGUIManager>.Instance.gimmic_item_up_flg = true;
			Singleton<NGUIManager>.Instance.GimmicItemUpCollider.SetActive(true);
			Singleton<NGUIManager>.Instance.TextDisp(49, 1);
		}
		
		if(OldTextNo == 50) {
			ItemPotWaterObj.SetActive(true);
			GimmicItemName = "item_potwater_s";
			Singleton<NGUIManager>.Instance.gimmic_item_up_flg = true;
			Singleton<NGUIManager>.Instance.GimmicItemUpCollider.SetActive(true);
			Singleton<NGUIManager>.Instance.TextDisp(51, 1);
		}
		if(OldTextNo == 46 || OldTextNo == 49 || OldTextNo == 51 || OldTextNo == 55)
			ItemBoxColliderTrue();
	}
	
	/// <summary>
	/// Runs after every eye or arm tap; when all six entries match, the crab is swapped for the
	/// spanner, and text 47 chains into the spanner view through TextUnDisp.
	/// </summary>
	private void ClearChekc()
	{
		int ClearCnt = 0;
		for(int i = 0;i < KaniClearInt.Length;i++) {
			if(i < 2) {
				if(EyeCnt[i] == KaniClearInt[i])
					ClearCnt ++;
			} else {
				if(KaniArmObjCnt[i - 2] == KaniClearInt[i])
					ClearCnt ++;
			}
		}
		if(ClearCnt == KaniClearInt.Length) {
			ItemBoxColliderFlase();
			Singleton<NGUIManager>.Instance.ItemDelete("item_kani_s");
			Singleton<NGUIManager>.Instance.ItemGet("item_spanner_s");
			Singleton<NGUIManager>.Instance.TextDisp(47);
		}
	}
	
	private void KaniArmTap(int No)
	{
		// Wraps after three states: from state 2 a tap gives 3, which is reset to 0, and the arm
		// returns to zero rotation.
		KaniArmObjCnt[No]++;
		if(KaniArmObjCnt[No] == 3)
			KaniArmObjCnt[No] = 0;
		
		if(KaniArmObjCnt[No] == 0) 
			KaniArmObj[No].transform.localRotation = Quaternion.Euler(Vector3.zero);
		if(KaniArmObjCnt[No] == 1) 
			KaniArmObj[No].transform.localRotation = Quaternion.Euler(0f, 0f, 50f);
		if(KaniArmObjCnt[No] == 2) 
			KaniArmObj[No].transform.localRotation = Quaternion.Euler(0f, 0f, -30f);
		
		ClearChekc();
	}
	
	private void KaniArmTapL0()
	{
		KaniArmTap(0);
	}
	
	private void KaniArmTapL1()
	{
		KaniArmTap(1);
	}
	
	private void KaniArmTapR0()
	{
		KaniArmTap(2);
	}
	
	private void KaniArmTapR1()
	{
		KaniArmTap(3);
	}
	
	private void EyeTap(int no)
	{
		EyeCnt[no]++;
		// Wraps at the sprite count, so with three sprites the index cycles 0, 1, 2, 0.
		if(EyeCnt[no] == KaniEyeSprite.Length)
			EyeCnt[no] = 0;
		KaniEyeObj[no].sprite = KaniEyeSprite[EyeCnt[no]];
		ClearChekc();
	}
	
	private void EyeTapL()
	{
		EyeTap(0);
	}
	
	private void EyeTapR()
	{
		EyeTap(1);
	}
	
	/// <summary>
	/// Locks the item box and both navigation buttons while it runs. It fades the four stove smoke
	/// sprites in over the first second and the mirror fog over the next, and only then shows the
	/// second fog layer that MirrorTap tests.
	/// </summary>
	private IEnumerator MirrorSmokeDisp()
	{
		ItemBoxColliderFlase();
		toolB.RightBtn.collider2D.enabled = false;
		toolB.LeftBtn.collider2D.enabled = false;
		float start_time = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - start_time;
		float interval = 1.0f;
		Vector3 targetpos = Vector3.zero;
		// diff is refreshed inside the loop, so the last pass runs with diff just over one second
		// and every alpha ends clamped at 1.
		while(diff <= interval) {
			diff = Time.timeSinceLevelLoad - start_time;
			// Staggered fades: at diff 0.25 s, smoke 0 is fully opaque (0.25 / 0.25), smoke 1 is
			// at 0.75, smoke 2 at 0.5 and smoke 3 at 0.25; Lerp clamps the factor, so each stays
			// at 1 once reached.
			float alpha0 = Mathf.Lerp(0f, 1f, diff/(interval/4));
			float alpha1 = Mathf.Lerp(0f, 1f, diff/(interval/3));
			float alpha2 = Mathf.Lerp(0f, 1f, diff/(interval/2));
			float alpha3 = Mathf.Lerp(0f, 1f, diff/(interval/1));
			
			MyExtention.SetColor(this.SmokeObj[0], alpha0);
			MyExtention.SetColor(this.SmokeObj[1], alpha1);
			MyExtention.SetColor(this.SmokeObj[2], alpha2);
			MyExtention.SetColor(this.SmokeObj[3], alpha3);
			yield return null;
		}
		
		start_time = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - start_time;
		while(diff <= interval) {
			diff = Time.timeSinceLevelLoad - start_time;
			float alpha = Mathf.Lerp(0f, 1f, diff/interval);
			MyExtention.SetColor(MirrorSmoke[0], alpha);
			yield return null;
		}
		// Enabled only here, so MirrorTap switches from text 53 to text 54 once the whole
		// animation has finished.
		MirrorSmoke[1].enabled = true;
		ItemBoxColliderTrue();
		toolB.RightBtn.collider2D.enabled = true;
		toolB.LeftBtn.collider2D.enabled = true;
		Singleton<NGUIManager>.Instance.TextDisp(54, 1);
	}
	
	/// <summary>
	/// Filling needs the pot selected; the faucet collider is then turned off so it works only
	/// once, and text 50 chains into the water-pot view.
	/// </summary>
	private void FaucetTap()
	{
		bool ItemCheckFlg = false;
		for(int i = 0;i < toolT.ItemBox.Length;i++)
			if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_pot_s")
			ItemCheckFlg = true;
			
		if(ItemCheckFlg) {
			FaucetObj.collider2D.enabled = false;
			ItemBoxColliderFlase();
			Singleton<NGUIManager>.Instance.ItemDelete("item_pot_s");
			Singleton<NGUIManager>.Instance.ItemGet("item_potwater_s");
			Singleton<NGUIManager>.Instance.TextDisp(50);
		} else {
			Singleton<NGUIManager>.Instance.TextDisp(308, 1);
		}
	}
	
	/// <summary>
	/// Placing the pot of water disables the stove collider and starts the fog coroutine; without
	/// the pot of water selected, text 309 is shown instead.
	/// </summary>
	private void StoveTap()
	{
		bool ItemCheckFlg = false;
		for(int i = 0;i < toolT.ItemBox.Length;i++)
			if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_potwater_s")
			ItemCheckFlg = true;
			
		if(ItemCheckFlg) {
			StoveObj.collider2D.enabled = false;
			Singleton<NGUIManager>.Instance.ItemDelete("item_potwater_s");
			StovePot.SetActive(true);
			StoveFire.SetActive(true);
			StartCoroutine(MirrorSmokeDisp());
		} else {
			Singleton<NGUIManager>.Instance.TextDisp(309, 1);
		}
	}
	
	private void MirrorTap()
	{
		if(MirrorSmoke[1].enabled)
			Singleton<NGUIManager>.Instance.TextDisp(54, 1);
		else
			Singleton<NGUIManager>.Instance.TextDisp(53, 1);
	}

	/// <summary>
	/// Besides opening drawer 1, makes the crab item Item[1] visible and tappable inside it.
	/// </summary>
	public override void DrawerTap1 ()
	{
		AudioController.Play("引き出し");
		DrawerObj[1].collider2D.enabled = false;
		DrawerOpenObj[1].SetActive(true);
		Item[1].enabled = true;
		Item[1].collider2D.enabled = true;
		Singleton<NGUIManager>.Instance.TextDisp(3, 1);
	}
	
	/// <summary>
	/// Closing the drawer hides the crab again, so it cannot be tapped through the closed drawer.
	/// </summary>
	public override void DrawerOpenTap1 ()
	{
		base.DrawerOpenTap1 ();
		Item[1].enabled = false;
		Item[1].collider2D.enabled = false;
	}
	
	private void ItemGet0()
	{
		Item[0].gameObject.SetActive(false);
		Singleton<NGUIManager>.Instance.ItemGet("item_pot_s");
		ItemBoxColliderFlase();
		Singleton<NGUIManager>.Instance.TextDisp(48);
	}
	
	private void ItemGet1()
	{
		Item[1].gameObject.SetActive(false);
		Singleton<NGUIManager>.Instance.ItemGet("item_kani_s");
		ItemBoxColliderFlase();
		Singleton<NGUIManager>.Instance.TextDisp(45);
	}
	
	/// <summary>
	/// Each plate needs the spanner selected, and the door opens only after both plates are
	/// inactive, in either order.
	/// </summary>
	private void DoorPlateTap(int No)
	{
		bool ItemCheckFlg = false;
		for(int i = 0;i < toolT.ItemBox.Length;i++)
			if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_spanner_s")
			ItemCheckFlg = true;
			
		if(ItemCheckFlg) {
			DoorPlateObj[No].SetActive(false);
			if(!DoorPlateObj[0].activeSelf && !DoorPlateObj[1].activeSelf) {
				DoorObj[0].collider2D.enabled = false;
				DoorObj[1].SetActive(true);
				DoorObj[1].collider2D.enabled = true;
			}
		} else {
			Singleton<NGUIManager>.Instance.TextDisp(52, 1);
		}
	}
	
	private void DoorPlateTap0()
	{
		DoorPlateTap(0);
	}
	
	private void DoorPlateTap1()
	{
		DoorPlateTap(1);
	}
	
	/// <summary>
	/// Plays the door sound before the base handling runs.
	/// </summary>
	public override void DoorOpenTap ()
	{
		AudioController.Play("ドア開く");
		base.DoorOpenTap ();
	}
}
