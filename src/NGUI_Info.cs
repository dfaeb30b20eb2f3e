/*
 * Shows and hides the in-game menu together with its collider, and each time the menu opens it may
 * show an interstitial ad. The chance and the provider are read once from PlayerPrefs in Awake.
 */
using UnityEngine;

public class NGUI_Info : MonoBehaviour
{
    [SerializeField]
    private GameObject Menu;
    private GameObject MenuCollider;
    private int interstitialmenurate;
    private string adenable = string.Empty;
    private string interstitialmode_ = string.Empty;

    private void Awake()
    {
        MenuCollider = GameObject.FindGameObjectWithTag("MenuCollider");
        MenuCollider.SetActive(false);
        adenable = PlayerPrefs.GetString("adenable", "adon");
        interstitialmenurate = PlayerPrefs.GetInt("interstitialmenurate", 15);
        string interstitialmode = PlayerPrefs.GetString("interstitialmode", string.Empty);
        if (interstitialmode.IndexOf(",") >= 0) {
            string[] spritename_array = interstitialmode.Split(new char[] { ',' });
            // Uses the second field of the comma-separated mode, so "nend,goodad" gives "goodad"
            // here; NGUIManager uses the first field.
            interstitialmode_ = spritename_array[1];

        }
    }

    public void MenuDisp()
    {
        Menu.SetActive(true);
        MenuCollider.SetActive(true);

        // Random.Range with ints excludes 100 and returns 0 to 99, so the default rate of 15 shows
        // an ad on about 15% of menu openings.
        if (Random.Range(0, 100) < interstitialmenurate) {
            if (Singleton<AdManager>.Instance != null && adenable == "adon" && interstitialmode_ != string.Empty) {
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

    public void MenuUnDisp()
    {
        Menu.SetActive(false);
        MenuCollider.SetActive(false);
    }
}
