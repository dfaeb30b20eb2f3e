// Stand-in for the ad service's wrapper: it records and reports each banner, rectangle and
// interstitial it is asked for, and the banners it shows. No ad is fetched.
using System.Collections.Generic;
using UnityEngine;

public class AdManager : MonoBehaviour
{
    public readonly HashSet<string> Banners = new HashSet<string>();

    public void BannerShow(string name)
    {
        Banners.Add(name);
        Engine.Report("ad: banner shown " + name);
    }

    public void BannerHide(string name)
    {
        Banners.Remove(name);
        Engine.Report("ad: banner hidden " + name);
    }

    public void RectangleShow(string name)
    {
        Engine.Report("ad: rectangle " + name);
    }

    public void NendInterstitialShow()
    {
        Engine.Report("ad: nend interstitial");
    }

    public void GoodAdShow()
    {
        Engine.Report("ad: goodad interstitial");
    }

    public void InterstitialShow()
    {
        Engine.Report("ad: interstitial");
    }

    public void MoreAppShow()
    {
        Engine.Report("ad: more apps");
    }
}
