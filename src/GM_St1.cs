/*
 * Runs one stage scene. After a fade-in it plays a long scripted dialogue in which each closed
 * text number picks the next text and sometimes starts a coroutine, toggles objects or plays
 * audio. Tap handlers registered in Start drive two things: a coffee matching puzzle, whose
 * per-column answers are held as strings and checked against a fixed table, and a rubble-clearing
 * sequence that unlocks each next piece and finally a key item. Timed effects share one pattern:
 * note Time.timeSinceLevelLoad, then Lerp by elapsed/interval each frame until elapsed passes the
 * interval, with Lerp clamping the last step to the end value. Several coroutines finish by
 * showing a text, so dialogue and animation chain back through TextUnDisp.
 */
using UnityEngine;
using System.Collections;

public class GM_St1 : GM_Base {
	
	[SerializeField] GameObject[] GarekiObj;
	[SerializeField] SpriteRenderer[] Item;
	[SerializeField] GameObject KeyObj;//鍵
	
	[SerializeField] GameObject Toolbar_TObj;
	[SerializeField] UISprite St1FeadBG;
	
	[SerializeField] GameObject CoffeeObj;
	[SerializeField] SpriteRenderer CoffeeText;
	[SerializeField] GameObject[] FilmR;
	[SerializeField] GameObject[] FilmC;
	[SerializeField] GameObject[] FilmL;
	[SerializeField] SpriteRenderer[] OpBg;
	[SerializeField] GameObject CoffeeQuestionObj;
	[SerializeField] GameObject[] ProObj;
	[SerializeField] GameObject[] ColObj;
	[SerializeField] GameObject[] CoffeeButton;
	[SerializeField] Animation Arrow;
	[SerializeField] GameObject[] LogoObj;
	
	/// <summary>
	/// Start local positions of the four FilmC objects, captured in Start. The slide coroutines
	/// reuse only their y values, so each row keeps its height while its x is animated.
	/// </summary>
	Vector3[] pos = new Vector3[4];
	/// <summary>
	/// Three start/end x pairs for the slide bands, all run over the same five seconds: right goes
	/// -0.1 to -0.05, centre 0 to 0.05, and left 0.1 to 0.105.
	/// </summary>
	float[] targetpos = new float[6]{-0.1f,-0.05f,0f,0.05f,0.1f,0.105f};
	/// <summary>
	/// Advanced cyclically by both slide coroutines: each entry gets +1 and wraps to 0 when it
	/// reaches 6, so {3,4,1,2,5,0} becomes {4,5,2,3,0,1}.
	/// </summary>
	int[] targetcnt = new int[6]{3,4,1,2,5,0};
	/// <summary>
	/// Expected piece number per column. It is compared as a string with coffeeclear in
	/// CoffeeOkBtnTap, so the stored entries must be the plain ToString form of the piece number.
	/// </summary>
	string[] coffeeanser = new string[4]{"4","1","2","0"};
	/// <summary>
	/// Piece number placed in each of the four columns, stored as text. string.Empty marks an empty
	/// column; CoffeeCheck counts the non-empty entries, and CoffeeClear and CoffeeResetBtnTap set
	/// entries back to empty.
	/// </summary>
	public string[] coffeeclear = new string[4] {string.Empty,string.Empty,string.Empty,string.Empty};
	/// <summary>
	/// Ensures the first-input UI change in CoffeeInput happens only once.
	/// </summary>
	bool coffeefirst;
	/// <summary>
	/// Set only when all four columns match; nothing here resets it. It selects text 89 or 91 and
	/// the figure 4 or 7 passed with text 93.
	/// </summary>
	bool CoffeeClearFlg;
	
	[SerializeField] GameObject ItemClockObj;
	[SerializeField] GameObject ItemLetterObj;
	
	[SerializeField] GameObject TutoColliderObj;
	[SerializeField] UILabel[] TextName;
	[SerializeField] GameObject[] TutoObj;
	
	[SerializeField] GameObject[] LetterTextObj;
	
	bool logo2flg;
	
	public override void Awake() {
		base.Awake();
	}
	public override void Start ()
	{
		base.Start();
		// DownEvent is assigned with =, so each registration replaces any earlier handler on that
		// gimmick instead of adding to it.
		stage_group.GetGimmicEvent("Logo1").DownEvent	= Logo1Tap;
		stage_group.GetGimmicEvent("Logo2").DownEvent	= Logo2Tap;

		stage_group.GetGimmicEvent("CoffeeOkBtn").DownEvent	= CoffeeOkBtnTap;
		stage_group.GetGimmicEvent("CoffeeResetBtn").DownEvent	= CoffeeResetBtnTap;

		stage_group.GetGimmicEvent("Gareki0").DownEvent	= Gareki0Tap;
		stage_group.GetGimmicEvent("Gareki1").DownEvent	= Gareki1Tap;
		stage_group.GetGimmicEvent("Gareki2").DownEvent	= Gareki2Tap;
		stage_group.GetGimmicEvent("Item0").DownEvent	= ItemGet0;
		
		// These positions must be read before any slide coroutine moves the films. pos[2] and
		// pos[3] are used by SlideAnime2.
		pos[0] = FilmC[0].transform.localPosition;
		pos[1] = FilmC[1].transform.localPosition;
		pos[2] = FilmC[2].transform.localPosition;
		pos[3] = FilmC[3].transform.localPosition;
	}
	
