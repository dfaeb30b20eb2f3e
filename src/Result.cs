/*
 * Plays the ending sequence chosen by the "AllClear" PlayerPrefs value, then shows a logo, buttons
 * and a closing popup. AnimationNo selects the step: AnimationEnd records it and starts
 * BlackBGFead, which fades to black, swaps the active objects in AnnimationChange, fades back and
 * calls AnnimationStart to play that step. Dialogue runs separately through TextStart and
 * TextDisp, which walk TextCnt through Linetext and hand control back to the animations at fixed
 * indices. The public entry points TrueTextStart, TrueAnime2End, TrueTextEnd and ShootStart move
 * the sequence on from outside. LogoFead ends both routes.
 */
using UnityEngine;
using System.Collections;

public class Result : MonoBehaviour
{
	bool ScreenFlg;

	[SerializeField]
	private UISprite FeadOutBG;
	[SerializeField]
	private GameObject ReviewPopUp;
	[SerializeField]
	private GameObject BadPopUp;
	[SerializeField]
	private SpriteRenderer BlackBG;
	[SerializeField]
	private Animation[] Normal;
	[SerializeField]
	private UILabel BG2Text;
	[SerializeField]
	private Animation[] True;
	[SerializeField]
	private Animation[] Bad;
	[SerializeField]
	private SpriteRenderer Bad3BG;
	[SerializeField]
	private SpriteRenderer[] Logo;
	[SerializeField]
	private UI2DSprite[] Btn;

	public UILabel Text;
	public UISprite TextBG;
	public int TextCnt = 18;
	int AnimationNo;
	bool normaltext;
	private string reviewfin = string.Empty;
	private string resulttype = string.Empty;
	private string adenable = string.Empty;
	private string interstitialmode_ = string.Empty;
	private string AllClear = string.Empty;

	void Awake()
	{
		adenable = PlayerPrefs.GetString("adenable", "adon");
		string mode = PlayerPrefs.GetString("interstitialmode", string.Empty);
		// The stored mode is a comma-separated list, and only its first field is kept; with no
		// comma the mode stays empty and OnApplicationPause shows no interstitial.
		if (mode.IndexOf(",") >= 0)
		{
			string[] _strs;
			_strs = mode.Split(',');
			this.interstitialmode_ = _strs[0]; //nend or goodad or none
		}
	}

	/// <summary>
	/// Lines past 20 split by route: 21 to 28 follow the branch where AllClear isn't "True", and 29
	/// to 54 are reached through TrueTextStart. TextDisp checks against these indices, so inserting
	/// a line shifts every branch.
	/// </summary>
	string[] Linetext = new string[]
	{
		"「艦長！見張りより報告！」",
		"「小型ボートが１艇」",
		"「9時の方向、軍艦島より出港したとのことです！」",
		"『何…!?』",
		"『搭乗者は何者か?』",
		"「それが…詳細不明」",
		"「おそらく民間用のボートであり」",
		"「何者か分からないとのことです！」",
		"『あの島にいた感染者の生き残りか？』",
		"「その可能性が高いかと…」",
		"『…』",
		"『…、…撃て』",
		"「は！?」",
		"『ボートを破壊し沈めるのだ』",
		"『隔離した軍艦島から出て来たのなら』",
		"『病原体キャリアーの可能性が極めて高い』",
		"『万が一にも日本本土の感染拡大に』",
		"『つながることがあってはならん！』",
		"『ここが水際である！』",
		"『可能性は排除されねばならない！』",
		"『撃て！！』",
		"「ハッ!」",
		"ドォオオ・・・ン!!",
		"ドゴォオオン!!!",
		"「艦長…」",
		"「ボートへの着弾と沈没を確認しました!」",
		"『よろしい』",
		"『必要な犠牲だったのだ』",
		"『必要な、な…』",

		//通常終了
		"「艦長！通信室より報告！」",
		"「先程ボートの搭乗者と思しき人物より」",
		"「無線がありました！」",
		"『何！？』",
		"『で何と言っている!?』",
		"「ハッ！自分はウイルスの抗体をもっており、」",
		"「それを元に血清剤が作れること」",
		"「自らを保護し日本本土へ至急」",
		"「送り届けて欲しい旨を申しておりました！」",
		"『本当か！?』",
		"『感染者の自暴自棄による嘘ではあるまいな!?』",
		"「ハッ！前回の隔離移送から」",
		"「6日を経過していること」",
		"「陰性の検査結果も所持とのことなので」",
		"「一先ず確保してみることが賢明かと…」",
		"『…分かった。』",

		//True分岐終了
		"『総員！配置につけ！』",
		"『この艦は今からボートの確保に向かう！』",
		"『各員感染の危険に十分注意せよ！』",
		
		"「ハッ!」",
		
		//True エンド
		
		"ハァハァ",
		"「おーい！もう少しだ！がんばれ！』",
		
		"ン！ググググ…！",
		"「がんばれ！いいぞ！」",
		
		"「よし！確保ー！確保」",
		"「引き上げてくれーっ！！」",
	};

