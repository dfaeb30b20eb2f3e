/*
 * Loads a stage hint page into a web view and shows or hides it over the game, together with an ad
 * banner and a blocking collider. HintShow turns a UI anchor into a top margin and calls HintView,
 * which creates the view on first use and loads the URL only while isinit is false.
 * SetVisibilityOn does nothing before that load has started; it hides a banner, posts a log
 * request and shows the view. SetVisibilityOff undoes the banner, collider and view changes.
 */
using UnityEngine;
using System.Collections;

//webviewObject　のあるオブジェクトに貼り付けてください。
[RequireComponent(typeof(WebViewObject))]
public class AdWebViewHint : MonoBehaviour {
	private string UrlMenu;
	private WebViewObject webViewObjectHint;

	private int height;

	private NGUIManager UI;

	/// <summary>
	/// ヒントを押してもステージが戻らないようにするためのオブジェクト
	/// </summary>
	[SerializeField]
	private GameObject HintCollider;

	//infoを押した時にも有効にならないように
	[SerializeField]
	private GameObject Info;

	//画面が表示されるまで他を見えなくするため。
	private bool isinit = false;

	void Start()
	{
		UI =  GameObject.Find("UI Root").GetComponent<NGUIManager>();
		
		// The collider is looked up by tag here, replacing any value set in the Inspector, and
		// stays hidden until the hint is shown.
		HintCollider = GameObject.FindGameObjectWithTag("HintCollider");

		HintCollider.SetActive(false);
	}

	// ステージ用読み込みメソッド
	public void HintShow(int StNo, Transform pos = null , Camera uicame = null)
	{
		if(pos != null && uicame != null){
			// WorldToScreenPoint measures y from the bottom, so this is the distance from the top
			// edge: with a 1280-pixel screen and the anchor at y 900 the margin is 380. Without
			// both arguments the margin is 0.
			height = Screen.height - (int)uicame.WorldToScreenPoint(pos.position).y;
		}
		else{
			height =  0;
		}

		HintView(StNo);
	}
	

	//HTML読み込み
	public void HintView(int StageNo){
		// The web view object is created once; a later call keeps the view already loaded.
		if(webViewObjectHint == null){
			webViewObjectHint = new GameObject("webViewObjectHint").AddComponent<WebViewObject>();
		}

		// isinit turns true as soon as the load starts, so only the first stage number passed in
		// is ever loaded.
		if (webViewObjectHint != null && isinit == false) {
			try {
				string Url =
					ServerExamination.BaseURL 
						+"/hint.php" 
						+ "?os=" + "android" 
						+ "&stage=" + StageNo 
						+ "&adenable=" + PlayerPrefs.GetString("adenable", "adon");
				
				webViewObjectHint.Init((msg) => {
					Debug.Log(string.Format("CallFromJS[{0}]", msg));
				});
				
				webViewObjectHint.LoadURLWithData(Url);

				try{
					isinit = true;

					webViewObjectHint.SetMargins(0, height, 0, 0);
				}catch(System.Exception){}
			
			} catch (System.Exception e) {
				Debug.LogWarning("エラー : "+e.Message);
			}
		}
	}


	/// <summary>
	/// 透明度設定
	/// </summary>
	public void SetVisibilityOn() {

		if(isinit == false) return;

		//広告があれば広告を消す
		if(Singleton<AdManager>.Instance != null && Singleton<NGUIManager>.Instance != null && UI != null)
		{
			if(UI.gimmic_up_flg || UI.gimmic_item_up_flg)
				Singleton<AdManager>.Instance.BannerHide("アップ画面バナー");
			else
				Singleton<AdManager>.Instance.BannerHide("下段バナー");
		}

		StartCoroutine(logToServer());
		
			HintCollider.SetActive(true);

		webViewObjectHint.SetVisibility(true);
	}

	/// <summary>
	/// 透明度設定
	/// </summary>
	public void SetVisibilityOff() {
		
		//広告があれば広告を表示する
		if(Singleton<AdManager>.Instance != null && Singleton<NGUIManager>.Instance != null && UI != null)
		{
			if(UI.gimmic_up_flg || UI.gimmic_item_up_flg)
				Singleton<AdManager>.Instance.BannerShow("アップ画面バナー");
			else
				Singleton<AdManager>.Instance.BannerShow("下段バナー");
		}

		HintCollider.SetActive(false);

		webViewObjectHint.SetVisibility(false);
	}

	/// <summary>
	/// ログサーバに通信する
	/// </summary>
	private IEnumerator logToServer()
	{

		WWWForm form = new WWWForm();
		// Posts the stored hash and os 1; the coroutine only waits for the request to finish.
		form.AddField("hash", PlayerPrefs.GetString("hash"),System.Text.Encoding.UTF8);
		form.AddField("os", 1);
		
		string url = 
			ServerExamination.BaseURL
				+"hint_update.php";
		
		using(var www = new WWW(url,form)){
			yield return www;
			
			try{
				
			}catch(System.Exception e){
				Debug.LogWarning("エラー : "+e.Message);
			}
		}


	}
}
