/*
 * Runs a final stage where a square cycles through four colours, and the colour index cnt, which
 * every door handler reads, decides how the stage ends. DoorTenkeyTap steps cnt and recolours the
 * square. DoorCloseTap either starts a door crossfade (index 2) or swaps in the second door
 * object. DoorOpenTap starts one of three other ending coroutines. Each ending activates
 * FeadCollider, runs a fade or a pause, hides both banners, may show the rectangle ad, and then
 * calls RectangleDisp.
 */
using UnityEngine;

/// <summary>
/// GM final.
/// </summary>
public class GM_St21 : GM_Base
{
	/// <summary>
	/// The squre.
	/// </summary>
	[SerializeField]
	private SpriteRenderer Squre;
	
	/// <summary>
	/// The doorclose.
	/// </summary>
	[SerializeField]
	private SpriteRenderer doorclose;

	/// <summary>
	/// The dooropen.
	/// </summary>
	[SerializeField]
	private SpriteRenderer dooropen;

	/// <summary>
	/// The cnt.
	/// </summary>
	private int cnt;

	/// <summary>
	/// The squre color.
	/// </summary>
	private Color[] SqureColor = new Color[]{
		new Color(1f,1f,1f,1f),
		new Color(0f,0f,0f,1f),
		new Color(1f,0f,0f,1f),
		new Color(0f,0f,1f,1f)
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
	}

	/// <summary>
	/// Texts the un disp.
	/// </summary>
	/// <param name="OldTextNo">Old text no.</param>
	public override void TextUnDisp(int OldTextNo)
	{

	}

	/// <summary>
	/// Doors the tenkey tap.
	/// </summary>
	public override void DoorTenkeyTap()
	{
		// Advances the colour index and wraps it: from 3, cnt becomes 4, which equals
		// SqureColor.Length, so it resets to 0 (white).
		cnt ++;
		if(cnt == SqureColor.Length)
		{
			cnt = 0;
		}
		Squre.color = SqureColor[cnt];
	}
	
		
	/// <summary>
	/// Doors the close tap.
	/// </summary>
	public override void DoorCloseTap()
	{
		// The square's 2D collider is switched off on both branches, before the outcome is chosen.
		this.Squre.collider2D.enabled = false;
		// Only index 2 (red) leads to the crossfade ending; any other index shows DoorObj[1] in
		// place of DoorObj[0].
		if(cnt == 2)
		{
			StartCoroutine(StageClear3());
		}
		else
		{
			DoorObj[0].SetActive(false);
			DoorObj[1].SetActive(true);
			AudioController.Play("ドア開く");
		}
	}

	/// <summary>
	/// Ddoors the open tap.
	/// </summary>
	public override void DoorOpenTap()
	{
		// Index 2 has no branch here, so with red selected an open tap does nothing; 0, 1 and 3
		// each start a different ending.
		if(cnt == 0)
		{
			StartCoroutine(StageClear1());
		}
		else if(cnt == 1)
		{
			StartCoroutine(StageClear2());
		}
		else if(cnt == 3)
		{
			StartCoroutine(StageClear4());
		}
	}

	/// <summary>
	/// Stages the clear1.
	/// </summary>
	/// <returns>The clear1.</returns>
	private System.Collections.IEnumerator StageClear1()
	{
		FeadCollider.SetActive(true);
		FeadBG.SetActive(true);
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 1.5f;
		// diff starts at 0 and is re-measured every frame. Mathf.Lerp clamps t to 1, so the last
		// pass sets full alpha even when diff overshoots 1.5; at diff 0.75 the alpha is 0.5.
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0.0f,1.0f,diff / interval);
			FeadBG.SetColor(alpha);
			yield return null;
		}
		yield return new WaitForSeconds(0.4f);
		if(Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerHide("上段バナー");
			Singleton<AdManager>.Instance.BannerHide("下段バナー");
			// A missing adenable key defaults to adon, so the rectangle is shown unless another
			// value was stored; the banners are hidden either way.
			if(PlayerPrefs.GetString("adenable","adon") == "adon")
			{
				Singleton<AdManager>.Instance.RectangleShow("クリア");
			}
		}
		yield return new WaitForSeconds(0.2f);
		// Runs whether or not an AdManager instance exists.
		Singleton<NGUIManager>.Instance.RectangleDisp();
		FeadBG.SetActive(false);
	}

	/// <summary>
	/// Stages the clear2.
	/// </summary>
	/// <returns>The clear2.</returns>
	private System.Collections.IEnumerator StageClear2()
	{
		FeadCollider.SetActive(true);
		FeadBG.SetActive(true);
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 1.5f;
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			// Same timing as StageClear1 but it ends at half opacity: at diff 0.75 the alpha is
			// 0.25, and the last frame gives 0.5.
			float alpha = Mathf.Lerp(0.0f,0.5f,diff / interval);
			FeadBG.SetColor(alpha);
			yield return null;
		}
		yield return new WaitForSeconds(0.2f);
		if(Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerHide("上段バナー");
			Singleton<AdManager>.Instance.BannerHide("下段バナー");
			if(PlayerPrefs.GetString("adenable","adon") == "adon")
			{
				Singleton<AdManager>.Instance.RectangleShow("クリア");
			}
		}
		yield return new WaitForSeconds(0.2f);
		Singleton<NGUIManager>.Instance.RectangleDisp();
		FeadBG.SetActive(false);
	}


	/// <summary>
	/// Stages the clear3.
	/// </summary>
	/// <returns>The clear3.</returns>
	private System.Collections.IEnumerator StageClear3()
	{
	FeadCollider.SetActive(true);
		// The open-door sprite is made fully transparent before it is activated, so it starts
		// invisible and fades in.
		dooropen.color = new Color(1.0f,1.0f,1.0f,0.0f);
		dooropen.gameObject.SetActive(true);
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 1.5f;
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			// The two alphas always sum to 1, so the open door fades in as the closed one fades
			// out; at diff 0.75 both are 0.5.
			float alpha0 = Mathf.Lerp(0.0f,1.0f,diff / interval);
			float alpha1 = Mathf.Lerp(1.0f,0.0f,diff / interval);	

			dooropen.SetColor(alpha0);
			doorclose.SetColor(alpha1);

			yield return null;
		}
		yield return new WaitForSeconds(0.2f);
		if(Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerHide("上段バナー");
			Singleton<AdManager>.Instance.BannerHide("下段バナー");
			if(PlayerPrefs.GetString("adenable","adon") == "adon")
			{
				Singleton<AdManager>.Instance.RectangleShow("クリア");
			}
		}
		yield return new WaitForSeconds(0.2f);
		Singleton<NGUIManager>.Instance.RectangleDisp();
		FeadBG.SetActive(false);
	}


	/// <summary>
	/// Stages the clear4.
	/// </summary>
	/// <returns>The clear4.</returns>

	private System.Collections.IEnumerator StageClear4()
	{
		FeadCollider.SetActive(true);
		// This ending has no fade, only a fixed 1.8 second pause before the ad steps.
		yield return new WaitForSeconds(1.8f);
		if(Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerHide("上段バナー");
			Singleton<AdManager>.Instance.BannerHide("下段バナー");
			if(PlayerPrefs.GetString("adenable","adon") == "adon")
			{
				Singleton<AdManager>.Instance.RectangleShow("クリア");
			}
		}
		// Unlike the other endings, there is no wait between the ad calls and RectangleDisp.
		Singleton<NGUIManager>.Instance.RectangleDisp();
	}

}
