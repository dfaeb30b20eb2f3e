/*
 * Routes the scene's UI actions through one singleton. These actions are opening and closing the
 * gimmick and item close-ups, text boxes, the menu and hints, and fading out to load another
 * scene, with the ad banners swapped to match. Close-up state is kept in gimmic_up_flg and
 * gimmic_item_up_flg together with GM_Base.GimmicName, which lets closing an item view return to
 * the gimmick it was opened from. Most actions are forwarded to toolB, toolT, info or the gimmick
 * groups, while this class toggles the colliders shown with each view. Start also runs a coroutine
 * that repeatedly slides three rows of film objects.
 */
using UnityEngine;
using System.Collections;

public class NGUIManager : Singleton<NGUIManager>
{
    [SerializeField]
    private GameObject GM;
    [SerializeField]
    private GimmicGroup gimmic_group;
    [SerializeField]
    private GimmicItemGroup gimmic_item_group;

    [SerializeField]
    private NGUI_Info info;
    [SerializeField]
    private NGUI_Toolbar_T toolT;
    [SerializeField]
    private NGUI_Toolbar_B toolB;

    [SerializeField]
    private GameObject Rectangle;

    [SerializeField]
    private GameObject Fead;
    [SerializeField]
    private UISprite FeadBG;

    [SerializeField]
    private GameObject HintObj;


    public GameObject GimmicUpCollider;
    public GameObject GimmicItemUpCollider;
    public GameObject TextCollider;
    public bool gimmic_up_flg;
    public bool gimmic_item_up_flg;

    private string adenable = string.Empty;
    private string interstitialmode_ = string.Empty;

    /// <summary>
    /// Local positions of the first four FilmC objects, captured in Start. Only their y values are
    /// reused, so FilmR, FilmC and FilmL each need at least four entries.
    /// </summary>
    Vector3[] pos = new Vector3[4];
    /// <summary>
    /// Start and end x pairs for the three rows: FilmR slides from -640 to -320, FilmC from 0 to
    /// 320 and FilmL from 640 to 960.
    /// </summary>
    int[] targetpos = new int[] { -640, -320, 0, 320, 640, 960 };
    int[] targetcnt = new int[] { 3, 4, 1, 2, 5, 0 };

    [SerializeField]
    private GameObject[] FilmR;
    [SerializeField]
    private GameObject[] FilmC;
    [SerializeField]
    private GameObject[] FilmL;

    private void Awake()
    {
        // FindGameObjectWithTag only returns active objects, so each tagged object looked up here
        // must exist and be active when Awake runs, or the GetComponent and SetActive calls below
        // throw.
        GM = GameObject.FindGameObjectWithTag("GameManager");
        gimmic_group = GameObject.FindGameObjectWithTag("GimmicGroup").GetComponent<GimmicGroup>();
        gimmic_item_group = GameObject.FindGameObjectWithTag("GimmicItemGroup").GetComponent<GimmicItemGroup>();
        GimmicUpCollider = GameObject.FindGameObjectWithTag("GimmicUpCollider");
        // Each collider is found while still active and then hidden. The kept reference is what
        // later methods toggle, since a hidden object can no longer be found by tag.
        GimmicUpCollider.SetActive(false);
        GimmicItemUpCollider = GameObject.FindGameObjectWithTag("GimmicItemUpCollider");
        GimmicItemUpCollider.SetActive(false);
        TextCollider = GameObject.FindGameObjectWithTag("TextCollider");
        TextCollider.SetActive(false);
        adenable = PlayerPrefs.GetString("adenable", "adon");
        string interstitialmode = PlayerPrefs.GetString("interstitialmode", string.Empty);
        // The stored mode is a comma-separated pair; this class keeps the first field for
        // interstitials on resume. For "nend,goodad" this gives "nend", while a value without a
        // comma leaves interstitialmode_ empty, so no interstitial is shown on resume.
        if (interstitialmode.IndexOf(",") >= 0) {
            string[] spritename_array = interstitialmode.Split(new char[] { ',' });
            interstitialmode_ = spritename_array[0];

        }
    }

    private void Start()
    {
        for (int i = 0; i < pos.Length; i++) {
            // Only the y of each FilmC start position matters; the slide writes x from targetpos
            // and z as 0 for all three rows.
            pos[i] = FilmC[i].transform.localPosition;
        }
        StartCoroutine(SlideAnime());
    }

