// Stand-in for the AdMob Android plug-in (AdMobAndroid, AdMobAndroidAd, AdMobAdPlacement): no ads
// are served here; each call is logged so that a run shows what the game asked for.
using UnityEngine;

public enum AdMobAndroidAd { phone320x50, tablet300x250, tablet468x60, tablet728x90, smartBanner }

public enum AdMobAdPlacement { TopLeft, TopCenter, TopRight, Centered, BottomLeft, BottomCenter, BottomRight }

public static class AdMobAndroid
{
    public static void createBanner(string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement)
    {
        Debug.Log("[AdMob stand-in] createBanner " + adUnitId + " " + type + " at " + placement);
    }

    public static void requestInterstital(string adUnitId)
    {
        Debug.Log("[AdMob stand-in] requestInterstital " + adUnitId);
    }

    public static void displayInterstital()
    {
        Debug.Log("[AdMob stand-in] displayInterstital");
    }
}
