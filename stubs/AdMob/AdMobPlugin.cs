// Stand-in for the AdMob plug-in: no ad network is reached; it prints each ad it shows.
using System;

public static class AdMobPlugin
{
	public enum AdSize
	{
		SmartBanner
	}

	public static bool bannerShown;
	private static bool bannerCreated;
	private static bool fullScreenReady;

	public static void CreateBannerView(string adUnitId, AdSize size, bool positionAtTop)
	{
		bannerCreated = true;
	}

	/// <summary>
	/// Ignores isTesting and fetches nothing: it shows a created banner at once, where the real
	/// plug-in loads an ad first.
	/// </summary>
	public static void RequestBannerAd(bool isTesting)
	{
		ShowBannerView();
	}

	public static void ShowBannerView()
	{
		if (bannerCreated && !bannerShown)
		{
			bannerShown = true;
			Console.WriteLine("[ad] banner shown");
		}
	}

	public static void HideBannerView()
	{
		if (bannerShown)
		{
			bannerShown = false;
			Console.WriteLine("[ad] banner hidden");
		}
	}

	public static void CreateFullScreenBannerView(string adUnitId)
	{
	}

	public static void RequestFullScreenBannerAd(bool isTesting)
	{
		fullScreenReady = true;
	}

	public static void ShowFullScreenBannerView()
	{
		if (fullScreenReady)
		{
			fullScreenReady = false;
			Console.WriteLine("[ad] full-screen ad shown");
		}
	}
}