    IEnumerator SlideAnime()
    {
        // Each pass rotates every targetcnt entry by one, wrapping at the array length, so
        // {3,4,1,2,5,0} becomes {4,5,2,3,0,1}.
        for (int i = 0; i < targetcnt.Length; i++) {
            targetcnt[i]++;
            if (targetcnt[i] == targetcnt.Length) {
                targetcnt[i] = 0;
            }
        }

        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;
        float interbal = 5;
        // Over five seconds of level time each row moves 320 units. On the last frame
        // diff/interbal can pass 1, but Mathf.Lerp clamps t, so the rows stop exactly on their end
        // x.
        while (diff <= interbal) {
            diff = Time.timeSinceLevelLoad - starttime;
            float top = Mathf.Lerp(targetpos[0], targetpos[1], diff / interbal);
            float center = Mathf.Lerp(targetpos[2], targetpos[3], diff / interbal);
            float bottom = Mathf.Lerp(targetpos[4], targetpos[5], diff / interbal);
            for (int i = 0; i < pos.Length; i++) {
                FilmR[i].transform.localPosition = new Vector3(top, pos[i].y, 0);
                FilmC[i].transform.localPosition = new Vector3(center, pos[i].y, 0);
                FilmL[i].transform.localPosition = new Vector3(bottom, pos[i].y, 0);
            }
            yield return null;
        }
        // Restarting the coroutine snaps each row back to its start x and repeats the slide for as
        // long as this object runs coroutines.
        StartCoroutine(SlideAnime());
    }

    public void GimmicDisp()
    {
        AudioController.Play("アップ");
        gimmic_up_flg = true;
        toolB.GimmicDisp();
        GimmicUpCollider.SetActive(true);
        // When no AdManager exists only the banner swap is skipped; the flag and collider are
        // still set.
        if (Singleton<AdManager>.Instance != null) {
            Singleton<AdManager>.Instance.BannerHide("下段バナー");
            Singleton<AdManager>.Instance.BannerShow("アップ画面バナー");
        }
    }

    public void GimmicUnDisp()
    {
        AudioController.Play("ボタン");
        gimmic_up_flg = false;
        GimmicUpCollider.SetActive(false);
        toolB.GimmicUnDisp();
        // RedisplayCheck is read before gimmic_group.GimmicUnDisp runs, so it reflects the group's
        // state before hiding.
        var check = gimmic_group.RedisplayCheck();
        gimmic_group.GimmicUnDisp();
        if (Singleton<AdManager>.Instance != null) {
            Singleton<AdManager>.Instance.BannerShow("下段バナー");
            Singleton<AdManager>.Instance.BannerHide("アップ画面バナー");
        }
        // When a redisplay is due, the close-up and its collider are shown again, but
        // gimmic_up_flg stays false and the bottom banner stays up. Otherwise GimmicName is
        // cleared, so GimmicItemUnDisp will not reopen this gimmick.
        if (check) {
            gimmic_group.Redisplay();
            GimmicUpCollider.SetActive(true);
        } else
            Singleton<GM_Base>.Instance.GimmicName = string.Empty;
    }

    /// <summary>
    /// Same teardown as GimmicUnDisp but without the sound, the redisplay check or clearing
    /// GimmicName, so a later GimmicItemUnDisp can still reopen the stored gimmick.
    /// </summary>
    public void GimmicForcingUnDisp()
    {
        gimmic_up_flg = false;
        GimmicUpCollider.SetActive(false);
        toolB.GimmicUnDisp();
        gimmic_group.GimmicUnDisp();
        if (Singleton<AdManager>.Instance != null) {
            Singleton<AdManager>.Instance.BannerShow("下段バナー");
            Singleton<AdManager>.Instance.BannerHide("アップ画面バナー");
        }
    }
    
    public void GimmicItemDisp(string ItemBoxName)
    {
        AudioController.Play("アップ");
        gimmic_item_up_flg = true;
        // The gimmick close-up is hidden under the item view, but gimmic_up_flg, GimmicUpCollider
        // and GM_Base.GimmicName are left as they are.
        gimmic_group.GimmicUnDisp();
        gimmic_item_group.GimmicItemDisp(ItemBoxName);
        toolB.GimmicUnDisp();
        toolB.GimmicItemDisp();
        GimmicItemUpCollider.SetActive(true);
        if (Singleton<AdManager>.Instance != null) {
            Singleton<AdManager>.Instance.BannerHide("下段バナー");
            Singleton<AdManager>.Instance.BannerShow("アップ画面バナー");
        }
    }

    public void GimmicItemUnDisp()
    {
        AudioController.Play("ボタン");
        gimmic_item_up_flg = false;
        gimmic_item_group.GimmicItemUnDisp();
        toolB.GimmicItemUnDisp();
        GimmicItemUpCollider.SetActive(false);
        if (Singleton<AdManager>.Instance != null) {
            Singleton<AdManager>.Instance.BannerShow("下段バナー");
            Singleton<AdManager>.Instance.BannerHide("アップ画面バナー");
        }
        // A non-empty GimmicName means a gimmick is stored to return to. That gimmick is shown
        // again, and GimmicDisp restores its flag, collider and banners.
        if (Singleton<GM_Base>.Instance.GimmicName != string.Empty) {
            gimmic_group.GimmicDisp(Singleton<GM_Base>.Instance.GimmicName);
            GimmicDisp();
        }
    }
    