	// Use this for initialization
	void Start()
	{
		//バナー表示
		if (Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerShow("上段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
		}		

		// A missing key counts as "Bad"; any value other than "True" takes the non-clear route and
		// log entry.
		AllClear = PlayerPrefs.GetString("AllClear", "Bad");
		//theゲームのクリアフラグ
		if (this.AllClear == "True")
		{
			ActTransmission.PostData[] postData = new ActTransmission.PostData[]{
				new ActTransmission.PostData("true", this.AllClear)
			};
			StartCoroutine(ActTransmission.DataTransmission.LogToServer(false, postData));
		}
		else
		{
			ActTransmission.PostData[] postData = new ActTransmission.PostData[]{
				new ActTransmission.PostData("bad", this.AllClear)
			};
			StartCoroutine(ActTransmission.DataTransmission.LogToServer(false, postData));
		}
		StartCoroutine(FeadOut());//黒から始まる演出
	}

	//演出用ブラックBG
	IEnumerator FeadIn(string SeceneName)
	{
		FeadOutBG.color = new Color(0, 0, 0, 0);

		FeadOutBG.SetActive(true);

		//補間の開始時刻
		float starttime = Time.timeSinceLevelLoad;
		float dif = Time.timeSinceLevelLoad - starttime;
		float interbal = 0.5f;//0.5秒

		while (dif <= interbal)
		{
			dif = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0, 1, dif / interbal);
			FeadOutBG.SetColor(alpha);
			yield return null;
		}
		Application.LoadLevel(SeceneName);
	}

	//BGテキスト表示時
	IEnumerator BG2AnimationStart()
	{
		//補間の開始時刻
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interbal = 1f;//1秒

		//まず表示する
		while (diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0, 1, diff / interbal);
			
			BG2Text.SetColor(alpha);

			yield return null;
		}

		//2秒表示をキープ
		yield return new WaitForSeconds(2);

		//徐々に非表示を開始

		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;

		while (diff <= interbal)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(1, 0, diff / interbal);

			BG2Text.SetColor(alpha);
			
