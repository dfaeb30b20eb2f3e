// Stand-in for the studio's cross-promotion ad package and its install check. The package is
// asked whether it has an ad to show; this stand-in has none.
using UnityEngine;

public class ActPackage : MonoBehaviour
{
    public bool EnableDisplay()
    {
        Engine.Report("ad package asked");
        return false;
    }

    public void Display()
    {
        Engine.Report("ad package shown");
    }
}

public class InstallCheckPlugin
{
}
