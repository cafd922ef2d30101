// Stand-in for the AdMob ad plugin (AdmobVNTIS banner and interstitial components): no ad is
// fetched or drawn; the components keep and log what was asked of them.
using UnityEngine;

public class AdmobVNTIS : MonoBehaviour
{
    public bool bannerShown;

    public void showBanner() { bannerShown = true; Debug.Log("Ad: banner shown"); }
    public void hideBanner() { bannerShown = false; Debug.Log("Ad: banner hidden"); }
}

public class AdmobVNTIS_Interstitial : MonoBehaviour
{
    public int prepared;
    public int shown;

    public void prepareInterstitial() { prepared = 1; }

    /// <summary>Shows only an interstitial that was prepared, and uses it up.</summary>
    public void showInterstitial()
    {
        if (prepared == 0) return;
        prepared = 0;
        shown++;
        Debug.Log("Ad: interstitial shown");
    }

    public void showInterstitialImmediately() { showInterstitial(); }
}