			yield return null;
		}
		AnimationEnd(3);
	}
	
	//信頼で台詞表示開始
	public void TrueTextStart()
	{
		// Jumping straight to 29 means TextDisp next sees 30, so the TextCnt == 29 check that ends
		// the other route is never hit here.
		TextCnt = 29;

		TextStart(TextCnt);
	}

	//信頼のtrue2アニメ終了
	public void TrueAnime2End()
	{
		// Step 5 swaps True[0] for True[1] and then resumes the text at the current TextCnt, which
		// is 49 after TextDisp stopped there.
		AnimationNo = 5;
		AnimationEnd(AnimationNo);
	}

	//信頼で台詞表示終了
	public void TrueTextEnd()
	{
		TextCnt = 53;
		
		TextStart(TextCnt);
	}


	public void TextStart(int No)
	{
		//テキスト表示ONに
		if (!Text.gameObject.activeSelf)
		{
			Text.gameObject.SetActive(true);
		}

		//テキストの文字数で、表示時間を変化	
		float TextTimer = (Linetext[TextCnt].Length * 0.2f);
		if (Linetext[TextCnt].Length < 10)
		{
			TextTimer += 0.5f;
			if (Linetext[TextCnt].Length < 6)
			{
				TextTimer += 0.5f;
			}
		}

		if (TextCnt == 11)
		{
			TextBG.gameObject.SetActive(true);
		}
				
		//フィルムがバーン終わったら消す
		if (TextCnt == 12)
		{
			TextBG.gameObject.SetActive(false);
		}
		

		///////テキスト表示
		Text.text = Linetext[TextCnt];
		
		StartCoroutine(TextDisp(TextCnt, TextTimer));
	}

	IEnumerator TextDisp(int textno, float time)
	{
		//待機
		yield return new WaitForSeconds(time);

		//次の台詞へ
		textno++;
		TextCnt = textno;

		//信頼はTrue１へ移動
		if (!normaltext && TextCnt == 21)
		{
			normaltext = true;

			//クリアと届かないで遷移が分かる
			if (AllClear == "True")
			{
				//信頼クリアの時
				Text.gameObject.SetActive(false);
				True[0].Play("True1");
			}
			else
			{
				//艦長ボロボロの時
				Text.gameObject.SetActive(false);
			    AnimationEnd(7);
			}
			yield break;
		}
		if (TextCnt == 24)
		{
			AnimationEnd(9);
			Text.gameObject.SetActive(false);
			yield break;
		}
		if (TextCnt == 29)
		{
			AnimationEnd(10);
			Text.gameObject.SetActive(false);
			yield break;
		}
		if (TextCnt == 49)
		{
			True[0].Play("True2");
			Text.gameObject.SetActive(false);
			yield break;
		}
		// At 50 the second true animation starts, but the dialogue keeps running.
		if (TextCnt == 50)
		{
			True[1].Play();
		}
		// The rescue dialogue pauses at 53 until TrueTextEnd restarts it there; it then runs on to
		// 55, one past the last line, which ends it with Logo[0].
		if (TextCnt == 53)
		{
			yield break;
		}
	
		if (TextCnt == 55)
		{
			StartCoroutine(LogoFeadWait(0));
			Text.gameObject.SetActive(false);
			yield break;
		}
		TextStart(TextCnt);
	}

	/// <summary>
	/// アニメーション開始
	/// </summary>
	void AnnimationStart()
	{
		// Steps 0 and 1 play Normal[0] and Normal[1]; FeadOut starts step 0 without
		// AnnimationChange, since AnimationNo begins at 0.
		if (AnimationNo <= 1)
		{
			Normal[AnimationNo].Play();
		}

		if (AnimationNo == 2)
		{
			// Step 2 has no animation; the fading caption ends by calling AnimationEnd(3) itself.
			StartCoroutine(BG2AnimationStart());
		}
		if (AnimationNo == 3)
		{
			Normal[AnimationNo].Play();
		}

		if (AnimationNo == 4)
		{
			if (AllClear == "True")
			{
				AudioController.Play("艦内");
				True[0].Play();
			}
			else
			{
				AudioController.Play("艦内");
				Bad[0].Play();
			}
		}

		if (AnimationNo == 5)
		{
			TextStart(TextCnt);
		}

		if (AnimationNo == 7)
		{
			Bad[1].Play();
		}

		if (AnimationNo == 8)
		{
			AudioController.Play("ゴゴゴ");
			Bad[2].Play();
			TextStart(TextCnt);
		}

		if (AnimationNo == 9)
		{
			TextStart(TextCnt);
		}
	}

	/// <summary>
	/// アニメーション終了
	/// </summary>
	public void AnimationEnd(int No)
	{
		AnimationNo = No;
		Debug.Log("アニメーション終了 ==" + AnimationNo);

		//船沈みの時は攻撃テキストOff
		if (AnimationNo == 8)
		{
			Text.gameObject.SetActive(false);
		}

		//最後の漂流のフェードは特殊
		if (AnimationNo == 10)
		{
			// Step 10 skips the black fade and goes straight to Logo[1] over Bad3BG.
			Bad3BG.enabled = true;
			StartCoroutine(LogoFeadWait(1));
		}
		else
		{
			//ここからやる
			StartCoroutine(BlackBGFead());
		}
	}

	//演出用ブラックBG
	IEnumerator BlackBGFead()
	{

		BlackBG.color = new Color(0, 0, 0, 0);

		//補間の開始時刻
		float starttime = Time.timeSinceLevelLoad;
		float dif = Time.timeSinceLevelLoad - starttime;
		float interbal = 1f;

		while (dif <= interbal)
		{
			dif = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0, 1, dif / interbal);
			BlackBG.SetColor(alpha); 
			yield return null;
		}

		AnnimationChange();

		//検挙の時に、ひと台詞だけ前に表示
		if (AnimationNo == 7)
		{			
			// Shows line TextCnt for one second while the screen is black and advances past it, so
			// the next TextStart begins at the following line.
			Text.text = Linetext[TextCnt];
			TextCnt++;
			Text.gameObject.SetActive(true);

			//1秒表示させる
			yield return new WaitForSeconds(1);

			Text.gameObject.SetActive(false);
		}
		// Each fade takes 1 s, with a 0.25 s pause at full black after the swap is done.
		yield return new WaitForSeconds(0.25f);


		starttime = Time.timeSinceLevelLoad;
		dif = Time.timeSinceLevelLoad - starttime;
		
		while (dif <= interbal)
		{
			dif = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(1, 0, dif / interbal);

			BlackBG.SetColor(alpha);
			yield return null;
		}

		AnnimationStart();
	}

	/// アニメーション切り替え
	void AnnimationChange()
	{
		Debug.Log("アニメーション切り替え ==" + AnimationNo);
		// For steps 1 to 3 this hides Normal[n-1] and activates Normal[n]; for example, step 2
		// stops Normal[1] and shows Normal[2].
		if (AnimationNo <= 3)
		{
			Normal[AnimationNo - 1].Stop();
			Normal[AnimationNo - 1].gameObject.SetActive(false);
			Normal[AnimationNo].gameObject.SetActive(true);
		}
		if (AnimationNo == 4)
		{
			Normal[3].Stop();
			Normal[3].gameObject.SetActive(false);
			if (AllClear == "True")
			{
				True[0].gameObject.SetActive(true);
			}
			else
			{
				Bad[0].gameObject.SetActive(true);
			}
		}

		//信頼True
		if (AnimationNo == 5)
		{
			AudioController.Stop("艦内");
			True[0].Stop();
			True[0].gameObject.SetActive(false);
			True[1].gameObject.SetActive(true);
		}

		if (AnimationNo == 7)
		{
			AudioController.Stop("艦内");
			Bad[0].Stop();
			Bad[0].gameObject.SetActive(false);
			Bad[1].gameObject.SetActive(true);
		}

		if (AnimationNo == 8)
		{
			Bad[1].Stop();
			Bad[1].gameObject.SetActive(false);
			Bad[2].gameObject.SetActive(true);
		}

		if (AnimationNo == 9)
		{
			AudioController.Play("艦内");
			Bad[2].Stop();
			Bad[2].gameObject.SetActive(false);
			Bad[3].gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// 撃つ台詞を表示
	/// </summary>
	public void ShootStart()
	{
		Text.text = Linetext[TextCnt];
		// Advances TextCnt past the shown line without starting TextDisp, so the text stays until
		// AnimationEnd(8) hides it.
		TextCnt++;
		Text.gameObject.SetActive(true);
	}
	

	IEnumerator FeadOut()
	{
		yield return null;
		//補間の開始時刻
		float starttime = Time.timeSinceLevelLoad;
		float dif = Time.timeSinceLevelLoad - starttime;
		float interbal = 1f;//1秒

		while (dif <= interbal)
		{
			dif = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(1, 0, dif / interbal);
			FeadOutBG.SetColor(alpha);
			yield return null;
		}
		
		// After the 1 s fade from black, the overlay is turned off and step 0 starts.
		FeadOutBG.SetActive(false);

		AnnimationStart();
	}

	IEnumerator LogoFeadWait(int no)
	{
		yield return new WaitForSeconds(0.25f);

		StartCoroutine(LogoFead(no));
	}


	IEnumerator LogoFead(int No)
	{
		float starttime = Time.timeSinceLevelLoad;
		float dif = Time.timeSinceLevelLoad - starttime;
		float interbal = 2f;//2秒

		while (dif <= interbal)
		{
			dif = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0, 1, dif / interbal);
			Logo[No].SetColor(alpha); 
			Btn[0].color = new Color(1, 1, 1, alpha);
			Btn[1].color = new Color(1, 1, 1, alpha);
			Btn[2].color = new Color(1, 1, 1, alpha);
			yield return null;
		}

		yield return new WaitForSeconds(0.25f);
		
		// Button colliders are enabled only after the 2 s fade and a 0.25 s pause, so the buttons
		// can't be pressed while they are still appearing.
		for (var i = 0; i < Btn.Length; i++)
		{
			Btn[i].GetComponent<Collider2D>().enabled = true;
		}

		if (AllClear == "True")
		{
			ReviewPopUpDisp();
		}
		else
		{
			PopupDisp();
		}
	}

	public void PopupDisp()
	{
		BadPopUp.SetActive(true);
	}

	public void PopupUnDisp()
	{
		AudioController.Play("ボタン");
		BadPopUp.SetActive(false);
	}
	
	public void ReviewPopUpDisp()
	{
		ReviewPopUp.SetActive(true);
	}

	public void ReviewPopUpUnDisp()
	{
		AudioController.Play("ボタン");
		ReviewPopUp.SetActive(false);
	}

	public void SceneChange(string scene_name)
	{
		// FeadIn fades the overlay from clear to black in 0.5 s before loading the named scene.
		StartCoroutine(FeadIn(scene_name));
	}

	public void ReviewPush()
	{
		AudioController.Play("ボタン");

		PlayerPrefs.SetString("ReviewFin", "Fin");

		string reviewurl = PlayerPrefs.GetString("reviewurl");
		Application.OpenURL(reviewurl);
	}

	public void BtnTweetPush()
	{
		AudioController.Play("ボタン");
	}

	public void BtnLinePush()
	{
		AudioController.Play("ボタン");
		string lineurl = PlayerPrefs.GetString("lineurl", string.Empty);

		string content = "『謎解き探偵』→" + lineurl;

		// The text, with the stored link appended, is URL-escaped so it can go in the query string
		// of the share link.
		string LineLink = "http://line.me/R/msg/text/?" + WWW.EscapeURL(content);
		Application.OpenURL(LineLink);
	}

	/// <summary>
	/// アプリケーションが中断または再開したときに呼ばれます
	/// </summary>
	/// <param name="Pause"> trueなら中断 </param>
	void OnApplicationPause(bool Pause)
	{
		//アプリが再開された時
		if (!Pause && (Singleton<AdManager>.Instance != null))
		{
			// Interstitials are shown only on resume, only when ads are enabled, and only for the
			// two mode names checked below.
			if (this.adenable == "adon")
			{
				if (this.interstitialmode_ == "nend")
				{
					//nendインタ
					Singleton<AdManager>.Instance.NendInterstitialShow();
				}
				if (this.interstitialmode_ == "goodad")
				{
					Singleton<AdManager>.Instance.GoodAdShow();
				}
			}
		}
	}
}
