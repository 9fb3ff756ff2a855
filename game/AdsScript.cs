/*
 * Starts the AdMob, Unity Ads and Heyzap SDKs when the object wakes, preloads interstitials and
 * shows a top banner; Level then shows an AdMob interstitial if one is loaded and switches the
 * banner.
 */
using UnityEngine;
using admob;
using UnityEngine.Advertisements;
using Heyzap;

public class AdsScript : MonoBehaviour {

    [SerializeField] string BannerId = null;
    [SerializeField] string InterstitialId = null;
    [SerializeField] private string unityid;
    [SerializeField] private string starapptid;
    [SerializeField] private string heyzappid;

    void Awake()
    {
		Admob.Instance ().setTesting (false);
		Admob.Instance().initAdmob(BannerId, InterstitialId);
		Admob.Instance().loadInterstitial();
        Advertisement.Initialize(unityid);
        HeyzapAds.Start(heyzappid, 0);
        HZInterstitialAd.Fetch();
        // Clears any banner already named "defaultBanner" before showing a new one.
        Admob.Instance().removeBanner("defaultBanner");
        Admob.Instance().showBannerRelative(AdSize.Banner, AdPosition.TOP_CENTER, 0, "defaultBanner");
    }

    public void Level()
    {
        if (Admob.Instance().isInterstitialReady()) {
			Admob.Instance().showInterstitial();

		}
        // Reuses the "defaultBanner" name, so the bottom-left rectangle takes that banner slot.
        Admob.Instance().showBannerRelative(AdSize.MediumRectangle, AdPosition.BOTTOM_LEFT, 0, "defaultBanner");
    }

   
}
