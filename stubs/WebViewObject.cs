// Stand-in for the web view plug-in: it records and reports the page it is asked to load, its
// margins and whether it is shown. No page is fetched or drawn.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    public string url = string.Empty;
    public int top;
    public bool visible;
    private Action<string> callback;

    public void Init(Action<string> cb)
    {
        callback = cb;
    }

    public void LoadURLWithData(string url)
    {
        this.url = url;
        Engine.Report("web view loads " + url);
    }

    public void SetMargins(int left, int top, int right, int bottom)
    {
        this.top = top;
        Engine.Report("web view margins " + left + "," + top + "," + right + "," + bottom);
    }

    public void SetVisibility(bool v)
    {
        visible = v;
        Engine.Report("web view " + (v ? "shown" : "hidden"));
    }
}
