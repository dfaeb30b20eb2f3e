/*
 * Runs the bottom toolbar: it cycles six tagged stage backgrounds through a fixed centre point,
 * drives a timed fade that covers each stage swap, and shows dialogue text that reveals one
 * character at a time with optional speaker names and portraits. StageState, OldTextNo and
 * TextBeeline are shared by the stage, fade and text methods. The arrow buttons are hidden while a
 * gimmick, item or text panel is up, and StageArrowChange shows them again. Closing text reports
 * OldTextNo back to GM_Base.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NGUI_Toolbar_B : MonoBehaviour {
	
	[SerializeField]
	private NGUI_Info info;
	private NGUI_Text NGUI_text;
	
	private GameObject[] StageBG;
	private Vector3 []StageBGPos;
	private Vector3 TempCenterPos;
	
	private UISprite FeadBG;
	private GameObject FeadCollider;
	public GameObject 	LeftBtn;
	public GameObject  	RightBtn;
	public GameObject 	UpCloseBtn;
	public GameObject 	UpItemCloseBtn;
	public GameObject 	TextCloseBtn;
	
	public UILabel		Text;
	public CharaChange[]	Chara;
	public UILabel[]		NameText;
	public int 			StageState;
	public int			OldTextNo;
	public bool			TextBeeline;
	/// <summary>
	/// Wraps a background object and caches its Transform so repeated position reads and writes
	/// skip the lookup.
	/// </summary>
	public class StageBg{
		public GameObject obj;
		private Transform cachetransform;
		
		public StageBg(GameObject _obj){
			obj = _obj;
			cachetransform = obj.transform;
		}
		
		public Vector3 Position{
			get{ return cachetransform.position; }
			set{ cachetransform.position = value; }
		}
	}
	
	private List<StageBg> stagebg_list = new List<StageBg>();
	
	
	/// <summary>
	/// Expects objects tagged BG0 to BG5 to exist, since each one is wrapped without a null check.
	/// BG0's starting position is kept as the centre slot that StageMove moves the current stage
	/// into.
	/// </summary>
	void Awake () {
		NGUI_text = GameObject.Find("UI Root").GetComponent<NGUI_Text>();
		StageBG = new GameObject[6];
		StageBGPos = new Vector3[6];
		
		for(int i = 0; i < 6;i++){
			GameObject _obj = GameObject.FindGameObjectWithTag("BG"+i);
			stagebg_list.Add(new StageBg(_obj));
		}
		TempCenterPos = stagebg_list[0].Position;
		FeadCollider = GameObject.FindGameObjectWithTag("FeadCollider");
		FeadBG = GameObject.FindGameObjectWithTag("FeadBG").GetComponent<UISprite>();
		
		// The toolbar's vertical anchor offset is 100 plus the stored "toolpos" value, which
		// defaults to 0.
		GetComponent<UIAnchor>().pixelOffset.y = 100 + PlayerPrefs.GetInt("toolpos" , 0);
	}
	
	/// <summary>
	/// Steps StageState around the ring 0 to 5 with wrap-around. For example, RightBtn from 5 gives
	/// 6, which wraps to 0, and LeftBtn from 0 gives -1, which wraps to 5. Any other string leaves
	/// LaterStageState at 0.
	/// </summary>
	public void StageArrow(string vectol){
		int PrevStageState = StageState;
		int LaterStageState = 0;
		if(vectol == "RightBtn"){
			LaterStageState = PrevStageState + 1;
			if(LaterStageState == 6){
				LaterStageState = 0;
			}
		}
		else if(vectol == "LeftBtn"){
			LaterStageState = PrevStageState - 1;
			if(LaterStageState == -1){
				LaterStageState = 5;
			}
		}
		StageState = LaterStageState;
		
		StageMove(PrevStageState);
	}
	
	/// <summary>
	/// Swaps two backgrounds. The outgoing stage takes the spot where the new one was parked, and
	/// the new one moves to TempCenterPos. This assumes prevstage is currently at the centre and
	/// that StageState has already been updated.
	/// </summary>
	public void StageMove(int prevstage){
		stagebg_list[prevstage].Position = stagebg_list[StageState].Position;
		stagebg_list[StageState].Position = TempCenterPos;
	}
	
	public void StageArrowChange(){
		LeftBtn.SetActive(true);
		RightBtn.SetActive(true);
	}
	
	/// <summary>
	/// Fades the cover sprite from 0 to 1 over 0.3 seconds of level time while the collider blocks
	/// input. It then swaps stages, clears any open gimmick or item display and any shown text, and
	/// chains into FeadOut.
	/// </summary>
	public IEnumerator FeadIn(int PrevStageState){
		FeadCollider.SetActive(true);
		FeadBG.SetActive(true);
		
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.3f;
		
		// diff starts at 0, so the loop runs at least once. On the last pass diff/interval can
		// exceed 1, but Lerp clamps the value so alpha ends at 1.
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0,1, diff/interval);
			FeadBG.SetColor(alpha);
			yield return null;
		}
		StageMove(PrevStageState);
		if(Singleton<GM_Base>.Instance.GimmicName != string.Empty){
			Singleton<GM_Base>.Instance.GimmicName = string.Empty;
			Singleton<NGUIManager>.Instance.GimmicForcingUnDisp();
		}
		if(Singleton<GM_Base>.Instance.GimmicItemName != string.Empty){
			Singleton<GM_Base>.Instance.GimmicItemName = string.Empty;
			Singleton<NGUIManager>.Instance.GimmicItemForcingUnDisp();
		}
		if(Text.gameObject.activeSelf){
			TextUnDisp();
		}
		StartCoroutine(FeadOut());
	}
	
	/// <summary>
	/// Waits one frame after the swap, then fades from 1 to 0 over 0.8 seconds. The cover and
	/// collider are hidden only after the fade ends.
	/// </summary>
	public IEnumerator FeadOut(){
		yield return null;
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.8f;
		
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(1,0, diff/interval);
			FeadBG.SetColor(alpha);
			yield return null;
		}
		FeadCollider.SetActive(false);
		FeadBG.SetActive(false);
	}
	
	/// <summary>
	/// UpCloseBtn is shown only when no text is on screen. While text is shown, its own close
	/// button is used instead.
	/// </summary>
	public void GimmicDisp(){
		LeftBtn.SetActive(false);
		RightBtn.SetActive(false);
		if(Text.gameObject.activeSelf == false){
			UpCloseBtn.SetActive(true);
		}else{
			UpCloseBtn.SetActive(false);
		}
	}
	
	public void GimmicUnDisp(){
		StageArrowChange();
		UpCloseBtn.SetActive(false);
	}
	
	/// <summary>
	/// Opening an item display hides any text outright without calling TextUnDisp, so GM_Base is
	/// not told that the text closed.
	/// </summary>
	public void GimmicItemDisp(){
		LeftBtn.SetActive(false);
		RightBtn.SetActive(false);
		UpItemCloseBtn.SetActive(true);
		if(Text.gameObject.activeSelf){
			Text.gameObject.SetActive(false);
			TextCloseBtn.SetActive(false);
			Singleton<NGUIManager>.Instance.TextCollider.SetActive(false);
		}
	}
	
	public void GimmicItemUnDisp(){
		StageArrowChange();
		UpItemCloseBtn.SetActive(false);
	}
	
	/// <summary>
	/// Resets the dialogue panel. It indexes Chara with NameText's indices, so Chara must be at
	/// least as long as NameText.
	/// </summary>
	public void TextDispInit(){
		LeftBtn.SetActive(false);
		RightBtn.SetActive(false);
		for(int i = 0; i < NameText.Length;i++){
			if(NameText[i].gameObject.activeSelf){
				NameText[i].SetActive(false);
			}
			if(Chara[i].gameObject.activeSelf){
				Chara[i].gameObject.SetActive(false);
			}
		}
		Text.text = NGUI_text.Line(0);
	}
	
	/// <summary>
	/// Reveals the line in steps of 0.03 seconds. A 5-character line shows 1, 2, 3, 4 and then 5
	/// characters, about 0.18 seconds in total. Clearing TextBeeline, as TextDispAll and TextDisp
	/// do, stops the reveal at its next check.
	/// </summary>
	public IEnumerator TextDispBeeline(int TextNo){
		
		yield return new WaitForSeconds(0.03f);
		int Num = NGUI_text.Line(TextNo).Length;
		int Length = 0;
		TextBeeline = true;
		while(Length < Num && TextBeeline){
			++Length;
			Text.text = NGUI_text.Line(TextNo).Substring(0 ,Length);
			if(!TextBeeline){
				break;
			}
			yield return new WaitForSeconds(0.03f);
		}
		TextBeeline = false;
	}
	
	/// <summary>
	/// Skips the reveal and shows the full line last set by a TextDisp call.
	/// </summary>
	public void TextDispAll(){
		TextBeeline = false;
		Text.text = NGUI_text.Line(OldTextNo);
	}
	
	/// <summary>
	/// Each TextDisp overload records TextNo in OldTextNo for TextDispAll and TextUnDisp.
	/// </summary>
	public void TextDisp(int TextNo){
		TextDispInit();
		if(TextBeeline){
			TextBeeline = false;
		}

		StartCoroutine(TextDispBeeline(TextNo));
		Text.gameObject.SetActive(true);
		TextCloseBtn.SetActive(true);
		if(UpCloseBtn.activeSelf){
			UpCloseBtn.SetActive(false);
		}
		if(UpItemCloseBtn.activeSelf){
			UpItemCloseBtn.SetActive(false);
		}
		OldTextNo = TextNo;
	}
	
	public void TextDisp(int TextNo , int CharaNo){
		
		TextDispInit();
		if(TextBeeline){
			TextBeeline = false;
		}
		NameText[CharaNo].SetActive(true);

		StartCoroutine(TextDispBeeline(TextNo));
		Text.gameObject.SetActive(true);
		TextCloseBtn.SetActive(true);
		if(UpCloseBtn.activeSelf){
			UpCloseBtn.SetActive(false);
		}
		if(UpItemCloseBtn.activeSelf){
			UpItemCloseBtn.SetActive(false);
		}
		OldTextNo = TextNo;
	}
	
	public void TextDisp(int TextNo , int CharaNo  , int CharaBodyNo , int FaceNo){
		TextDispInit();
		if(TextBeeline){
			TextBeeline = false;
		}
		NameText[CharaNo].SetActive(true);
		Chara[CharaNo].CharaWhite();
		Chara[CharaNo].gameObject.SetActive(true);
		// The last entry in Chara skips CharaChangeDisp, so it keeps whatever body and face it
		// already has.
		if(CharaNo != Chara.Length - 1){
			Chara[CharaNo].CharaChangeDisp(CharaBodyNo , FaceNo);
		}
		
		StartCoroutine(TextDispBeeline(TextNo));
		Text.gameObject.SetActive(true);
		TextCloseBtn.SetActive(true);
		if(UpCloseBtn.activeSelf){
			UpCloseBtn.SetActive(false);
		}
		if(UpItemCloseBtn.activeSelf){
			UpItemCloseBtn.SetActive(false);
		}
		OldTextNo = TextNo;
	}
	
	/// <summary>
	/// Shows two characters. DispWicht "Left" names and lights CharaNo0 and darkens CharaNo1, and
	/// "Right" does the reverse. Any other value shows no name and leaves both tints as they were.
	/// </summary>
	public void TextDisp(int TextNo ,int CharaNo0 , int CharaBodyNo0 , int FaceNo0, int CharaNo1 , int CharaBodyNo1 , int FaceNo1 , string DispWicht){
		TextDispInit();
		if(TextBeeline){
			TextBeeline = false;
		}
		
		Chara[CharaNo0].gameObject.SetActive(true);
		Chara[CharaNo1].gameObject.SetActive(true);
		if(CharaNo0 != Chara.Length - 1){
			Chara[CharaNo0].CharaChangeDisp(CharaBodyNo0 , FaceNo0);
		}
		Chara[CharaNo1].CharaChangeDisp(CharaBodyNo1 , FaceNo1);
		
		if(DispWicht == "Left"){
			NameText[CharaNo0].SetActive(true);
			Chara[CharaNo0].CharaWhite();
			Chara[CharaNo1].CharaBlack();
		}
		if(DispWicht == "Right"){
			NameText[CharaNo1].SetActive(true);
			Chara[CharaNo0].CharaBlack();
			Chara[CharaNo1].CharaWhite();
		}
		
		StartCoroutine(TextDispBeeline(TextNo));
		Text.gameObject.SetActive(true);
		TextCloseBtn.SetActive(true);
		Text.gameObject.SetActive(true);
		TextCloseBtn.SetActive(true);
		if(UpCloseBtn.activeSelf){
			UpCloseBtn.SetActive(false);
		}
		if(UpItemCloseBtn.activeSelf){
			UpItemCloseBtn.SetActive(false);
		}
		OldTextNo = TextNo;
	}
	
	/// <summary>
	/// Restores the arrow buttons and hides the text, its collider and its close button before
	/// handing OldTextNo to GM_Base.
	/// </summary>
	public void TextUnDisp(){
		StageArrowChange();
		Text.gameObject.SetActive(false);
		Singleton<NGUIManager>.Instance.TextCollider.SetActive(false);
		TextCloseBtn.SetActive(false);
		Singleton<GM_Base>.Instance.TextUnDisp(OldTextNo);
	}	
	
}