    /// <summary>
    /// Silent teardown that never returns to a gimmick close-up, unlike GimmicItemUnDisp.
    /// </summary>
    public void GimmicItemForcingUnDisp()
    {
        gimmic_item_up_flg = false;
        gimmic_item_group.GimmicItemUnDisp();
        toolB.GimmicItemUnDisp();
        GimmicItemUpCollider.SetActive(false);
        if (Singleton<AdManager>.Instance != null) {
            Singleton<AdManager>.Instance.BannerShow("下段バナー");
            Singleton<AdManager>.Instance.BannerHide("アップ画面バナー");
        }
    }
    
    /// <summary>
    /// Each TextDisp overload forwards its arguments to toolB and enables TextCollider, which stays
    /// on until TextUnDisp closes the text.
    /// </summary>
    public void TextDisp(int TextNo)
    {
        toolB.TextDisp(TextNo);
        TextCollider.SetActive(true);
    }

    public void TextDisp(int TextNo, int CharaNo)
    {
        toolB.TextDisp(TextNo, CharaNo);
        TextCollider.SetActive(true);
    }

    public void TextDisp(int TextNo, int CharaNo, int CharaBodyNo, int FaceNo)
    {
        toolB.TextDisp(TextNo, CharaNo, CharaBodyNo, FaceNo);
        TextCollider.SetActive(true);
    }

    public void TextDisp(int TextNo, int CharaNo0, int CharaBodyNo0, int FaceNo0, int CharaNo1, int CharaBodyNo1, int FaceNo1, string DispWicht)
    {
        toolB.TextDisp(TextNo, CharaNo0, CharaBodyNo0, FaceNo0, CharaNo1, CharaBodyNo1, FaceNo1, DispWicht);
        TextCollider.SetActive(true);
    }
    
    public void TextUnDisp()
    {
        AudioController.Play("ボタン");
        // While toolB reports TextBeeline, a call only runs TextDispAll and returns, leaving the
        // text and its collider open; a later call closes them.
        if (toolB.TextBeeline) {
            toolB.TextDispAll();
            return;
        }
        // If the gimmick will be redisplayed, the text is closed and GimmicUnDisp reopens the
        // close-up, then the method returns before the item flag is checked. Otherwise the gimmick
        // is closed and the text is closed at the end.
        if (gimmic_up_flg) {
            var check = gimmic_group.RedisplayCheck();
            if (check) {
                TextCollider.SetActive(false);
                toolB.TextUnDisp();
                GimmicUnDisp();
                return;
            } else
                GimmicUnDisp();
        }
        if (gimmic_item_up_flg) {
            GimmicItemUnDisp();
        }
        TextCollider.SetActive(false);
        toolB.TextUnDisp();
    }
    
    public void MenuDisp()
    {
        AudioController.Play("ボタン");
        // The banner hidden depends on whether a close-up is open, matching the one GimmicDisp or
        // GimmicItemDisp showed. MenuUnDisp makes the same choice, so if the flags change while
        // the menu is open, the banner shown back differs from the one hidden.
        if (gimmic_up_flg ||gimmic_item_up_flg) {
            Singleton<AdManager>.Instance.BannerHide("アップ画面バナー");
        } else
            Singleton<AdManager>.Instance.BannerHide("下段バナー");
        Singleton<AdManager>.Instance.BannerHide("上段バナー");
        info.MenuDisp();
    }
    
    public void MenuUnDisp()
    {
        AudioController.Play("ボタン");
        if (gimmic_up_flg ||gimmic_item_up_flg) {
            Singleton<AdManager>.Instance.BannerShow("アップ画面バナー");
        } else
            Singleton<AdManager>.Instance.BannerShow("下段バナー");
        Singleton<AdManager>.Instance.BannerShow("上段バナー");
        info.MenuUnDisp();
    }
    
    public void StageArrow(string vectol)
    {
        AudioController.Play("移動音");
        toolB.StageArrow(vectol);
    }
    
    public void ItemGet(string GetItemName)
    {
        AudioController.Play("アイテムゲット");
        toolT.ItemGet(GetItemName);
    }
    
    public void ItemDelete(string UseItemName)
    {
        toolT.ItemDelete(UseItemName);
    }
    