	/// <summary>
	/// Hides the toolbar for the opening sequence; TutoClose shows it again once the dialogue chain
	/// reaches its tutorial.
	/// </summary>
	public override void StartFeadEnd() {
		Toolbar_TObj.SetActive(false);
		StartCoroutine(St1FeadBGFeadOut());
	}
		
	/// <summary>
	/// Fades the cover sprite's alpha from 1 to 0 over one second. Only then does it start the
	/// dialogue at text 56 and the music.
	/// </summary>
	IEnumerator St1FeadBGFeadOut(){
		
		float starttime = Time.timeSinceLevelLoad;
		float diff      = Time.timeSinceLevelLoad - starttime;
		float interval = 1f;
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp (1.0f,0.0f,diff/interval);
			NGUIExtention.SetColor(St1FeadBG,alpha);
			yield return null;
		}
		// The collider stays enabled for the whole fade, so taps are blocked until the cover has
		// gone.
		St1FeadBG.collider2D.enabled = false;
		
		Singleton<NGUIManager>.Instance.TextDisp(56,1,2,4);
		AudioController.Play("OP");
	}
	
	/// <summary>
	/// Receives the number of the text just closed and shows the next one. Each check is a separate
	/// if, but the numbers differ, so at most one branch fires. Texts 86, 99, 107, 117 and 144 show
	/// no text themselves. The chain resumes from the coroutine or button they open:
	/// CoffeeAnimationEnd shows 87, LetterTextClose 100, BGRuinsDisp 108 and BGBlackDisp 118.
	/// </summary>
	public override void TextUnDisp(int OldTextNo) {
		if(OldTextNo == 56) {
			Singleton<NGUIManager>.Instance.TextDisp(57,1,2,4);
		}
		if(OldTextNo == 57) {
			Singleton<NGUIManager>.Instance.TextDisp(58,0,2,2,1,2,4,"Left");
		}
		if(OldTextNo == 58) {
			Singleton<NGUIManager>.Instance.TextDisp(59,0,2,2,1,2,8,"Right");
		}
		if(OldTextNo == 59) {
			Singleton<NGUIManager>.Instance.TextDisp(60,0,2,2,1,2,8,"Right");
		}
		if(OldTextNo == 60) {
			Singleton<NGUIManager>.Instance.TextDisp(61,0,2,2,1,2,7,"Left");
		}
		if(OldTextNo == 61) {
			Singleton<NGUIManager>.Instance.TextDisp(62,0,2,2,1,2,7,"Left");
		}
		if(OldTextNo == 62) {
			Singleton<NGUIManager>.Instance.TextDisp(63,0,2,2,1,2,7,"Right");
		}
		if(OldTextNo == 63) {
			Singleton<NGUIManager>.Instance.TextDisp(64,0,2,2,1,2,7,"Left");
		}
		if(OldTextNo == 64) {
			Singleton<NGUIManager>.Instance.TextDisp(65,0,2,2,1,2,8,"Right");
		}
		if(OldTextNo == 65) {
			Singleton<NGUIManager>.Instance.TextDisp(66,0,2,2,1,2,7,"Right");
		}
		if(OldTextNo == 66) {
			// The name label is set before the text is shown, so it appears with this line; it
			// keeps this value until a later branch changes it.
			TextName[0].text = "テレビ";
			Singleton<NGUIManager>.Instance.TextDisp(67,2);
		}
		if(OldTextNo == 67) {
			Singleton<NGUIManager>.Instance.TextDisp(68,2);
		}
		if(OldTextNo == 68) {
			Singleton<NGUIManager>.Instance.TextDisp(69,0,2,0,1,2,0,"Left");
		}
		if(OldTextNo == 69) {
			Singleton<NGUIManager>.Instance.TextDisp(70,0,2,0,1,2,1,"Right");
		}
		if(OldTextNo == 70) {
			Singleton<NGUIManager>.Instance.TextDisp(71,0,2,0,1,2,1,"Left");
		}
		if(OldTextNo == 71) {
			Singleton<NGUIManager>.Instance.TextDisp(72,0,2,0,1,2,2,"Right");
		}
		if(OldTextNo == 72) {
			Singleton<NGUIManager>.Instance.TextDisp(73,0,2,0,1,2,2,"Left");
		}
		if(OldTextNo == 73) {
			Singleton<NGUIManager>.Instance.TextDisp(74,0,2,0,1,2,2,"Right");
		}
		if(OldTextNo == 74) {
			Singleton<NGUIManager>.Instance.TextDisp(75,0,2,0,1,2,2,"Left");
		}
		if(OldTextNo == 75) {
			Singleton<NGUIManager>.Instance.TextDisp(76,0,2,0,1,2,2,"Left");
		}
		if(OldTextNo == 76) {
			Singleton<NGUIManager>.Instance.TextDisp(77,0,2,0,1,2,2,"Right");
		}
		if(OldTextNo == 77) {
			Singleton<NGUIManager>.Instance.TextDisp(78,0,2,0,1,2,2,"Left");
		}
		if(OldTextNo == 78) {
			Singleton<NGUIManager>.Instance.TextDisp(79,0,2,0,1,2,8,"Right");
		}
		
		if(OldTextNo == 79) {
			Singleton<NGUIManager>.Instance.TextDisp(80,1,2,5);
		}
		if(OldTextNo == 80) {
			Singleton<NGUIManager>.Instance.TextDisp(81);
		}
		if(OldTextNo == 81) {
			Singleton<NGUIManager>.Instance.TextDisp(82,1,2,1);
		}
		
		if(OldTextNo == 82) {
			TextName[0].text = "宅配人";
			Singleton<NGUIManager>.Instance.TextDisp(83,2,0,0,1,2,0,"Left");
		}
		if(OldTextNo == 83) {
			Singleton<NGUIManager>.Instance.TextDisp(84,2,0,0,1,2,0,"Right");
		}
		if(OldTextNo == 84) {
			Singleton<NGUIManager>.Instance.TextDisp(85,2,0,0,1,2,0,"Left");
		}
		if(OldTextNo == 85) {
			Singleton<NGUIManager>.Instance.TextDisp(86,0,0,0);
		}//推理
		// Both coroutines start in the same frame. CoffeeAnimation activates CoffeeObj before its
		// first yield, so SlideAnime sees it active. About two seconds later CoffeeAnimation hides
		// it, and SlideAnime stops after its current five-second pass.
		if(OldTextNo == 86) {
			StartCoroutine(SlideAnime());
			StartCoroutine(CoffeeAnimation());
		}
		if(OldTextNo == 87) {
			Singleton<NGUIManager>.Instance.TextDisp(88,0,1,0,1,2,0,"Right");
		}
		
		// The branch depends on the result stored by CoffeeOkBtnTap, so the puzzle must have been
		// answered before text 88 closes.
		if(OldTextNo == 88) {//CoffeeClearFlg
			if(CoffeeClearFlg) {
				Singleton<NGUIManager>.Instance.TextDisp(89,0,1,0,1,2,4,"Right");
			}
			else {
				Singleton<NGUIManager>.Instance.TextDisp(91,0,1,0,1,2,7,"Right");
			}
		}
		
		if(OldTextNo == 89) {
			Singleton<NGUIManager>.Instance.TextDisp(90,0,0,0,1,2,4,"Left");
		}
		if(OldTextNo == 91) {
			Singleton<NGUIManager>.Instance.TextDisp(92,0,0,0,1,2,7,"Left");
		}
		
		// Both routes converge on text 93; the figure 4 or 7 carries the cleared or not-cleared
		// result into it.
		if(OldTextNo == 90 || OldTextNo == 92) {
			int no = 0;
			if(CoffeeClearFlg) {
				no = 4;
			}
			else {
				no = 7;
			}
			Singleton<NGUIManager>.Instance.TextDisp(93,0,0,0,1,2,no,"Left");
		}
		
		if(OldTextNo == 93) {
			Singleton<NGUIManager>.Instance.TextDisp(94,0,0,0,1,2,0,"Right");
		}
		if(OldTextNo == 94) {
			Singleton<NGUIManager>.Instance.TextDisp(95,0,0,0,1,2,1,"Right");
		}
		if(OldTextNo == 95) {
			// The clock object stays visible for texts 96 and 97, then it is swapped for the
			// letter object.
			ItemClockObj.SetActive(true);
			Singleton<NGUIManager>.Instance.TextDisp(96,0,0,0,1,2,0,"Right");
		}
		if(OldTextNo == 96) {
			Singleton<NGUIManager>.Instance.TextDisp(97,0,0,2,1,2,1,"Left");
		}
		if(OldTextNo == 97) {
			ItemClockObj.SetActive(false);
			ItemLetterObj.SetActive(true);
			
			// AudioStop only lowers the BGM category volume to 0; no clip is stopped here.
			StartCoroutine(AudioStop());
			
			Singleton<NGUIManager>.Instance.TextDisp(98,0,0,2,1,2,1,"Left");
		}
		if(OldTextNo == 98) {
			Singleton<NGUIManager>.Instance.TextDisp(99,0,0,0,1,2,1,"Left");
		}
		if(OldTextNo == 99) {
			// Opens the first letter page. The dialogue waits until LetterTextClose shows text
			// 100.
			ItemLetterObj.SetActive(false);
			LetterTextObj[0].SetActive(true);
		}
		if(OldTextNo == 100) {
			Singleton<NGUIManager>.Instance.TextDisp(101,0,0,1,1,2,10,"Left");
		}
		if(OldTextNo == 101) {
			Singleton<NGUIManager>.Instance.TextDisp(102,0,0,1,1,2,9,"Right");
		}
		if(OldTextNo == 102) {
			Singleton<NGUIManager>.Instance.TextDisp(103,0,0,1,1,2,9,"Left");
		}
		if(OldTextNo == 103) {
			Singleton<NGUIManager>.Instance.TextDisp(104,0,0,1,1,2,9,"Right");
		}
		if(OldTextNo == 104) {
			Singleton<NGUIManager>.Instance.TextDisp(105,0,0,0,1,2,9,"Left");
		}
		if(OldTextNo == 105) {
			Singleton<NGUIManager>.Instance.TextDisp(106,0,0,0,1,2,6,"Right");
		}
		if(OldTextNo == 106) {
			Singleton<NGUIManager>.Instance.TextDisp(107,0,0,0,1,2,6,"Left");
		}
		if(OldTextNo == 107) {
			// BGRuinsDisp shows text 108 itself when its crossfade and pause are done.
			StartCoroutine(BGRuinsDisp());
		}
		if(OldTextNo == 108) {
			Singleton<NGUIManager>.Instance.TextDisp(109,1,0,6);
		}
		
		if(OldTextNo == 109) {
			TextName[0].text = "スピーカー";
			Singleton<NGUIManager>.Instance.TextDisp(110,2);
		}
		if(OldTextNo == 110) {
			// The clip plays only while text 111 is up and is stopped when that text closes, if it
			// is still playing. Texts 122/123 and 137/138 repeat this pattern.
			AudioController.Play("スピーカー");
			Singleton<NGUIManager>.Instance.TextDisp(111,1,0,8);
		}
		if(OldTextNo == 111) {
			if(AudioController.IsPlaying("スピーカー"))
				AudioController.Stop("スピーカー");
			Singleton<NGUIManager>.Instance.TextDisp(112,2);
		}
		if(OldTextNo == 112) {
			Singleton<NGUIManager>.Instance.TextDisp(113,1,0,6);
		}
		if(OldTextNo == 113) {
			Singleton<NGUIManager>.Instance.TextDisp(114,2);
		}
		if(OldTextNo == 114) {
			Singleton<NGUIManager>.Instance.TextDisp(115,1,0,6);
		}
		if(OldTextNo == 115) {
			Singleton<NGUIManager>.Instance.TextDisp(116);
		}
		if(OldTextNo == 116) {
			Singleton<NGUIManager>.Instance.TextDisp(117,1,0,9);
		}
		if(OldTextNo == 117) {
			// BGBlackDisp shows text 118 once the black layer is fully in.
			StartCoroutine(BGBlackDisp());
		}
		if(OldTextNo == 118) {
			// Text 119 appears while the black layer fades back out, because the fade is a
			// coroutine and does not hold the text.
			Singleton<NGUIManager>.Instance.TextDisp(119,0,0,2);
			StartCoroutine(BGBlackUnDisp());
		}
		if(OldTextNo == 119) {
			Singleton<NGUIManager>.Instance.TextDisp(120,0,0,2,1,0,8,"Right");
		}
		if(OldTextNo == 120) {
			Singleton<NGUIManager>.Instance.TextDisp(121,0,0,2,1,0,8,"Right");
		}
		if(OldTextNo == 121) {
			Singleton<NGUIManager>.Instance.TextDisp(122,0,0,0,1,0,8,"Left");
		}
		if(OldTextNo == 122) {
			
			AudioController.Play("スピーカー");
			
			Singleton<NGUIManager>.Instance.TextDisp(123,2);
		}
		if(OldTextNo == 123) {
			if(AudioController.IsPlaying("スピーカー"))
				AudioController.Stop("スピーカー");
			Singleton<NGUIManager>.Instance.TextDisp(124,2);
		}
		if(OldTextNo == 124) {
			Singleton<NGUIManager>.Instance.TextDisp(125,1,0,8);
		}
		if(OldTextNo == 125) {
			Singleton<NGUIManager>.Instance.TextDisp(126,0,0,0);
		}
		if(OldTextNo == 126) {
			Singleton<NGUIManager>.Instance.TextDisp(127,2);
		}
		if(OldTextNo == 127) {
			Singleton<NGUIManager>.Instance.TextDisp(128,0,1,0);
		}
		if(OldTextNo == 128) {
			Singleton<NGUIManager>.Instance.TextDisp(129,0,1,0);
		}
		if(OldTextNo == 129) {
			Singleton<NGUIManager>.Instance.TextDisp(130,0,0,0,1,0,8,"Right");
		}
		if(OldTextNo == 130) {
			Singleton<NGUIManager>.Instance.TextDisp(131,0,0,0,1,0,8,"Left");
		}
		if(OldTextNo == 131) {
			Singleton<NGUIManager>.Instance.TextDisp(132,2);
		}
		if(OldTextNo == 132) {
			Singleton<NGUIManager>.Instance.TextDisp(133,2);
		}
		if(OldTextNo == 133) {
			Singleton<NGUIManager>.Instance.TextDisp(134,2);
		}
		if(OldTextNo == 134) {
			Singleton<NGUIManager>.Instance.TextDisp(135,2);
		}
		if(OldTextNo == 135) {
			Singleton<NGUIManager>.Instance.TextDisp(136,1,0,6);
		}
		if(OldTextNo == 136) {
			Singleton<NGUIManager>.Instance.TextDisp(137,2);
		}
		if(OldTextNo == 137) {
			AudioController.Play("スピーカー");
			Singleton<NGUIManager>.Instance.TextDisp(138,2);
		}
		if(OldTextNo == 138) {
			if(AudioController.IsPlaying("スピーカー"))
				AudioController.Stop("スピーカー");
			Singleton<NGUIManager>.Instance.TextDisp(139,0,0,0);
		}
		if(OldTextNo == 139) {
			Singleton<NGUIManager>.Instance.TextDisp(140,0,0,0,1,0,6,"Right");
		}
		if(OldTextNo == 140) {
			Singleton<NGUIManager>.Instance.TextDisp(141,0,0,0,1,0,6,"Left");
		}
		if(OldTextNo == 141) {
			Singleton<NGUIManager>.Instance.TextDisp(142,0,0,0,1,0,6,"Right");
		}
		if(OldTextNo == 142) {
			Singleton<NGUIManager>.Instance.TextDisp(143,0,0,0,1,0,6,"Left");
		}
		if(OldTextNo == 143) {
			Singleton<NGUIManager>.Instance.TextDisp(144,0,0,0,1,0,6,"Right");
		}
		if(OldTextNo == 144) {
			// The chain ends by opening the tutorial; TutoClose hides it and restores the toolbar.
			TutoObj[0].SetActive(true);
		}
		
		// Texts 16 and 17 belong to the key pickup. ItemGet0 shows 16, closing it raises the key
		// as a gimmick item, and closing 17 re-enables the item box colliders that ItemGet0
		// disabled.
		if(OldTextNo == 16) {
			KeyObj.SetActive(true);
			GimmicItemName = "item_key_s";
			Singleton<NGUIManager>.Instance.gimmic_item_up_flg = true;
			Singleton<NGUIManager>.Instance.GimmicItemUpCollider.SetActive(true);
			Singleton<NGUIManager>.Instance.TextDisp(17,1);
		}
		if(OldTextNo == 17) {
			ItemBoxColliderTrue();
		}
	}
	
	#region letter
	
	/// <summary>
	/// Moves from letter page 0 to page 1.
	/// </summary>
	public void LetterNext() {
		AudioController.Play("ボタン");
		LetterTextObj[0].SetActive(false);
		LetterTextObj[1].SetActive(true);
	}
	
	public void LetterBack() {
		AudioController.Play("ボタン");
		LetterTextObj[0].SetActive(true);
		LetterTextObj[1].SetActive(false);
	}
	
	/// <summary>
	/// Hides page 1 and resumes the dialogue at text 100.
	/// </summary>
	public void LetterTextClose() {
		AudioController.Play("ボタン");
		LetterTextObj[1].SetActive(false);
		Singleton<NGUIManager>.Instance.TextDisp(100,0,0,0,1,2,10,"Right");
	}
	
	#endregion
	
	/// <summary>
	/// Advances targetcnt, then slides the two upper film rows for five seconds. At 2.5 s the x
	/// values are right -0.075, centre 0.025 and left 0.1025; y comes from pos and z is forced to
	/// 0. Each restart snaps back to the start x values, so the motion repeats as long as CoffeeObj
	/// stays active.
	/// </summary>
	IEnumerator SlideAnime() {
		
		for(int i = 0; i < targetcnt.Length; i++) {
			targetcnt[i] += 1;
			if(targetcnt[i] == targetcnt.Length) {
				targetcnt[i] = 0;
			}
		}
		
		float starttime = Time.timeSinceLevelLoad;
		float diff      = Time.timeSinceLevelLoad - starttime;
		float interbal = 5.0f;
		while(diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float right = Mathf.Lerp (targetpos[0],targetpos[1],diff/interbal);
			float center = Mathf.Lerp (targetpos[2],targetpos[3],diff/interbal);
			float left = Mathf.Lerp (targetpos[4],targetpos[5],diff/interbal);
			
			FilmR[0].transform.localPosition = new Vector3(right,pos[0].y,0);
			FilmR[1].transform.localPosition = new Vector3(right,pos[1].y,0);
			FilmC[0].transform.localPosition = new Vector3(center,pos[0].y,0);
			FilmC[1].transform.localPosition = new Vector3(center,pos[1].y,0);
			FilmL[0].transform.localPosition = new Vector3(left,pos[0].y,0);
			FilmL[1].transform.localPosition = new Vector3(left,pos[1].y,0);
			
			yield return null;
		}
		if(CoffeeObj.activeSelf) {
			StartCoroutine(SlideAnime());
		}
	}
	
	/// <summary>
	/// Same as SlideAnime for rows 2 and 3, but it repeats while CoffeeQuestionObj is active. It
	/// also advances the shared targetcnt, so if both run, each pass moves the array on.
	/// </summary>
	IEnumerator SlideAnime2() {
		for(int i = 0; i < targetcnt.Length; i++) {
			targetcnt[i] += 1;
			if(targetcnt[i] == targetcnt.Length) {
				targetcnt[i] = 0;
			}
		}
		
		float starttime = Time.timeSinceLevelLoad;
		float diff      = Time.timeSinceLevelLoad - starttime;
		float interbal = 5.0f;
		while(diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float right = Mathf.Lerp (targetpos[0],targetpos[1],diff/interbal);
			float center = Mathf.Lerp (targetpos[2],targetpos[3],diff/interbal);
			float left = Mathf.Lerp (targetpos[4],targetpos[5],diff/interbal);
			
			FilmR[2].transform.localPosition = new Vector3(right,pos[2].y,0);
			FilmR[3].transform.localPosition = new Vector3(right,pos[3].y,0);
			FilmC[2].transform.localPosition = new Vector3(center,pos[2].y,0);
			FilmC[3].transform.localPosition = new Vector3(center,pos[3].y,0);
			FilmL[2].transform.localPosition = new Vector3(left,pos[2].y,0);
			FilmL[3].transform.localPosition = new Vector3(left,pos[3].y,0);
			
			yield return null;
		}
		if(CoffeeQuestionObj.activeSelf) {
			StartCoroutine(SlideAnime2());
		}
	}
	
	/// <summary>
	/// Crossfades OpBg[0] out and OpBg[2] in over one second, holds for one more second, then shows
	/// text 108 to continue the chain.
	/// </summary>
	IEnumerator BGRuinsDisp() {
		float starttime = Time.timeSinceLevelLoad;
		float diff      = Time.timeSinceLevelLoad - starttime;
		float interbal = 1f;
		while(diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha0 = Mathf.Lerp (1,0,diff/interbal);
			float alpha1 = Mathf.Lerp (0,1,diff/interbal);
			OpBg[0].SetColor(alpha0);
			OpBg[2].SetColor(alpha1);
			yield return null;
		}
		yield return new WaitForSeconds(interbal);
		Singleton<NGUIManager>.Instance.TextDisp(108,1,0,6);
	}
	
	/// <summary>
	/// Fades OpBg[3] in over 0.5 s and then disables OpBg[2] underneath it. After a further 0.5 s
	/// it shows text 118.
	/// </summary>
	IEnumerator BGBlackDisp() {
		float starttime = Time.timeSinceLevelLoad;
		float diff      = Time.timeSinceLevelLoad - starttime;
		float interbal = 0.5f;
		while(diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp (0,1,diff/interbal);
			OpBg[3].SetColor(alpha);
			yield return null;
		}
		OpBg[2].enabled = false;
		
		yield return new WaitForSeconds(interbal);
		Singleton<NGUIManager>.Instance.TextDisp(118,1);
	}
	
	/// <summary>
	/// Fades OpBg[3] back out over one second.
	/// </summary>
	IEnumerator BGBlackUnDisp() {
		float starttime = Time.timeSinceLevelLoad;
		float diff      = Time.timeSinceLevelLoad - starttime;
		float interbal = 1f;
		while(diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp (1,0,diff/interbal);
			OpBg[3].SetColor(alpha);
			yield return null;
		}
	}
	
	/// <summary>
	/// Swaps the BGM, then shows CoffeeObj while crossfading OpBg[0] out and OpBg[1] in. At the
	/// same time CoffeeText slides in from x = -6.4 to 0; at 0.5 s it is at -3.2.
	/// </summary>
	IEnumerator CoffeeAnimation() {
		AudioController.Play("推理スタート");
		
		StartCoroutine(AudioFead("OP","推理"));
		
		CoffeeObj.SetActive(true);
		float starttime = Time.timeSinceLevelLoad;
		float diff      = Time.timeSinceLevelLoad - starttime;
		float interbal = 1f;
		while(diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha0 = Mathf.Lerp (1,0,diff/interbal);
			float alpha1 = Mathf.Lerp (0,1,diff/interbal);
			float move = Mathf.Lerp (-6.4f,0,diff/interbal);
			OpBg[0].SetColor(alpha0);
			OpBg[1].SetColor(alpha1);
			CoffeeText.transform.localPosition = new Vector3(move,-2.15f,-0.01f);
			yield return null;
		}
		// After a one-second hold it starts the second slide rows, the arrow and the question
		// panel. It waits one frame before hiding CoffeeObj, which ends SlideAnime after its
		// current pass.
		yield return new WaitForSeconds(interbal);
		
		StartCoroutine(SlideAnime2());
		
		Arrow.Play();
		CoffeeQuestionObj.SetActive(true);
		yield return null;
		CoffeeObj.SetActive(false);	
	}
	
	/// <summary>
	/// Advances the logo from stage 1 to stage 2. Stage 1 is shown by the first CoffeeInput call.
	/// </summary>
	void Logo1Tap() {
		AudioController.Play("ボタン");
		LogoObj[1].SetActive(false);
		LogoObj[2].SetActive(true);
	}
	
	/// <summary>
	/// Advances the logo to stage 3, sends piece 0 back to its start position and enables
	/// CoffeeButton[1] and every piece collider. The column colliders are enabled only for indices
	/// that exist in ColObj, which guards against ColObj being shorter than ProObj.
	/// </summary>
	void Logo2Tap() {
		AudioController.Play("ボタン");
		LogoObj[2].SetActive(false);
		LogoObj[3].SetActive(true);
		
		
		ProObj[0].SendMessage("MyFirstPos");
		CoffeeButton[1].collider2D.enabled = true;
		for(int i = 0; i < ProObj.Length; i++) {
			ProObj[i].collider2D.enabled = true;
			if(i < ColObj.Length) {
				ColObj[i].collider2D.enabled = true;
			}
		}
		
		logo2flg = true;
		
	}
	
	public void CoffeeTap(int prono) {
	}
	
	public void CoffeeNotTap(int prono) {
	}
	
	/// <summary>
	/// Records piece prono in column colno as text, so colno must be 0 to 3. For example, piece 4
	/// in column 0 stores "4", which equals coffeeanser[0]. The first call also stops and hides the
	/// arrow and swaps LogoObj[0] for LogoObj[1].
	/// </summary>
	public void CoffeeInput(int colno,int prono) {
		coffeeclear[colno] = prono.ToString();
		
		if(!coffeefirst) {
			coffeefirst = true;
			Arrow.Stop();
			Arrow.gameObject.SetActive(false);
			LogoObj[0].SetActive(false);
			LogoObj[1].SetActive(true);
		}
		
		CoffeeCheck();
	}
	
	/// <summary>
	/// Enables the OK button only when all four columns are non-empty. It never disables the
	/// button; CoffeeClear does that.
	/// </summary>
	public void CoffeeCheck() {
		int clearcnt = 0;
		for(int i = 0; i < coffeeclear.Length; i++) {
			if(coffeeclear[i] != string.Empty) {
				clearcnt += 1;
			}
		}
		if(clearcnt == coffeeclear.Length) {
			CoffeeButton[0].collider2D.enabled = true;
		}
	}
	
	/// <summary>
	/// Empties one column and disables OK, so the button stays off until CoffeeCheck again counts
	/// four entries.
	/// </summary>
	public void CoffeeClear(int colno) {
		coffeeclear[colno] = string.Empty;
		CoffeeButton[0].collider2D.enabled = false;
	}
	
	/// <summary>
	/// Counts the columns that equal the answer table; only 4 of 4 sets CoffeeClearFlg. For
	/// example, {"4","1","0","2"} gives 2 matches and leaves the flag unchanged. The end animation
	/// runs whether or not the answer was right.
	/// </summary>
	void CoffeeOkBtnTap() {
		AudioController.Play("ボタン");
		
		int cnt = 0;
		for(int i = 0; i < coffeeclear.Length; i++) {
			if(coffeeclear[i] == coffeeanser[i]) {
				cnt += 1;
			}
		}
		
		if(cnt == coffeeclear.Length) {
			CoffeeClearFlg = true;
		}
		
		StartCoroutine(CoffeeAnimationEnd());
	}
	
	/// <summary>
	/// Swaps the BGM back and hides the question panel, which stops SlideAnime2 after its current
	/// pass. It then crossfades OpBg[0] in and OpBg[1] out and shows text 87 to re-enter the
	/// dialogue chain.
	/// </summary>
	IEnumerator CoffeeAnimationEnd() {
		
		StartCoroutine(AudioFead("推理","OP"));
		
		CoffeeQuestionObj.SetActive(false);
		float starttime = Time.timeSinceLevelLoad;
		float diff      = Time.timeSinceLevelLoad - starttime;
		float interbal = 1f;
		while(diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha0 = Mathf.Lerp (0,1,diff/interbal);
			float alpha1 = Mathf.Lerp (1,0,diff/interbal);
			OpBg[0].SetColor(alpha0);
			OpBg[1].SetColor(alpha1);
			yield return null;
		}
		Singleton<NGUIManager>.Instance.TextDisp(87,0,1,0,1,2,1,"Left");
	}
	
	/// <summary>
	/// Sends every piece back to its start position. For the first four indices it also empties the
	/// column and re-enables that column's collider. The OK button collider is not touched here.
	/// </summary>
	void CoffeeResetBtnTap() {
		AudioController.Play("ボタン");
		for(int i = 0; i < ProObj.Length; i++) {
			ProObj[i].SendMessage("MyFirstPos");
			if(i < coffeeclear.Length) {
				coffeeclear[i] = string.Empty;
				ColObj[i].collider2D.enabled = true;
			}
		}
	}
	
	
	/// <summary>
	/// Disables its own collider first so a second tap cannot restart the slide. It then moves x to
	/// 4.0 over 0.2 s and only afterwards enables the next rubble piece, so the pieces must be
	/// cleared in order 0, 1, 2 and then the item.
	/// </summary>
	IEnumerator GarekiMove0() {
		GarekiObj[0].collider2D.enabled = false;
		float starttime = Time.timeSinceLevelLoad;
		float diff      = Time.timeSinceLevelLoad - starttime;
		float interval = 0.2f;	
		// These locals hide the fields of the same names; the class fields are left untouched.
		Vector3 pos = GarekiObj[0].transform.localPosition;
		Vector3 targetpos = pos;
		targetpos.x = 4.0f;
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			GarekiObj[0].transform.localPosition = Vector3.Lerp (pos,targetpos,diff/interval);
			yield return null;
		}
		GarekiObj[1].collider2D.enabled = true;
	}
	
	/// <summary>
	/// Moves rubble 1 to y = 3.4 over 0.1 s, then enables rubble 2.
	/// </summary>
	IEnumerator GarekiMove1() {
		GarekiObj[1].collider2D.enabled = false;
		float starttime = Time.timeSinceLevelLoad;
		float diff      = Time.timeSinceLevelLoad - starttime;
		float interval = 0.1f;	
		Vector3 pos = GarekiObj[1].transform.localPosition;
		Vector3 targetpos = pos;
		targetpos.y = 3.4f;
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			GarekiObj[1].transform.localPosition = Vector3.Lerp (pos,targetpos,diff/interval);
			yield return null;
		}
		GarekiObj[2].collider2D.enabled = true;
	}
	
	/// <summary>
	/// Moves rubble 2 to x = 2.4 over 0.15 s, then makes Item[0] tappable.
	/// </summary>
	IEnumerator GarekiMove2() {
		GarekiObj[2].collider2D.enabled = false;
		float starttime = Time.timeSinceLevelLoad;
		float diff      = Time.timeSinceLevelLoad - starttime;
		float interval = 0.15f;	
		Vector3 pos = GarekiObj[2].transform.localPosition;
		Vector3 targetpos = pos;
		targetpos.x = 2.4f;
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			GarekiObj[2].transform.localPosition = Vector3.Lerp (pos,targetpos,diff/interval);
			yield return null;
		}
		
		Item[0].collider2D.enabled = true;
	}
	
	void Gareki0Tap() {
		StartCoroutine(GarekiMove0());
	}
	
	void Gareki1Tap() {
		StartCoroutine(GarekiMove1());
	}
	
	void Gareki2Tap() {
		StartCoroutine(GarekiMove2());
	}
	
	/// <summary>
	/// Hides the item, adds the key to the inventory and disables the item box colliders, then
	/// shows text 16. The handling continues in TextUnDisp at 16 and 17.
	/// </summary>
	void ItemGet0() {
		Item[0].gameObject.SetActive(false);
		Singleton<NGUIManager>.Instance.ItemGet("item_key_s");
		ItemBoxColliderFlase();
		Singleton<NGUIManager>.Instance.TextDisp(16);
	}
	
	/// <summary>
	/// Lowers the BGM category volume from 1 to 0 over one second and stops the clip named by stop.
	/// It then raises the volume back to 1 over 0.5 s before playing start, so the new clip begins
	/// at full volume.
	/// </summary>
	IEnumerator AudioFead(string stop,string start) {
		float starttime = Time.timeSinceLevelLoad;
		float diff      = Time.timeSinceLevelLoad - starttime;
		float interval = 1f;	
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			
			float vol = Mathf.Lerp (1,0,diff/interval);
			AudioController.GetCategory("BGM").Volume = vol;
		
			yield return null;
		}
		
		AudioController.Stop (stop);
		
		starttime = Time.timeSinceLevelLoad;
		diff      = Time.timeSinceLevelLoad - starttime;
		interval = 0.5f;	
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			
			float vol = Mathf.Lerp (0,1,diff/interval);
			AudioController.GetCategory("BGM").Volume = vol;
		
			yield return null;
		}
		
		AudioController.Play (start);
	}
	
	
	/// <summary>
	/// Lowers the BGM volume to 0 over one second and leaves it there. A later AudioFead is what
	/// ramps it back to 1.
	/// </summary>
	IEnumerator AudioStop() {
		float starttime = Time.timeSinceLevelLoad;
		float diff      = Time.timeSinceLevelLoad - starttime;
		float interval = 1f;	
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			
			float vol = Mathf.Lerp (1,0,diff/interval);
			AudioController.GetCategory("BGM").Volume = vol;
		
			yield return null;
		}
	}
	
	/// <summary>
	/// Hides the tutorial and its blocking collider and restores the toolbar hidden by
	/// StartFeadEnd. It also enables the collider and sprite of both the left and right buttons.
	/// </summary>
	public void TutoClose() {
		AudioController.Play("ボタン");
		TutoObj[0].SetActive(false);
		TutoColliderObj.SetActive(false);
		Toolbar_TObj.SetActive(true);
		toolB.RightBtn.collider2D.enabled = true;
		toolB.RightBtn.GetComponent<UISprite>().enabled = true;
		toolB.LeftBtn.collider2D.enabled = true;
		toolB.LeftBtn.GetComponent<UISprite>().enabled = true;
	}
	
	/// <summary>
	/// "LeftBtn" shows tutorial page 1; any other name shows page 2.
	/// </summary>
	public void TutoArrow(string Name) {
		AudioController.Play("ボタン");
		if(Name == "LeftBtn") {
			TutoObj[1].SetActive(true);
			TutoObj[2].SetActive(false);
		}
		else {
			TutoObj[1].SetActive(false);
			TutoObj[2].SetActive(true);
		}
	}
	
	/// <summary>
	/// Unlocks the door if any selected inventory slot holds the key sprite. In that case it
	/// consumes the key, shows text 15, disables the closed door and activates the open one.
	/// Otherwise it falls back to the base behaviour.
	/// </summary>
	public override void DoorCloseTap() {
		bool flg = false;
		for(int i = 0; i < toolT.ItemBox.Length; i++) {
			if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_key_s") {
				flg = true;
			}
		}
		
		if(flg) {
			Singleton<NGUIManager>.Instance.ItemDelete("item_key_s");
			Singleton<NGUIManager>.Instance.TextDisp(15,1);
			DoorObj[0].collider2D.enabled = false;
			DoorObj[1].SetActive(true);
			DoorObj[1].collider2D.enabled      = true;
			AudioController.Play("ドア開く");
		}
		else {
			base.DoorCloseTap();
		}
	}
}
