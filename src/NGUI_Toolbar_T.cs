/*
 * Manages the top toolbar's item slots and hint panel. The item boxes hold the icons of items the
 * player has collected, and the use boxes show whether a slot is selected. Two flag arrays track
 * each slot's selection state. Getting and deleting items fill and clear slots, and UseItem moves
 * a slot through select, display and deselect, informing GM_Base and NGUIManager. The hint view is
 * set up on Awake from the scene's number.
 */
using UnityEngine;

public class NGUI_Toolbar_T : MonoBehaviour {

	public UISprite[] UseItemBox;
	public UISprite[] ItemBox;
	public string[] SpriteName;
	public bool[] ItemPushFlg;
	public bool[] ItemUpFlg;
	private Camera ui_camera;

	public GameObject MenuBtn;
	
	[SerializeField]
	private GameObject MenuCloseBtn;
	
	public GameObject BtnHint;
	[SerializeField]
	private GameObject BtnHintClose;
	[SerializeField]
	private GameObject HintCollider;
	[SerializeField]
	private AdWebViewHint hintview ;
	
	private string OldUseItemNo = string.Empty;
	
	
	/// <summary>
	/// Scene names beginning with "st" must continue with a number, for example "st3" gives hint 3.
	/// All other scenes use hint 1. Names shorter than two characters would make Substring throw.
	/// </summary>
	void Awake () {
		ui_camera = GameObject.FindGameObjectWithTag("NGUICamera").GetComponent<Camera>();
		SpriteName = new string[UseItemBox.Length];
		ItemPushFlg = new bool[UseItemBox.Length];
		ItemUpFlg = new bool[UseItemBox.Length];
		if(Application.loadedLevelName.Substring(0 , 2) == "st"){
			int SceneNo = int.Parse(Application.loadedLevelName.Substring(2));
			hintview.HintShow(SceneNo , hintview.transform , ui_camera);
		}
		else{
			hintview.HintShow(1 , hintview.transform , ui_camera);
		}
	
		for(int i =0; i < SpriteName.Length;i++){
			SpriteName[i] = string.Empty;
		}
	}
	
	/// <summary>
	/// Empty slots are ignored because a slot counts as filled only while its sprite is enabled.
	/// Each tap on a slot moves it through three states: select and call GimmicItemUse, then
	/// display the item, then deselect and call GimmicItemUnUse. Tapping a different slot first
	/// resets every slot to off.
	/// </summary>
	public void UseItem(int No){
		if(!ItemBox[No].enabled){
			return;
		}
		if(OldUseItemNo == string.Empty){
			OldUseItemNo = No.ToString();
		}
		else if(OldUseItemNo != No.ToString()){
			for(int i = 0; i < UseItemBox.Length;i++){
				UseItemBox[i].spriteName = "item_box_off";
			ItemPushFlg[i] = false;
			ItemUpFlg[i] = false;
			}
			OldUseItemNo = No.ToString();
		}
		
		SpriteName[No] = ItemBox[No].spriteName;
		if( !ItemPushFlg[No] ){
			AudioController.Play("ボタン");
			UseItemBox[No].spriteName = "item_box_on";
			ItemPushFlg[No] = true;
			Singleton<GM_Base>.Instance.GimmicItemUse(ItemBox[No].spriteName);
		}
		else if( ItemPushFlg[No] ){
			AudioController.Play("アイテムゲット");
			if( !ItemUpFlg[No] ){
				UseItemBox[No].spriteName = "item_box_on";
				ItemUpFlg[No] = true;
				Singleton<NGUIManager>.Instance.GimmicItemDisp(ItemBox[No].spriteName);
				Singleton<GM_Base>.Instance.GimmicItemDisp(ItemBox[No].spriteName);
			}
			else if( ItemUpFlg[No] ){
				AudioController.Play("ボタン");
				UseItemBox[No].spriteName = "item_box_off";
				ItemPushFlg[No] = false;
				ItemUpFlg[No] = false;
				Singleton<GM_Base>.Instance.GimmicItemUnUse(ItemBox[No].spriteName);
			}
		}
	}
	
	/// <summary>
	/// Resets only the first filled slot whose icon matches the given name.
	/// </summary>
	public void GimmicItemUnDisp(string ItemBoxName){
		
		for(int i = 0; i < ItemBox.Length;i++){
			if(ItemBox[i].enabled == true){
				if(ItemBox[i].spriteName == ItemBoxName){
					UseItemBox[i].spriteName = "item_box_off";
					ItemPushFlg[i] = false;
					ItemUpFlg[i] = false;
					break;
				}
			}
		}
		
	}
	
	/// <summary>
	/// Fills the first empty slot without opening a display. If every slot is full, nothing
	/// happens.
	/// </summary>
	public void FirstItemGet( string GetItemName ){
		for(int i = 0; i < ItemBox.Length; i++){
			if(ItemBox[i].enabled == false){
				ItemBox[i].spriteName = GetItemName;
				SpriteName[i] = GetItemName;
				ItemBox[i].enabled = true;
				ItemBox[i].MakePixelPerfect();
				break;
			}
		}
	}
	
	/// <summary>
	/// Like FirstItemGet, but it also records the item in GM_Base and opens its display.
	/// </summary>
	public void ItemGet( string GetItemName ){
		for(int i = 0; i < ItemBox.Length; i++){
			if(ItemBox[i].enabled == false ){
				ItemBox[i].spriteName = GetItemName;
				SpriteName[i] = GetItemName;
				ItemBox[i].enabled = true;
				ItemBox[i].MakePixelPerfect();
				Singleton<GM_Base>.Instance.GimmicItemName = GetItemName;
				Singleton<NGUIManager>.Instance.GimmicItemDisp(GetItemName);
				break;
			}
		}
	}
	
	/// <summary>
	/// Clears every slot whose icon matches, not just the first. The sprite name stays set, but the
	/// slot reads as empty once it is disabled.
	/// </summary>
	public void ItemDelete(string UseItemName){
		for(int i =0; i < ItemBox.Length;i++){
			if(ItemBox[i].spriteName == UseItemName){
				SpriteName[i] = string.Empty;
				ItemBox[i].enabled = false;
				ItemPushFlg[i] = false;
				ItemUpFlg[i] = false;
				UseItemBox[i].spriteName = "item_box_off";
			}
		}
	}
	
	/// <summary>
	/// The menu close button is hidden while the hint is shown, and HintUnDisp restores it.
	/// </summary>
	public void HintDisp(){
		MenuCloseBtn.SetActive(false);
		HintCollider.SetActive(true);
		hintview.SetVisibilityOn();
	}
	
	public void HintUnDisp(){
		MenuCloseBtn.SetActive(true);
		HintCollider.SetActive(false);
		hintview.SetVisibilityOff();
	}
	
}
