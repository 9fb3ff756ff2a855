// Stand-ins for the ad services: AdMob's admob plug-in, Unity Ads (UnityEngine.Advertisements) and
// Heyzap. Nothing is fetched or shown; each records what the game asked for, for the host to read.
using System.Collections.Generic;

namespace admob
{
	public enum AdSize { Banner, MediumRectangle }

	public enum AdPosition { TOP_CENTER, BOTTOM_LEFT }

	public class Admob
	{
		static Admob instance;
		public bool testing, interstitialLoaded;
		public int interstitialsShown;
		/// <summary>
		/// The banners shown, by name: their size and position.
		/// </summary>
		public Dictionary<string, string> banners = new Dictionary<string, string>();

		public static Admob Instance() => instance ?? (instance = new Admob());

		public void setTesting(bool test) { testing = test; }
		public void initAdmob(string bannerID, string fullID) { }
		public void loadInterstitial() { interstitialLoaded = true; }
		public bool isInterstitialReady() => interstitialLoaded;

		public void showInterstitial()
		{
			if (interstitialLoaded)
				interstitialsShown++;
			interstitialLoaded = false;
		}

		public void showBannerRelative(AdSize size, AdPosition position, int marginY, string instanceName)
		{
			banners[instanceName] = size + " " + position;
		}

		public void removeBanner(string instanceName) { banners.Remove(instanceName); }
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static string gameId;
		public static int shown;

		public static void Initialize(string appId) { gameId = appId; }
		public static bool IsReady() => !string.IsNullOrEmpty(gameId);
		public static void Show() { shown++; }
	}
}

namespace Heyzap
{
	public static class HeyzapAds
	{
		public static bool started;

		public static void Start(string publisherId, int options) { started = true; }
	}

	public static class HZInterstitialAd
	{
		public static int fetched;

		public static void Fetch() { fetched++; }
	}
}
