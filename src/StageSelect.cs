/*
 * Runs the stage select screen. On start it shows the bottom banner, fades a cover sprite from
 * opaque to clear and loops a film-strip animation. On input it slides the stage list between two
 * positions, or fades the cover back in and loads another scene. ScreenFlg lets only the first
 * scene request through, and resuming the app shows an interstitial ad.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ステージセレクトで使用する
/// </summary>
public class StageSelect : MonoBehaviour
{
    //ダブルタップ対策
    private bool ScreenFlg = false;

    [SerializeField]
    //フェード用背景
    private GameObject Fead;

    //フェード用背景
    [SerializeField]
    private UISprite FeadOutBG;

    /// <summary>
    /// 下部アングル
    /// </summary>
    [SerializeField]
    private UIAnchor Toolbar_B;

    //ステージ物体
    [SerializeField]
    private GameObject Stage;

    //ボタン
    [SerializeField]
    private GameObject RightBtn;

    [SerializeField]
    private GameObject LeftBtn;

    [SerializeField]
    private GameObject MoveBG;

    //フィルム
    [SerializeField]
    private GameObject[] FilmR;

    [SerializeField]
    private GameObject[] FilmC;

    [SerializeField]
    private GameObject[] FilmL;

    //フィルムアニメーション用　初期位置
    private Vector3[] pos = new Vector3[2];

    private int[] targetpos = { -640, -320, 0, 320, 640, 960 };

    /// <summary>
    /// Each pass of Anime adds 1 to every entry and wraps 6 to 0, so {3,4,1,2,5,0} becomes
    /// {4,5,2,3,0,1}.
    /// </summary>
    private int[] targetcnt = { 3, 4, 1, 2, 5, 0 };

    private void Awake()
    {
        // The bottom toolbar sits 100 pixels up plus the saved toolpos offset, which is 0 if none
        // is stored.
        Toolbar_B.pixelOffset.y = 100 + PlayerPrefs.GetInt("toolpos", 0);
    }

    /// <summary>
    /// 初期化処理
    /// </summary>
	private void Start()
    {
        if (Singleton<AdManager>.Instance != null)
            Singleton<AdManager>.Instance.BannerShow("下段バナー");

        //フェードアウト処理
        StartCoroutine(FeadOut());
        
        // Only the y values of these two positions are used, because the strips move along x.
        pos[0] = FilmC[0].transform.localPosition;
        pos[1] = FilmC[1].transform.localPosition;

        StartCoroutine(Anime());
    }
        
    /// <summary>
    /// 上部、中央、下部のフィルムのアニメーション制御
    /// </summary>
    /// <returns></returns>
    private IEnumerator Anime()
    {
        //マスに目的地を設定
        for (int i = 0; i < targetcnt.Length; i++)
        {
            targetcnt[i] = targetcnt[i] + 1;

            if (targetcnt[i] == targetcnt.Length){
                targetcnt[i] = 0;
            }
        }

        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;
        float interbal = 5.0f;

        while (diff <= interbal)
        {
            diff = Time.timeSinceLevelLoad - starttime;

            // Over 5 seconds FilmR moves from -640 to -320, FilmC from 0 to 320 and FilmL from 640
            // to 960. Lerp clamps t, so each pass ends exactly on the end value.
            var top = Mathf.Lerp(targetpos[0], targetpos[1], diff / interbal);
            var center = Mathf.Lerp(targetpos[2], targetpos[3], diff / interbal);
            var bottom = Mathf.Lerp(targetpos[4], targetpos[5], diff / interbal);

            FilmR[0].transform.localPosition = new Vector3(top, pos[0].y, 0);
            FilmR[1].transform.localPosition = new Vector3(top, pos[1].y, 0);

            FilmC[0].transform.localPosition = new Vector3(center, pos[0].y, 0);
            FilmC[1].transform.localPosition = new Vector3(center, pos[1].y, 0);

            FilmL[0].transform.localPosition = new Vector3(bottom, pos[0].y, 0);
            FilmL[1].transform.localPosition = new Vector3(bottom, pos[1].y, 0);

            yield return null;
        }
        // A new pass starts rather than looping, so the strips jump back to their start positions
        // every 5 seconds.
        StartCoroutine(Anime());
    }

    /// <summary>
    /// Secene遷移を行う
    /// </summary>
    /// <param name="SeceneName"></param>
    public void SelectSecene(string SeceneName)
    {
        //ダブルタップ防止
        if (ScreenFlg == false)
        {
            AudioController.Play("ボタン");

            // ScreenFlg is never cleared, so later taps are ignored until a scene is loaded.
            ScreenFlg = true;

            //フェードイン処理
            StartCoroutine(FeadIn(SeceneName));
        }
    }

    /// <summary>
    /// ステージリスト移動処理
    /// </summary>
    /// <param name="vectol"></param>
    public void MoveVectol(string vectol)
    {
        StartCoroutine(Move(vectol));
    }

    /// <summary>
    /// ステージ移動処理
    /// </summary>
    /// <param name="vectol"></param>
    /// <returns></returns>
    private IEnumerator Move(string vectol)
    {
        int origin = 0;
        int target = 0;

        // Any value other than RightBtn counts as left. Right slides the list from 0 to -800 and
        // left slides it from -800 back to 0, each in 0.5 seconds.
        if (vectol == "RightBtn")
        {
            RightBtn.SetActive(false);
            target = -800;
        }
        else
        {
            LeftBtn.SetActive(false);
            origin = -800;
        }

        // MoveBG stays active during the slide. The pressed button is hidden and the opposite one
        // is shown at the end, so the list only rests at one of two places.
        MoveBG.SetActive(true);

        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;
        float interbal = 0.5f;

        while (diff <= interbal)
        {
            diff = Time.timeSinceLevelLoad - starttime;

            float pos = Mathf.Lerp(origin, target, diff / interbal);
            Stage.transform.localPosition = new Vector3(pos, 0, 0);

            yield return null;
        }

        if (vectol == "RightBtn")
        {
            LeftBtn.SetActive(true);
        }
        else
        {
            RightBtn.SetActive(true);
        }

        MoveBG.SetActive(false);
    }

    /// <summary>
    /// 徐々に画面が明るくなっていく
    /// </summary>
    /// <returns></returns>
    private IEnumerator FeadIn(string SeceneName)
    {
        Fead.SetActive(true);

        //フェードインの計算
        float starttime = Time.timeSinceLevelLoad;
        float dif = Time.timeSinceLevelLoad - starttime;
        float interbal = 0.15f;

        while (dif <= interbal)
        {
            dif = Time.timeSinceLevelLoad - starttime;
            // Over 0.15 seconds the cover goes from clear to opaque, and then the new scene is
            // loaded.
            float alpha = Mathf.Lerp(0, 1, dif / interbal);

            FeadOutBG.SetColor(alpha);

            yield return null;
        }

        Application.LoadLevel(SeceneName);
    }

    /// <summary>
    /// 徐々に画面が暗くなっていく
    /// </summary>
    /// <returns></returns>
    private IEnumerator FeadOut()
    {
        Fead.SetActive(true);

        //フェードアウトの計算
        float starttime = Time.timeSinceLevelLoad;
        float dif = Time.timeSinceLevelLoad - starttime;
        float interbal = 0.35f;

        while (dif <= interbal)
        {
            dif = Time.timeSinceLevelLoad - starttime;
            // The cover goes from opaque to clear over 0.35 seconds and is then deactivated.
            float alpha = Mathf.Lerp(1, 0, dif / interbal);

            FeadOutBG.SetColor(alpha);

            yield return null;
        }

        Fead.SetActive(false);
    }
    
    void OnApplicationPause(bool Pause)
    {
        // Pause is false when the app comes back, and that is when the interstitial is shown.
        if(Pause == false)
        {
            if(Singleton<AdManager>.Instance != null)
                Singleton<AdManager>.Instance.InterstitialShow();
        }
    }
}
