/*
 * Scripts a stage as a chain of text boxes and timed coroutine animations, ending in a four-slot
 * ordering puzzle that branches to one of two endings. TextUnDisp is the hub: when the text with a
 * given number closes, it either shows the next text through NGUIManager or starts a coroutine.
 * Most coroutines finish by showing a further text, so control passes back and forth between the
 * text system and this class until a logo screen is reached. Puzzle input lives in rescueclear, is
 * filled by RescueInput and emptied by RescueClear or the reset button, and RescueOkBtnTap
 * compares it with rescueanser to set RescueClearFlg, which GirochinAnimation reads later to pick
 * the branch. Start must run before any slide animation, because it records the film positions
 * those coroutines reuse.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Serialized arrays are read at fixed indices throughout, so the Inspector must give each at least
/// as many entries as its highest index. For example, PanelObj needs 17 (up to PanelObj[16]),
/// AIFaceObj 6, EndBg 6, FilmR, FilmC and FilmL 4 each, TextName 3 and LogoObj 4. Reordering
/// entries silently changes which object a step touches.
/// </summary>
public class GM_St20 : GM_Base {
	/// <summary>
	/// Hidden as soon as the opening fade starts in StartFeadEnd.
	/// </summary>
	[SerializeField]
	private GameObject Toolbar_TObj;
	/// <summary>
	/// [0] is faded out at the start and has its collider disabled; [1] is faded in while text 224
	/// is up and faded out again in EndBg1Disp.
	/// </summary>
	[SerializeField]
	private UISprite[] St20FeadBG;
	/// <summary>
	/// [0] is hidden in EndBg1Disp and [1] is faded in there and later toggled around the puzzle.
	/// [2] is given a black colour by FeadInBlack, HappyEndAnime and GirochinAnimation and shown or
	/// hidden by the flashback and ending steps. [3] is enabled only while the puzzle runs, and [4]
	/// and [5] are the pair crossfaded by HappyEndAnime5.
	/// </summary>
	[SerializeField]
	private SpriteRenderer[] EndBg;
	/// <summary>
	/// Raised to full alpha and lowered again by several coroutines, with objects swapped in
	/// between while it is at full alpha (Flashback, FlashbackEnd, EyeOpenAnime,
	/// RescueAnimationEnd).
	/// </summary>
	[SerializeField]
	private SpriteRenderer WhiteBg;
	/// <summary>
	/// [0]–[4] are slid or scaled in one after another by PanelDisp and then faded out together;
	/// [5]–[7] are faded in after them. [8]–[16] belong to the later rescue and explanation steps.
	/// </summary>
	[SerializeField]
	private SpriteRenderer[] PanelObj;
	/// <summary>
	/// Expressions are switched by disabling one index and enabling another in the same step, for
	/// example [0] to [2] at text 241 and [2] to [1] at 248.
	/// </summary>
	[SerializeField]
	private SpriteRenderer[] AIFaceObj;
	/// <summary>
	/// [0] and [1] are toggled as a pair on texts 236, 237, 240 and 243; only the 237 step switches
	/// back to [0].
	/// </summary>
	[SerializeField]
	private SpriteRenderer[] CriminalFaceObj;
	/// <summary>
	/// [0] is faded in by PanelDisp and replaced by [1] when text 250 closes.
	/// </summary>
	[SerializeField]
	private SpriteRenderer[] NicoFaceObj;
	/// <summary>
	/// Entries [0]–[2] have their text replaced right before selected TextDisp calls.
	/// </summary>
	[SerializeField]
	private UILabel[] TextName;
	/// <summary>
	/// Moved to x = 3.2 by KeyDisp and deactivated at the end of KeyUnDisp, whose fades act on
	/// ItemKeyObj and KeyBgObj.
	/// </summary>
	[SerializeField]
	private GameObject KeyObj;
	[SerializeField]
	private SpriteRenderer ItemKeyObj;
	[SerializeField]
	private SpriteRenderer KeyBgObj;
	/// <summary>
	/// GirochinAnimation enables every entry but moves only [0]. Afterwards the clear branch fades
	/// all of them out, while the other branch disables them at once.
	/// </summary>
	[SerializeField]
	private SpriteRenderer[] GirochinObj;
	/// <summary>
	/// Active only during RescueAnimation's intro; SlideAnime starts another pass only while it is
	/// active.
	/// </summary>
	[SerializeField]
	private GameObject RescueObj;
	[SerializeField]
	private SpriteRenderer RescueText;
	/// <summary>
	/// Activated at the end of RescueAnimation and deactivated by RescueAnimationEnd; SlideAnime2
	/// starts another pass only while it is active.
	/// </summary>
	[SerializeField]
	private GameObject RescueQuestionObj;
	/// <summary>
	/// Each film array needs four entries: [0] and [1] are moved by SlideAnime, [2] and [3] by
	/// SlideAnime2. The y value comes from pos[i] and the x value from targetpos.
	/// </summary>
	[SerializeField]
	private GameObject[] FilmR;
	[SerializeField]
	private GameObject[] FilmC;
	[SerializeField]
	private GameObject[] FilmL;
	/// <summary>
	/// Each entry is sent MyFirstPos by the reset button.
	/// </summary>
	[SerializeField]
	private GameObject[] ProObj;
	/// <summary>
	/// The reset button re-enables the colliders of indices 0–3 only, matching the length of
	/// rescueclear.
	/// </summary>
	[SerializeField]
	private GameObject[] ColObj;
	/// <summary>
	/// [0] is the OK button. RescueCheck enables its collider once all four slots are filled, and
	/// RescueClear disables it.
	/// </summary>
	[SerializeField]
	private GameObject[] RescueButton;
	/// <summary>
	/// Set true by RescueOkBtnTap only when all four slots match rescueanser; no code here sets it
	/// back to false. GirochinAnimation reads it to choose the ending.
	/// </summary>
	private bool RescueClearFlg;
	[SerializeField]
	private Animation[] Flower;
	/// <summary>
	/// [0], [1] and [3] are shown by HappyLogoDispAnimation; [2] is shown by BadLogoDispAnimation.
	/// </summary>
	[SerializeField]
	private SpriteRenderer[] LogoObj;
	[SerializeField]
	private SpriteRenderer[] HappyTextObj;
	/// <summary>
	/// Shared by both logo coroutines. Their colliders are enabled only after the fade-in loop
	/// ends, when alpha has reached 1.
	/// </summary>
	[SerializeField]
	private UISprite[] HayppyBtn;
	[SerializeField]
	private UISprite HomeBtn;
	/// <summary>
	/// Local positions of FilmC[0]–[3] captured in Start. The slide coroutines use only the y of
	/// each and take x from targetpos, so the FilmR and FilmL rows follow FilmC's heights.
	/// </summary>
	private Vector3[] pos = new Vector3[4];
	/// <summary>
	/// Start and end x pairs for one slide pass: [0] to [1] for FilmR (-0.1 to -0.05), [2] to [3]
	/// for FilmC (0 to 0.05), and [4] to [5] for FilmL (0.1 to 0.105).
	/// </summary>
	private float[] targetpos = new float[6]
	{
		-0.1f,
		-0.05f,
		0f,
		0.05f,
		0.1f,
		0.105f
	};
	/// <summary>
	/// Rotated at the start of every slide pass. Each entry is incremented and wraps to 0 when it
	/// reaches the length 6, so {3,4,1,2,5,0} becomes {4,5,2,3,0,1}.
	/// </summary>
	private int[] targetcnt = new int[6]
	{
		3,
		4,
		1,
		2,
		5,
		0
	};
	/// <summary>
	/// Expected value for each slot, compared index by index with rescueclear. A match needs the
	/// same string that RescueInput produces from prono.ToString().
	/// </summary>
	private string[] rescueanser = new string[4] { "3", "4", "2", "1" };
	/// <summary>
	/// Current puzzle input, one entry per slot, where string.Empty means unfilled. RescueCheck
	/// counts the non-empty entries, RescueOkBtnTap compares them with rescueanser, and its length
	/// of four limits the reset loop.
	/// </summary>
	public string[] rescueclear = new string[4]
	{
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty
	};

	public override void Awake()
	{
		base.Awake();
	}

	/// <summary>
	/// Hides both ad banners when an AdManager exists and binds the puzzle's OK and reset gimmicks
	/// to their handlers.
	/// </summary>
	public override void Start()
	{
		base.Start();
		if (Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerHide("下段バナー");
			Singleton<AdManager>.Instance.BannerHide("上段バナー");
		}
		stage_group.GetGimmicEvent("RescueOkBtn").DownEvent = RescueOkBtnTap;
		stage_group.GetGimmicEvent("RescueResetBtn").DownEvent = RescueResetBtnTap;
		// Must happen before SlideAnime or SlideAnime2 runs, since both read pos[0]–[3]; FilmC
		// therefore needs at least four entries.
		pos[0] = FilmC[0].transform.localPosition;
		pos[1] = FilmC[1].transform.localPosition;
		pos[2] = FilmC[2].transform.localPosition;
		pos[3] = FilmC[3].transform.localPosition;
	}

	/// <summary>
	/// Hides the toolbar and starts the half-second opening fade, whose end shows text 216 and
	/// starts the chain.
	/// </summary>
	public override void StartFeadEnd()
	{
		Toolbar_TObj.SetActive(false);
		StartCoroutine(St20FeadBGFeadOut());
	}

	/// <summary>
	/// Called with the number of the text that just closed. Each branch tests a distinct number, so
	/// at most one runs per call, and unlisted numbers do nothing. Branches that start a coroutine
	/// show no text themselves; the coroutine shows the next one when its animation ends. Branches
	/// follow story order, not numeric order: 71–74 sit between 249 and 250 because Flashback shows
	/// 71 and FlashbackEnd shows 250.
	/// </summary>
	public override void TextUnDisp(int OldTextNo)
	{
		// Starts a sound that the 110 branch stops, if it is still playing, when that text closes.
		if (OldTextNo == 216)
		{
			AudioController.Play("スピーカー");
			Singleton<NGUIManager>.Instance.TextDisp(110, 2);
		}
		if (OldTextNo == 110)
		{
			if (AudioController.IsPlaying("スピーカー"))
			{
				AudioController.Stop("スピーカー");
			}
			Singleton<NGUIManager>.Instance.TextDisp(217, 2);
		}
		if (OldTextNo == 217)
		{
			Singleton<NGUIManager>.Instance.TextDisp(218, 2);
		}
		if (OldTextNo == 218)
		{
			Singleton<NGUIManager>.Instance.TextDisp(219, 1, 0, 2);
		}
		if (OldTextNo == 219)
		{
			Singleton<NGUIManager>.Instance.TextDisp(220, 0, 0, 0, 1, 0, 2, "Left");
		}
		if (OldTextNo == 220)
		{
			Singleton<NGUIManager>.Instance.TextDisp(221, 0, 0, 0, 1, 0, 2, "Right");
		}
		if (OldTextNo == 221)
		{
			Singleton<NGUIManager>.Instance.TextDisp(222, 0, 0, 2);
		}
		// Shows no text: after half a second DoorCloseTap runs, and it shows 223 one second later.
		if (OldTextNo == 222)
		{
			StartCoroutine(DoorCloseTapWait());
		}
		// Text 224 appears while St20FeadBG[1] fades in over one second; closing 224 starts
		// EndBg1Disp, which fades it back out.
		if (OldTextNo == 223)
		{
			Singleton<NGUIManager>.Instance.TextDisp(224, 0, 0, 1);
			StartCoroutine(St20FeadBGFeadIn());
		}
		if (OldTextNo == 224)
		{
			StartCoroutine(EndBg1Disp());
		}
		if (OldTextNo == 225)
		{
			Singleton<NGUIManager>.Instance.TextDisp(226, 2);
		}
		if (OldTextNo == 226)
		{
			TextName[1].text = "にこ";
			Singleton<NGUIManager>.Instance.TextDisp(227, 1);
		}
		if (OldTextNo == 227)
		{
			Singleton<NGUIManager>.Instance.TextDisp(228, 2);
		}
		if (OldTextNo == 228)
		{
			StartCoroutine(KeyDisp());
		}
		if (OldTextNo == 229)
		{
			Singleton<NGUIManager>.Instance.TextDisp(230, 2);
		}
		if (OldTextNo == 230)
		{
			StartCoroutine(KeyUnDisp());
		}
		if (OldTextNo == 231)
		{
			Singleton<NGUIManager>.Instance.TextDisp(232, 2);
		}
		if (OldTextNo == 232)
		{
			Singleton<NGUIManager>.Instance.TextDisp(233, 1);
		}
		if (OldTextNo == 233)
		{
			Singleton<NGUIManager>.Instance.TextDisp(234, 2);
		}
		if (OldTextNo == 234)
		{
			Singleton<NGUIManager>.Instance.TextDisp(235, 2);
		}
		if (OldTextNo == 235)
		{
			Singleton<NGUIManager>.Instance.TextDisp(236, 1);
		}
		// Texts 236–243 switch between CriminalFaceObj [0] and [1] before showing the next line;
		// the 237 step restores [0] until 240 switches again.
		if (OldTextNo == 236)
		{
			CriminalFaceObj[0].enabled = false;
			CriminalFaceObj[1].enabled = true;
			Singleton<NGUIManager>.Instance.TextDisp(237, 2);
		}
		if (OldTextNo == 237)
		{
			CriminalFaceObj[0].enabled = true;
			CriminalFaceObj[1].enabled = false;
			Singleton<NGUIManager>.Instance.TextDisp(238, 2);
		}
		if (OldTextNo == 238)
		{
			Singleton<NGUIManager>.Instance.TextDisp(239, 2);
		}
		if (OldTextNo == 239)
		{
			Singleton<NGUIManager>.Instance.TextDisp(240, 2);
		}
		if (OldTextNo == 240)
		{
			CriminalFaceObj[0].enabled = false;
			CriminalFaceObj[1].enabled = true;
			Singleton<NGUIManager>.Instance.TextDisp(241, 2);
		}
		if (OldTextNo == 241)
		{
			AIFaceObj[0].enabled = false;
			AIFaceObj[2].enabled = true;
			TextName[1].text = "鷹峰 あい";
			Singleton<NGUIManager>.Instance.TextDisp(242, 1);
		}
		if (OldTextNo == 242)
		{
			TextName[1].text = "にこ";
			Singleton<NGUIManager>.Instance.TextDisp(243, 1);
		}
		if (OldTextNo == 243)
		{
			CriminalFaceObj[0].enabled = false;
			CriminalFaceObj[1].enabled = true;
			Singleton<NGUIManager>.Instance.TextDisp(244, 2);
		}
		if (OldTextNo == 244)
		{
			Singleton<NGUIManager>.Instance.TextDisp(245, 2);
		}
		if (OldTextNo == 245)
		{
			Singleton<NGUIManager>.Instance.TextDisp(246, 2);
		}
		if (OldTextNo == 246)
		{
			Singleton<NGUIManager>.Instance.TextDisp(247, 2);
		}
		if (OldTextNo == 247)
		{
			Singleton<NGUIManager>.Instance.TextDisp(248, 1);
		}
		if (OldTextNo == 248)
		{
			AIFaceObj[2].enabled = false;
			AIFaceObj[1].enabled = true;
			TextName[1].text = "鷹峰 あい";
			Singleton<NGUIManager>.Instance.TextDisp(249, 1);
		}
		// Enters the flashback. Texts 71–74 below belong to it, and 74 returns to 250 through
		// FlashbackEnd.
		if (OldTextNo == 249)
		{
			StartCoroutine(Flashback());
		}
		if (OldTextNo == 71)
		{
			Singleton<NGUIManager>.Instance.TextDisp(72, 0, 2, 0, 1, 2, 2, "Right");
		}
		if (OldTextNo == 72)
		{
			Singleton<NGUIManager>.Instance.TextDisp(73, 0, 2, 0, 1, 2, 2, "Left");
		}
		if (OldTextNo == 73)
		{
			Singleton<NGUIManager>.Instance.TextDisp(74, 0, 2, 0, 1, 2, 2, "Right");
		}
		if (OldTextNo == 74)
		{
			StartCoroutine(FlashbackEnd());
		}
		if (OldTextNo == 250)
		{
			NicoFaceObj[0].enabled = false;
			NicoFaceObj[1].enabled = true;
			TextName[1].text = "にこ";
			Singleton<NGUIManager>.Instance.TextDisp(251, 1);
		}
		if (OldTextNo == 251)
		{
			TextName[1].text = "鷹峰 あい";
			Singleton<NGUIManager>.Instance.TextDisp(252, 1);
		}
		if (OldTextNo == 252)
		{
			Singleton<NGUIManager>.Instance.TextDisp(253, 1);
		}
		if (OldTextNo == 253)
		{
			TextName[1].text = "にこ";
			Singleton<NGUIManager>.Instance.TextDisp(254, 1);
		}
		if (OldTextNo == 254)
		{
			Singleton<NGUIManager>.Instance.TextDisp(255, 2);
		}
		if (OldTextNo == 255)
		{
			Singleton<NGUIManager>.Instance.TextDisp(256, 1);
		}
		// Texts 256–258 surround a short black fade: FeadInBlack shows 257, and closing 257 fades
		// back out and shows 258.
		if (OldTextNo == 256)
		{
			StartCoroutine(FeadInBlack());
		}
		if (OldTextNo == 257)
		{
			StartCoroutine(FeadOutBlack());
		}
		if (OldTextNo == 258)
		{
			Singleton<NGUIManager>.Instance.TextDisp(259, 1);
		}
		// Starts the puzzle, with SlideAnime running beside the intro. The chain then waits until
		// the OK button runs RescueOkBtnTap, which eventually shows 260.
		if (OldTextNo == 259)
		{
			StartCoroutine(SlideAnime());
			StartCoroutine(RescueAnimation());
		}
		if (OldTextNo == 260)
		{
			StartCoroutine(RescueAnimationEnd2());
		}
		if (OldTextNo == 261)
		{
			Singleton<NGUIManager>.Instance.TextDisp(262, 0);
		}
		if (OldTextNo == 262)
		{
			StartCoroutine(RescueAnimationEnd3());
		}
		// The endings split here according to RescueClearFlg: the clear branch continues at 265,
		// the other at 264 through FlowerAnimaionEnd.
		if (OldTextNo == 263)
		{
			StartCoroutine(GirochinAnimation());
		}
		if (OldTextNo == 265)
		{
			Singleton<NGUIManager>.Instance.TextDisp(266, 1);
		}
		if (OldTextNo == 266)
		{
			StartCoroutine(EyeOpenAnime());
		}
		if (OldTextNo == 267)
		{
			Singleton<NGUIManager>.Instance.TextDisp(268, 2);
		}
		if (OldTextNo == 268)
		{
			TextName[1].text = "鷹峰 あい";
			Singleton<NGUIManager>.Instance.TextDisp(269, 1);
		}
		if (OldTextNo == 269)
		{
			StartCoroutine(KaisetsuAnime());
		}
		if (OldTextNo == 270)
		{
			Singleton<NGUIManager>.Instance.TextDisp(271, 1);
		}
		if (OldTextNo == 271)
		{
			TextName[0].text = "にこ";
			Singleton<NGUIManager>.Instance.TextDisp(272, 0);
		}
		if (OldTextNo == 272)
		{
			Singleton<NGUIManager>.Instance.TextDisp(273, 2);
		}
		if (OldTextNo == 273)
		{
			StartCoroutine(HappyEndAnime());
		}
		// 264 is shown by FlowerAnimaionEnd; closing 274 leads to BadLogoDispAnimation.
		if (OldTextNo == 264)
		{
			TextName[0].text = "ヒント";
			Singleton<NGUIManager>.Instance.TextDisp(274, 0);
		}
		if (OldTextNo == 274)
		{
			StartCoroutine(BadLogoDispAnimation());
		}
		if (OldTextNo == 275)
		{
			Singleton<NGUIManager>.Instance.TextDisp(276, 1);
		}
		if (OldTextNo == 276)
		{
			StartCoroutine(HappyEndAnime2());
		}
		if (OldTextNo == 277)
		{
			Singleton<NGUIManager>.Instance.TextDisp(278, 0, 0, 0, 1, 0, 2, "Left");
		}
		if (OldTextNo == 278)
		{
			Singleton<NGUIManager>.Instance.TextDisp(279, 0, 0, 0, 1, 0, 2, "Right");
		}
		if (OldTextNo == 279)
		{
			Singleton<NGUIManager>.Instance.TextDisp(280, 0, 0, 0, 1, 0, 2, "Left");
		}
		if (OldTextNo == 280)
		{
			Singleton<NGUIManager>.Instance.TextDisp(281, 0, 0, 0, 1, 0, 2, "Right");
		}
		if (OldTextNo == 281)
		{
			Singleton<NGUIManager>.Instance.TextDisp(282, 0, 0, 0, 1, 0, 2, "Right");
		}
		if (OldTextNo == 282)
		{
			Singleton<NGUIManager>.Instance.TextDisp(283, 0, 0, 0, 1, 0, 2, "Right");
		}
		if (OldTextNo == 283)
		{
			Singleton<NGUIManager>.Instance.TextDisp(284, 0, 0, 0, 1, 0, 2, "Left");
		}
		if (OldTextNo == 284)
		{
			Singleton<NGUIManager>.Instance.TextDisp(285, 0, 0, 0, 1, 0, 2, "Right");
		}
		if (OldTextNo == 285)
		{
			Singleton<NGUIManager>.Instance.TextDisp(286, 0, 0, 0, 1, 0, 2, "Left");
		}
		if (OldTextNo == 286)
		{
			Singleton<NGUIManager>.Instance.TextDisp(287, 0, 0, 0, 1, 0, 2, "Left");
		}
		if (OldTextNo == 287)
		{
			Singleton<NGUIManager>.Instance.TextDisp(288, 0, 0, 0, 1, 0, 2, "Left");
		}
		if (OldTextNo == 288)
		{
			Singleton<NGUIManager>.Instance.TextDisp(289, 0, 0, 0, 1, 0, 2, "Right");
		}
		if (OldTextNo == 289)
		{
			StartCoroutine(HappyEndAnime3());
		}
		if (OldTextNo == 290)
		{
			Singleton<NGUIManager>.Instance.TextDisp(291, 1);
		}
		if (OldTextNo == 291)
		{
			Singleton<NGUIManager>.Instance.TextDisp(292, 0);
		}
		if (OldTextNo == 292)
		{
			Singleton<NGUIManager>.Instance.TextDisp(293, 1);
		}
		if (OldTextNo == 293)
		{
			Singleton<NGUIManager>.Instance.TextDisp(294, 1);
		}
		if (OldTextNo == 294)
		{
			Singleton<NGUIManager>.Instance.TextDisp(295, 1);
		}
		if (OldTextNo == 295)
		{
			StartCoroutine(HappyEndAnime4());
		}
		if (OldTextNo == 296)
		{
			Singleton<NGUIManager>.Instance.TextDisp(297, 0, 0, 0, 1, 0, 3, "Right");
		}
		if (OldTextNo == 297)
		{
			Singleton<NGUIManager>.Instance.TextDisp(298, 0, 0, 0, 1, 0, 3, "Left");
		}
		if (OldTextNo == 298)
		{
			Singleton<NGUIManager>.Instance.TextDisp(299, 0, 0, 0, 1, 0, 2, "Right");
		}
		if (OldTextNo == 299)
		{
			Singleton<NGUIManager>.Instance.TextDisp(300, 0, 0, 0, 1, 0, 3, "Right");
		}
		if (OldTextNo == 300)
		{
			Singleton<NGUIManager>.Instance.TextDisp(301, 0, 0, 0, 1, 0, 3, "Left");
		}
		if (OldTextNo == 301)
		{
			Singleton<NGUIManager>.Instance.TextDisp(302, 0, 0, 0, 1, 0, 3, "Left");
		}
		if (OldTextNo == 302)
		{
			Singleton<NGUIManager>.Instance.TextDisp(303, 0, 0, 0, 1, 0, 3, "Left");
		}
		if (OldTextNo == 303)
		{
			Singleton<NGUIManager>.Instance.TextDisp(304, 0, 0, 0, 1, 0, 0, "Right");
		}
		if (OldTextNo == 304)
		{
			Singleton<NGUIManager>.Instance.TextDisp(305, 0, 0, 0, 1, 0, 0, "Left");
		}
		if (OldTextNo == 305)
		{
			Singleton<NGUIManager>.Instance.TextDisp(306, 0, 0, 0, 1, 0, 3, "Right");
		}
		if (OldTextNo == 306)
		{
			StartCoroutine(HappyEndAnime5());
		}
		// Last step of the clear branch.
		if (OldTextNo == 307)
		{
			StartCoroutine(HappyLogoDispAnimation());
		}
	}

	/// <summary>
	/// Crossfades EndBg[4] out and EndBg[5] in over one second, waits one second, then shows 307.
	/// As in every fade here, diff is refreshed at the top of the loop, so the final pass sees diff
	/// above interbal. Mathf.Lerp clamps t to 1, so diff 1.02 gives t 1.02 and alpha0 exactly 0,
	/// and the end value is always applied before the loop exits. Time.timeSinceLevelLoad is scaled
	/// time, so Time.timeScale changes the durations.
	/// </summary>
	private IEnumerator HappyEndAnime5()
	{
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interbal = 1f;
		while (diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha0 = Mathf.Lerp(1f, 0f, diff / interbal);
			float alpha1 = Mathf.Lerp(0f, 1f, diff / interbal);
			MyExtention.SetColor(EndBg[4], alpha0);
			MyExtention.SetColor(EndBg[5], alpha1);
			yield return null;
		}
		yield return new WaitForSeconds(interbal);
		Singleton<NGUIManager>.Instance.TextDisp(307);
	}

	/// <summary>
	/// Lowers WhiteBg over 0.5 s, the reverse of HappyEndAnime3, then after a further 0.5 s shows
	/// 296.
	/// </summary>
	private IEnumerator HappyEndAnime4()
	{
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interbal = 0.5f;
		while (diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha0 = Mathf.Lerp(1f, 0f, diff / interbal);
			MyExtention.SetColor(WhiteBg, alpha0);
			yield return null;
		}
		yield return new WaitForSeconds(interbal);
		Singleton<NGUIManager>.Instance.TextDisp(296, 0, 0, 0, 1, 0, 2, "Left");
	}

	/// <summary>
	/// Raises WhiteBg to full alpha in 0.5 s, waits 0.5 s and shows 290; texts 290–295 run before
	/// HappyEndAnime4 lowers it.
	/// </summary>
	private IEnumerator HappyEndAnime3()
	{
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interbal = 0.5f;
		while (diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha0 = Mathf.Lerp(0f, 1f, diff / interbal);
			MyExtention.SetColor(WhiteBg, alpha0);
			yield return null;
		}
		yield return new WaitForSeconds(interbal);
		Singleton<NGUIManager>.Instance.TextDisp(290, 0);
	}

	/// <summary>
	/// Clear-branch finale. It sets the BGM category volume to 1, starts the ending track and asks
	/// the object named SavetoSaver to run StageSave, which requires such an active object in the
	/// scene. It then brings in LogoObj[0], then LogoObj[1] and [3] with both HappyTextObj, then
	/// the buttons, each over one second with one-second waits between.
	/// </summary>
	private IEnumerator HappyLogoDispAnimation()
	{
		AudioController.GetCategory("BGM").Volume = 1f;
		AudioController.Play("エンディング");
		GameObject.Find("SavetoSaver").SendMessage("StageSave");
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interbal = 1f;
		while (diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha0 = Mathf.Lerp(0f, 1f, diff / interbal);
			MyExtention.SetColor(LogoObj[0], alpha0);
			yield return null;
		}
		yield return new WaitForSeconds(interbal);
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while (diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha0 = Mathf.Lerp(0f, 1f, diff / interbal);
			MyExtention.SetColor(LogoObj[1], alpha0);
			MyExtention.SetColor(LogoObj[3], alpha0);
			MyExtention.SetColor(HappyTextObj[0], alpha0);
			MyExtention.SetColor(HappyTextObj[1], alpha0);
			yield return null;
		}
		yield return new WaitForSeconds(interbal);
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while (diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha0 = Mathf.Lerp(0f, 1f, diff / interbal);
			for (int i = 0; i < HayppyBtn.Length; i++)
			{
				// The colour is replaced with white carrying the animated alpha, so any other tint
				// on these sprites is overwritten.
				HayppyBtn[i].color = new Color(1f, 1f, 1f, alpha0);
			}
			yield return null;
		}
		// Reached only after the loop ends at alpha 1, so the buttons become active fully visible.
		for (int i = 0; i < HayppyBtn.Length; i++)
		{
			HayppyBtn[i].collider2D.enabled = true;
		}
	}

	/// <summary>
	/// Failure-branch finale. It sends the same save request, brings LogoObj[2] in over one second,
	/// waits one second, then shows the shared buttons and enables them. Unlike
	/// HappyLogoDispAnimation, it leaves the BGM volume and track as they are.
	/// </summary>
	private IEnumerator BadLogoDispAnimation()
	{
		GameObject.Find("SavetoSaver").SendMessage("StageSave");
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interbal = 1f;
		while (diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha0 = Mathf.Lerp(0f, 1f, diff / interbal);
			MyExtention.SetColor(LogoObj[2], alpha0);
			yield return null;
		}
		yield return new WaitForSeconds(interbal);
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while (diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha0 = Mathf.Lerp(0f, 1f, diff / interbal);
			for (int i = 0; i < HayppyBtn.Length; i++)
			{
				HayppyBtn[i].color = new Color(1f, 1f, 1f, alpha0);
			}
			yield return null;
		}
		for (int i = 0; i < HayppyBtn.Length; i++)
		{
			HayppyBtn[i].collider2D.enabled = true;
		}
	}

	/// <summary>
	/// Lowers EndBg[2] over one second after HappyEndAnime raised it, then shows 277 one second
	/// later.
	/// </summary>
	private IEnumerator HappyEndAnime2()
	{
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interbal = 1f;
		while (diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha0 = Mathf.Lerp(1f, 0f, diff / interbal);
			MyExtention.SetColor(EndBg[2], alpha0);
			yield return null;
		}
		yield return new WaitForSeconds(1f);
		Singleton<NGUIManager>.Instance.TextDisp(277, 0, 0, 0, 1, 0, 2, "Right");
	}

	/// <summary>
	/// Resets EndBg[2] to transparent black before enabling it, so it starts at alpha 0 rather than
	/// the opaque black GirochinAnimation gave it, then raises it over one second. With EndBg[2] at
	/// full alpha, it deactivates EndBg[1], enables EndBg[4], plays a sound and shows 275.
	/// </summary>
	private IEnumerator HappyEndAnime()
	{
		EndBg[2].color = new Color(0f, 0f, 0f, 0f);
		EndBg[2].enabled = true;
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interbal = 1f;
		while (diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha0 = Mathf.Lerp(0f, 1f, diff / interbal);
			MyExtention.SetColor(EndBg[2], alpha0);
			yield return null;
		}
		EndBg[1].gameObject.SetActive(false);
		EndBg[4].enabled = true;
		AudioController.Play("パトカー");
		Singleton<NGUIManager>.Instance.TextDisp(275, 1);
	}

	/// <summary>
	/// Fades PanelObj[10], [11], [12], [5] and AIFaceObj[5] out together, then brings in [13], then
	/// [14], then [15] with [16]. Each step takes one second and is followed by a one-second wait,
	/// so 270 appears about eight seconds after the start.
	/// </summary>
	private IEnumerator KaisetsuAnime()
	{
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interbal = 1f;
		while (diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha0 = Mathf.Lerp(1f, 0f, diff / interbal);
			MyExtention.SetColor(PanelObj[10], alpha0);
			MyExtention.SetColor(PanelObj[11], alpha0);
			MyExtention.SetColor(PanelObj[12], alpha0);
			MyExtention.SetColor(PanelObj[5], alpha0);
			MyExtention.SetColor(AIFaceObj[5], alpha0);
			yield return null;
		}
		yield return new WaitForSeconds(interbal);
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while (diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha0 = Mathf.Lerp(0f, 1f, diff / interbal);
			MyExtention.SetColor(PanelObj[13], alpha0);
			yield return null;
		}
		yield return new WaitForSeconds(interbal);
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while (diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha0 = Mathf.Lerp(0f, 1f, diff / interbal);
			MyExtention.SetColor(PanelObj[14], alpha0);
			yield return null;
		}
		yield return new WaitForSeconds(interbal);
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while (diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha0 = Mathf.Lerp(0f, 1f, diff / interbal);
			MyExtention.SetColor(PanelObj[15], alpha0);
			MyExtention.SetColor(PanelObj[16], alpha0);
			yield return null;
		}
		yield return new WaitForSeconds(interbal);
		Singleton<NGUIManager>.Instance.TextDisp(270, 1);
	}

	/// <summary>
	/// Raises WhiteBg over one second and rearranges the scene while it is at full alpha, then
	/// lowers it. It then brings PanelObj[10], [11] and [12] in one at a time, and finally
	/// PanelObj[5] with AIFaceObj[5], one second each with one-second waits, before setting a label
	/// and showing 267.
	/// </summary>
	private IEnumerator EyeOpenAnime()
	{
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interbal = 1f;
		while (diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha0 = Mathf.Lerp(0f, 1f, diff / interbal);
			MyExtention.SetColor(WhiteBg, alpha0);
			yield return null;
		}
		// PanelObj[5] and AIFaceObj[5] are set to alpha 0 here so the last loop brings them in
		// from transparent.
		EndBg[2].enabled = false;
		PanelObj[5].transform.localPosition = new Vector3(0f, -0.5f, -0.2f);
		AIFaceObj[1].enabled = false;
		AIFaceObj[5].enabled = true;
		PanelObj[5].color = new Color(1f, 1f, 1f, 0f);
		AIFaceObj[5].color = new Color(1f, 1f, 1f, 0f);
		PanelObj[8].enabled = false;
		PanelObj[9].enabled = false;
		yield return new WaitForSeconds(interbal);
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while (diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha0 = Mathf.Lerp(1f, 0f, diff / interbal);
			MyExtention.SetColor(WhiteBg, alpha0);
			yield return null;
		}
		yield return new WaitForSeconds(interbal);
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while (diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha0 = Mathf.Lerp(0f, 1f, diff / interbal);
			MyExtention.SetColor(PanelObj[10], alpha0);
			yield return null;
		}
		yield return new WaitForSeconds(interbal);
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while (diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha0 = Mathf.Lerp(0f, 1f, diff / interbal);
			MyExtention.SetColor(PanelObj[11], alpha0);
			yield return null;
		}
		yield return new WaitForSeconds(interbal);
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while (diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha0 = Mathf.Lerp(0f, 1f, diff / interbal);
			MyExtention.SetColor(PanelObj[12], alpha0);
			yield return null;
		}
		yield return new WaitForSeconds(interbal);
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while (diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha0 = Mathf.Lerp(0f, 1f, diff / interbal);
			MyExtention.SetColor(PanelObj[5], alpha0);
			MyExtention.SetColor(AIFaceObj[5], alpha0);
			yield return null;
		}
		TextName[0].text = "にこ";
		Singleton<NGUIManager>.Instance.TextDisp(267, 0);
	}

	/// <summary>
	/// Clear-branch follow-up to GirochinAnimation: waits one second, fades every GirochinObj out
	/// together, waits another second and shows 265.
	/// </summary>
	private IEnumerator RescueClearAnime()
	{
		float interbal = 1f;
		yield return new WaitForSeconds(interbal);
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		while (diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha0 = Mathf.Lerp(1f, 0f, diff / interbal);
			for (int i = 0; i < GirochinObj.Length; i++)
			{
				MyExtention.SetColor(GirochinObj[i], alpha0);
			}
			yield return null;
		}
		yield return new WaitForSeconds(interbal);
		Singleton<NGUIManager>.Instance.TextDisp(265, 1);
	}

	/// <summary>
	/// Failure branch: disables every GirochinObj at once and plays Flower[0]. The chain resumes
	/// only when FlowerAnimaionEnd is called, not from this coroutine.
	/// </summary>
	private IEnumerator RescueNotClearAnime()
	{
		for (int i = 0; i < GirochinObj.Length; i++)
		{
			GirochinObj[i].enabled = false;
		}
		Flower[0].gameObject.SetActive(true);
		Flower[0].Play();
		yield return null;
	}

	/// <summary>
	/// Continues the failure branch by replacing Flower[0] with Flower[1] and showing 264. No code
	/// in this class calls it.
	/// </summary>
	public void FlowerAnimaionEnd()
	{
		Flower[0].gameObject.SetActive(false);
		Flower[1].gameObject.SetActive(true);
		Flower[1].Play();
		Singleton<NGUIManager>.Instance.TextDisp(264, 0);
	}

	/// <summary>
	/// Stops and replays Flower[1] so each call begins another playthrough.
	/// </summary>
	public void FlowerAnimaionLoop()
	{
		Flower[1].Stop();
		Flower[1].Play();
	}

	/// <summary>
	/// Gives EndBg[2] opaque black and enables every GirochinObj. It then moves GirochinObj[0] from
	/// its current local position to y = 0 over 0.3 s, keeping x and z, and hands off to one of two
	/// follow-up coroutines.
	/// </summary>
	private IEnumerator GirochinAnimation()
	{
		EndBg[2].color = new Color(0f, 0f, 0f, 1f);
		for (int i = 0; i < GirochinObj.Length; i++)
		{
			GirochinObj[i].enabled = true;
		}
		// These locals hide the pos and targetpos fields of the same names; the film position
		// arrays are not touched here.
		Vector3 pos = GirochinObj[0].transform.localPosition;
		Vector3 targetpos = pos;
		targetpos.y = 0f;
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interbal = 0.3f;
		while (diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			GirochinObj[0].transform.localPosition = Vector3.Lerp(pos, targetpos, diff / interbal);
			yield return null;
		}
		// RescueClearFlg was decided when OK was tapped; each branch runs as its own coroutine.
		if (RescueClearFlg)
		{
			StartCoroutine(RescueClearAnime());
		}
		else
		{
			StartCoroutine(RescueNotClearAnime());
		}
	}

	public void RescueTap(int prono)
	{
	}

	public void RescueNotTap(int prono)
	{
	}

	/// <summary>
	/// Stores prono as a string in slot colno, which must be 0–3 or an IndexOutOfRangeException is
	/// thrown, then rechecks the OK button. A second input for the same slot overwrites the first;
	/// RescueInput(2, 4) stores "4" in rescueclear[2].
	/// </summary>
	public void RescueInput(int colno, int prono)
	{
		rescueclear[colno] = prono.ToString();
		RescueCheck();
	}

	/// <summary>
	/// Enables the OK collider once every slot is non-empty but never disables it; that is left to
	/// RescueClear. With slots {"3", "", "2", "1"}, num is 3 and nothing changes.
	/// </summary>
	public void RescueCheck()
	{
		int num = 0;
		for (int i = 0; i < rescueclear.Length; i++)
		{
			if (rescueclear[i] != string.Empty)
			{
				num++;
			}
		}
		if (num == rescueclear.Length)
		{
			RescueButton[0].collider2D.enabled = true;
		}
	}

	/// <summary>
	/// Empties one slot and disables OK unconditionally, since at least one slot is now empty.
	/// </summary>
	public void RescueClear(int colno)
	{
		rescueclear[colno] = string.Empty;
		RescueButton[0].collider2D.enabled = false;
	}

	/// <summary>
	/// Counts positions where the input equals rescueanser, and only a match in all four sets
	/// RescueClearFlg. Input {"3","4","1","2"} matches two slots and leaves it false. The closing
	/// animation starts either way, so a wrong answer also proceeds, toward the failure ending.
	/// </summary>
	private void RescueOkBtnTap()
	{
		AudioController.Play("ボタン");
		int num = 0;
		for (int i = 0; i < rescueclear.Length; i++)
		{
			if (rescueclear[i] == rescueanser[i])
			{
				num++;
			}
		}
		if (num == rescueclear.Length)
		{
			RescueClearFlg = true;
		}
		StartCoroutine(RescueAnimationEnd());
	}

	/// <summary>
	/// Sets AIFaceObj[3] and PanelObj[5] to alpha 0, hides PanelObj[6], [7] and the puzzle, then
	/// raises WhiteBg over one second while the BGM category volume falls from 1 to 0. Hiding
	/// RescueQuestionObj also stops SlideAnime2 after its current pass. After WhiteBg is lowered,
	/// EndBg[3] is replaced by EndBg[1], PanelObj[5] and the face are brought in, and after one
	/// second the face is switched and 260 is shown.
	/// </summary>
	private IEnumerator RescueAnimationEnd()
	{
		AIFaceObj[3].color = new Color(1f, 1f, 1f, 0f);
		PanelObj[5].color = new Color(1f, 1f, 1f, 0f);
		PanelObj[6].gameObject.SetActive(false);
		PanelObj[7].gameObject.SetActive(false);
		RescueQuestionObj.SetActive(false);
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interbal = 1f;
		while (diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha0 = Mathf.Lerp(0f, 1f, diff / interbal);
			float vol = Mathf.Lerp(1f, 0f, diff / interbal);
			AudioController.GetCategory("BGM").Volume = vol;
			MyExtention.SetColor(WhiteBg, alpha0);
			yield return null;
		}
		AudioController.Stop("推理危険");
		// Volume is restored only after the track has stopped, so that track is not heard again at
		// full volume, while later sounds in the category are not left silent.
		AudioController.GetCategory("BGM").Volume = 1f;
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while (diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha0 = Mathf.Lerp(1f, 0f, diff / interbal);
			MyExtention.SetColor(WhiteBg, alpha0);
			yield return null;
		}
		EndBg[3].enabled = false;
		EndBg[1].gameObject.SetActive(true);
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while (diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha1 = Mathf.Lerp(0f, 1f, diff / interbal);
			MyExtention.SetColor(PanelObj[5], alpha1);
			MyExtention.SetColor(AIFaceObj[3], alpha1);
			yield return null;
		}
		yield return new WaitForSeconds(1f);
		TextName[1].text = "鷹峰 あい";
		AIFaceObj[3].enabled = false;
		AIFaceObj[1].enabled = true;
		Singleton<NGUIManager>.Instance.TextDisp(260, 1);
	}

	/// <summary>
	/// Brings PanelObj[8] in over one second, waits one second, then shows 261.
	/// </summary>
	private IEnumerator RescueAnimationEnd2()
	{
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interbal = 1f;
		while (diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha1 = Mathf.Lerp(0f, 1f, diff / interbal);
			MyExtention.SetColor(PanelObj[8], alpha1);
			yield return null;
		}
		yield return new WaitForSeconds(1f);
		Singleton<NGUIManager>.Instance.TextDisp(261, 0);
	}

	/// <summary>
	/// Brings PanelObj[9] in over one second, waits one second, then shows 263.
	/// </summary>
	private IEnumerator RescueAnimationEnd3()
	{
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interbal = 1f;
		while (diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha1 = Mathf.Lerp(0f, 1f, diff / interbal);
			MyExtention.SetColor(PanelObj[9], alpha1);
			yield return null;
		}
		yield return new WaitForSeconds(1f);
		Singleton<NGUIManager>.Instance.TextDisp(263, 1);
	}

	/// <summary>
	/// Sends MyFirstPos to every ProObj and, for indices 0–3 only, empties the slot and re-enables
	/// ColObj[i]'s collider. ColObj therefore needs an entry for each of those indices that ProObj
	/// reaches.
	/// </summary>
	private void RescueResetBtnTap()
	{
		AudioController.Play("ボタン");
		for (int i = 0; i < ProObj.Length; i++)
		{
			ProObj[i].SendMessage("MyFirstPos");
			if (i < rescueclear.Length)
			{
				rescueclear[i] = string.Empty;
				ColObj[i].collider2D.enabled = true;
			}
		}
	}

	/// <summary>
	/// Plays two sounds, activates RescueObj and slides RescueText from x -6.4 to 0 in one second,
	/// then waits one second. It then starts SlideAnime2, shows the puzzle and, one frame later,
	/// hides RescueObj. At the same point EndBg[1] is replaced by EndBg[3], a swap that
	/// RescueAnimationEnd reverses.
	/// </summary>
	private IEnumerator RescueAnimation()
	{
		AudioController.Play("推理スタート");
		AudioController.Play("推理危険");
		RescueObj.SetActive(true);
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interbal = 1f;
		while (diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float move = Mathf.Lerp(-6.4f, 0f, diff / interbal);
			RescueText.transform.localPosition = new Vector3(move, -2.15f, -0.01f);
			yield return null;
		}
		yield return new WaitForSeconds(interbal);
		StartCoroutine(SlideAnime2());
		RescueQuestionObj.SetActive(true);
		yield return null;
		RescueObj.SetActive(false);
		EndBg[1].gameObject.SetActive(false);
		EndBg[3].enabled = true;
	}

	/// <summary>
	/// One five-second pass moves FilmR, FilmC and FilmL [0] and [1] from their start x to their
	/// end x, for FilmC 0 to 0.05, which is 0.01 per second. The next pass snaps them back to the
	/// start.
	/// </summary>
	private IEnumerator SlideAnime()
	{
		for (int j = 0; j < targetcnt.Length; j++)
		{
			targetcnt[j]++;
			if (targetcnt[j] == targetcnt.Length)
			{
				targetcnt[j] = 0;
			}
		}
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interbal = 5f;
		while (diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float right = Mathf.Lerp(targetpos[0], targetpos[1], diff / interbal);
			float center = Mathf.Lerp(targetpos[2], targetpos[3], diff / interbal);
			float left = Mathf.Lerp(targetpos[4], targetpos[5], diff / interbal);
			FilmR[0].transform.localPosition = new Vector3(right, pos[0].y, 0f);
			FilmR[1].transform.localPosition = new Vector3(right, pos[1].y, 0f);
			FilmC[0].transform.localPosition = new Vector3(center, pos[0].y, 0f);
			FilmC[1].transform.localPosition = new Vector3(center, pos[1].y, 0f);
			FilmL[0].transform.localPosition = new Vector3(left, pos[0].y, 0f);
			FilmL[1].transform.localPosition = new Vector3(left, pos[1].y, 0f);
			yield return null;
		}
		// Checked only after a full pass. RescueAnimation hides RescueObj about two seconds in, so
		// when this coroutine is started at text 259 it stops after its first pass.
		if (RescueObj.activeSelf)
		{
			StartCoroutine(SlideAnime());
		}
	}

	/// <summary>
	/// Same as SlideAnime for film indices 2 and 3, repeating while RescueQuestionObj is active, so
	/// it runs for the whole puzzle. Once RescueAnimationEnd hides that object, the current pass
	/// finishes and no new one starts.
	/// </summary>
	private IEnumerator SlideAnime2()
	{
		for (int j = 0; j < targetcnt.Length; j++)
		{
			targetcnt[j]++;
			if (targetcnt[j] == targetcnt.Length)
			{
				targetcnt[j] = 0;
			}
		}
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interbal = 5f;
		while (diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float right = Mathf.Lerp(targetpos[0], targetpos[1], diff / interbal);
			float center = Mathf.Lerp(targetpos[2], targetpos[3], diff / interbal);
			float left = Mathf.Lerp(targetpos[4], targetpos[5], diff / interbal);
			FilmR[2].transform.localPosition = new Vector3(right, pos[2].y, 0f);
			FilmR[3].transform.localPosition = new Vector3(right, pos[3].y, 0f);
			FilmC[2].transform.localPosition = new Vector3(center, pos[2].y, 0f);
			FilmC[3].transform.localPosition = new Vector3(center, pos[3].y, 0f);
			FilmL[2].transform.localPosition = new Vector3(left, pos[2].y, 0f);
			FilmL[3].transform.localPosition = new Vector3(left, pos[3].y, 0f);
			yield return null;
		}
		if (RescueQuestionObj.activeSelf)
		{
			StartCoroutine(SlideAnime2());
		}
	}

	/// <summary>
	/// Lowers EndBg[2] over 0.2 s, waits 0.2 s and shows 258.
	/// </summary>
	private IEnumerator FeadOutBlack()
	{
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.2f;
		while (diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(1f, 0f, diff / interval);
			MyExtention.SetColor(EndBg[2], alpha);
			yield return null;
		}
		yield return new WaitForSeconds(interval);
		Singleton<NGUIManager>.Instance.TextDisp(258, 1);
	}

	/// <summary>
	/// Resets EndBg[2] to transparent black before enabling it so it rises from alpha 0, raises it
	/// over 0.2 s, waits 0.2 s and shows 257.
	/// </summary>
	private IEnumerator FeadInBlack()
	{
		EndBg[2].color = new Color(0f, 0f, 0f, 0f);
		EndBg[2].enabled = true;
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.2f;
		while (diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0f, 1f, diff / interval);
			MyExtention.SetColor(EndBg[2], alpha);
			yield return null;
		}
		yield return new WaitForSeconds(interval);
		Singleton<NGUIManager>.Instance.TextDisp(257);
	}

	/// <summary>
	/// Mirror of Flashback: WhiteBg is raised over 0.5 s, EndBg[2] is disabled while it is at full
	/// alpha, WhiteBg is lowered, then AIFaceObj[1] is replaced by [3] and 250 is shown.
	/// </summary>
	private IEnumerator FlashbackEnd()
	{
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.5f;
		while (diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0f, 1f, diff / interval);
			MyExtention.SetColor(WhiteBg, alpha);
			yield return null;
		}
		EndBg[2].enabled = false;
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while (diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(1f, 0f, diff / interval);
			MyExtention.SetColor(WhiteBg, alpha);
			yield return null;
		}
		yield return new WaitForSeconds(interval);
		AIFaceObj[1].enabled = false;
		AIFaceObj[3].enabled = true;
		Singleton<NGUIManager>.Instance.TextDisp(250, 1);
	}

	/// <summary>
	/// Raises WhiteBg over 0.5 s, enables EndBg[2] at full white, lowers WhiteBg, waits 0.5 s and
	/// shows 71 to start the flashback texts.
	/// </summary>
	private IEnumerator Flashback()
	{
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.5f;
		while (diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0f, 1f, diff / interval);
			MyExtention.SetColor(WhiteBg, alpha);
			yield return null;
		}
		EndBg[2].enabled = true;
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while (diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(1f, 0f, diff / interval);
			MyExtention.SetColor(WhiteBg, alpha);
			yield return null;
		}
		yield return new WaitForSeconds(interval);
		Singleton<NGUIManager>.Instance.TextDisp(71, 0, 2, 0, 1, 2, 1, "Left");
	}

	/// <summary>
	/// Activates KeyObj and moves it to x = 3.2 over 0.5 s, keeping y and z, waits 0.5 s, then
	/// shows 229.
	/// </summary>
	private IEnumerator KeyDisp()
	{
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.5f;
		KeyObj.SetActive(true);
		Vector3 pos = KeyObj.transform.localPosition;
		Vector3 targetpos = pos;
		targetpos.x = 3.2f;
		while (diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			KeyObj.transform.localPosition = Vector3.Lerp(pos, targetpos, diff / interval);
			yield return null;
		}
		yield return new WaitForSeconds(interval);
		Singleton<NGUIManager>.Instance.TextDisp(229, 1);
	}

	/// <summary>
	/// Fades ItemKeyObj from 1 to 0 and KeyBgObj from 0.7 to 0 over 0.5 s; at diff 0.25 they are
	/// 0.5 and 0.35. KeyObj is deactivated only after both reach 0, and 231 follows half a second
	/// later.
	/// </summary>
	private IEnumerator KeyUnDisp()
	{
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.5f;
		while (diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(1f, 0f, diff / interval);
			float alpha2 = Mathf.Lerp(0.7f, 0f, diff / interval);
			MyExtention.SetColor(ItemKeyObj, alpha);
			MyExtention.SetColor(KeyBgObj, alpha2);
			yield return null;
		}
		KeyObj.SetActive(false);
		yield return new WaitForSeconds(interval);
		Singleton<NGUIManager>.Instance.TextDisp(231, 2);
	}

	/// <summary>
	/// Reveals the intro panels in turn. PanelObj[0] slides to y = 0 over one second, [1] to x =
	/// -1.29 and [2] to x = -1.65 over 0.75 s each, [3] rises to y = 0.92 while fading in, and [4]
	/// scales from 0 to 1. There are sounds after [2] and [4] and pauses of about a second between
	/// steps. Then [0]–[4] fade out together and the later panels and faces are brought in before
	/// 225 is shown.
	/// </summary>
	private IEnumerator PanelDisp()
	{
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 1f;
		PanelObj[0].enabled = true;
		Vector3 pos = PanelObj[0].transform.localPosition;
		Vector3 targetpos = pos;
		targetpos.y = 0f;
		while (diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			PanelObj[0].transform.localPosition = Vector3.Lerp(pos, targetpos, diff / interval);
			yield return null;
		}
		yield return new WaitForSeconds(1f);
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		pos = PanelObj[1].transform.localPosition;
		targetpos = pos;
		targetpos.x = -1.29f;
		PanelObj[1].enabled = true;
		// This 0.75 stays in effect for the next five loops, up to the joint fade-out, until it is
		// set to 1 below.
		interval = 0.75f;
		while (diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			PanelObj[1].transform.localPosition = Vector3.Lerp(pos, targetpos, diff / interval);
			yield return null;
		}
		yield return new WaitForSeconds(0.75f);
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		pos = PanelObj[2].transform.localPosition;
		targetpos = pos;
		targetpos.x = -1.65f;
		PanelObj[2].enabled = true;
		while (diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			PanelObj[2].transform.localPosition = Vector3.Lerp(pos, targetpos, diff / interval);
			yield return null;
		}
		AudioController.Play("走る");
		yield return new WaitForSeconds(1f);
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		pos = PanelObj[3].transform.localPosition;
		targetpos = pos;
		targetpos.y = 0.92f;
		PanelObj[3].enabled = true;
		while (diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0f, 1f, diff / interval);
			MyExtention.SetColor(PanelObj[3], alpha);
			PanelObj[3].transform.localPosition = Vector3.Lerp(pos, targetpos, diff / interval);
			yield return null;
		}
		yield return new WaitForSeconds(1f);
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		// The first pass sets scale 0, so PanelObj[4] grows from nothing whatever scale it had
		// before.
		while (diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float scale = Mathf.Lerp(0f, 1f, diff / interval);
			PanelObj[4].transform.localScale = new Vector3(scale, scale, 1f);
			yield return null;
		}
		AudioController.Play("ロープ掴む");
		yield return new WaitForSeconds(1f);
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while (diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(1f, 0f, diff / interval);
			float alpha2 = Mathf.Lerp(0f, 1f, diff / interval);
			for (int i = 0; i < PanelObj.Length; i++)
			{
				if (i <= 4)
				{
					MyExtention.SetColor(PanelObj[i], alpha);
				}
			}
			yield return null;
		}
		yield return new WaitForSeconds(0.5f);
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		interval = 1f;
		while (diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha2 = Mathf.Lerp(0f, 1f, diff / interval);
			MyExtention.SetColor(PanelObj[5], alpha2);
			MyExtention.SetColor(AIFaceObj[0], alpha2);
			yield return null;
		}
		yield return new WaitForSeconds(1f);
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		interval = 0.75f;
		while (diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha2 = Mathf.Lerp(0f, 1f, diff / interval);
			MyExtention.SetColor(PanelObj[6], alpha2);
			MyExtention.SetColor(PanelObj[7], alpha2);
			MyExtention.SetColor(CriminalFaceObj[0], alpha2);
			MyExtention.SetColor(NicoFaceObj[0], alpha2);
			yield return null;
		}
		yield return new WaitForSeconds(1f);
		TextName[2].text = "犯人";
		Singleton<NGUIManager>.Instance.TextDisp(225, 1);
	}

	/// <summary>
	/// Hides EndBg[0] and DoorObj[1], then over 1.5 s crossfades St20FeadBG[1] out and EndBg[1] in;
	/// at diff 0.75 both are at 0.5. It then starts PanelDisp directly instead of going through a
	/// text.
	/// </summary>
	private IEnumerator EndBg1Disp()
	{
		EndBg[0].enabled = false;
		MyExtention.SetActive(DoorObj[1], false);
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interbal = 1.5f;
		while (diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha0 = Mathf.Lerp(1f, 0f, diff / interbal);
			float alpha = Mathf.Lerp(0f, 1f, diff / interbal);
			NGUIExtention.SetColor(St20FeadBG[1], alpha0);
			MyExtention.SetColor(EndBg[1], alpha);
			yield return null;
		}
		StartCoroutine(PanelDisp());
	}

	/// <summary>
	/// Runs alongside text 224 and shows no text itself; EndBg1Disp later fades the same sprite
	/// back out.
	/// </summary>
	private IEnumerator St20FeadBGFeadIn()
	{
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 1f;
		while (diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0f, 1f, diff / interval);
			NGUIExtention.SetColor(St20FeadBG[1], alpha);
			yield return null;
		}
	}

	/// <summary>
	/// Fades St20FeadBG[0] out over 0.5 s, then disables its collider and shows 216.
	/// </summary>
	private IEnumerator St20FeadBGFeadOut()
	{
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.5f;
		while (diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(1f, 0f, diff / interval);
			NGUIExtention.SetColor(St20FeadBG[0], alpha);
			yield return null;
		}
		St20FeadBG[0].collider2D.enabled = false;
		Singleton<NGUIManager>.Instance.TextDisp(216, 1, 0, 2);
	}

	/// <summary>
	/// Half-second pause between text 222 closing and the door change.
	/// </summary>
	private IEnumerator DoorCloseTapWait()
	{
		yield return new WaitForSeconds(0.5f);
		DoorCloseTap();
	}

	/// <summary>
	/// One-second pause after the door change before text 223.
	/// </summary>
	private IEnumerator DoorOpenTapWait()
	{
		yield return new WaitForSeconds(1f);
		Singleton<NGUIManager>.Instance.TextDisp(223, 1);
	}

	/// <summary>
	/// Deactivates DoorObj[0], activates DoorObj[1], plays a door sound and schedules text 223. In
	/// this class it is called by DoorCloseTapWait after text 222.
	/// </summary>
	public override void DoorCloseTap()
	{
		MyExtention.SetActive(DoorObj[0], false);
		MyExtention.SetActive(DoorObj[1], true);
		AudioController.Play("ドア開く");
		StartCoroutine(DoorOpenTapWait());
	}
}