    public void GimmicItemName(string ItemBoxName)
    {
        toolT.GimmicItemUnDisp(ItemBoxName);
    }
    public void UseItem(string ItemBoxName)
    {
        // The box index is the last character of the name, so a name ending in 3 gives 3. Only one
        // digit is read, and a non-digit ending makes int.Parse throw a FormatException.
        int index = int.Parse(ItemBoxName.Substring(ItemBoxName.Length - 1));
        toolT.UseItem(index);
    }

    public void HintDisp()
    {

        AudioController.Play("ボタン");
        HintObj.SetActive(true);
        toolT.HintDisp();
    }

    public void HintUnDisp()
    {
        AudioController.Play("ボタン");
        HintObj.SetActive(false);
        toolT.HintUnDisp();
    }
    public void RectangleDisp()
    {
        Rectangle.SetActive(true);
    }

    public void RectangleUnDisp()
    {
        Rectangle.SetActive(false);
    }

    public void MoreAppBtnPush()
    {
        AudioController.Play("ボタン");
        if (Singleton<AdManager>.Instance != null) {
            Singleton<AdManager>.Instance.MoreAppShow();

        }
    }

    public void BtnReportPush()
    {
        AudioController.Play("ボタン");
        var mailaddress = "support@studio.example";
        var subject = "謎解き探偵：不具合報告";
        subject = WWW.EscapeURL(subject).Replace("+", "%20");
        subject += "ver101";
        Application.OpenURL("mailto:" + mailaddress + "?subject=" + subject);
    }

    public void BtnAsobiPush()
    {
        AudioController.Play("ボタン");
        string linkurl = string.Empty;
        linkurl = "http://link.example/moreapps";
        Application.OpenURL(linkurl);

    }

    public void BtnLinePush()
    {
        AudioController.Play("ボタン");

        // The message is the title followed by the URL stored under "lineurl", or nothing if none
        // is stored, and the whole text is escaped into the query string.
        var text = "『謎解き探偵』→" + PlayerPrefs.GetString("lineurl", string.Empty);
        var lineurl = "http://line.me/R/msg/text/?" + WWW.EscapeURL(text);
        Application.OpenURL(lineurl);
    }

    public void ReviewPush()
    {
        AudioController.Play("ボタン");

        // ReviewFin is recorded as soon as the button is pressed. GetString without a default
        // returns an empty string if no review URL is stored.
        PlayerPrefs.SetString("ReviewFin", "Fin");
        string url = PlayerPrefs.GetString("reviewurl");
        Application.OpenURL(url);
    }

    public void SceneHome()
    {
        AudioController.Play("ボタン");
        var scenename = "Title";
        SceneChange(scenename);
    }


    public void SceneSelect()
    {
        AudioController.Play("ボタン");
        var scenename = "StageSelect";
        SceneChange(scenename);
    }

    public void SceneRetry()
    {
        AudioController.Play("ボタン");
        // The current scene must be named "st" followed by an integer, so "st3" reloads "st3".
        // Leading zeros are dropped, so "st03" would load "st3".
        int level = int.Parse(Application.loadedLevelName.Substring(2));
        var scenename = "st" + level.ToString();
        SceneChange(scenename);
    }


    public void SceneNext()
    {
        AudioController.Play("ボタン");
        // Loads the following stage by number, so "st3" leads to "st4".
        int level = int.Parse(Application.loadedLevelName.Substring(2));
        level++;
        var scenename = "st" + level.ToString();
        SceneChange(scenename);
    }

    /// <summary>
    /// Change scene.
    /// </summary>
    /// <param name="scene_name">Scene name.</param>
    public void SceneChange(string scene_name)
    {
        // The fade object is activated before the coroutine starts, so FeadBG is active while its
        // alpha is animated.
        Fead.SetActive(true);
        StartCoroutine(FeadInAnime(scene_name));
    }

    private IEnumerator FeadInAnime(string scene_name)
    {
        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;
        float interval = 0.4f;
        // Alpha rises from 0 to 1 over 0.4 seconds of level time, with the same clamping as the
        // film slide. One more frame is yielded before LoadLevel replaces the scene.
        while (diff <= interval) {
            diff = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(0, 1, diff / interval);
            FeadBG.SetColor(alpha);
            yield return null;
        }
        yield return null;
        Application.LoadLevel(scene_name);
    }

    void OnApplicationPause(bool Pause)
    {
        // Pause == false is the resume callback. With ads enabled, the first field of the stored
        // mode picks which interstitial is shown, and any other value shows none.
        if (Pause == false)
        {
            if (Singleton<AdManager>.Instance != null && adenable == "adon")
            {
                if(interstitialmode_ == "nend"){
                    Singleton<AdManager>.Instance.NendInterstitialShow();
                }
                if (interstitialmode_ == "goodad")
                {
                    Singleton<AdManager>.Instance.GoodAdShow();
                }
            }
        }
    }
}
