// Stand-in for the plug-in's platform banner client: it keeps whether a banner exists and is
// shown, and logs each call. No ad is fetched or drawn.
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common
{
	internal class BannerClient : IGoogleMobileAdsBannerClient
	{
		bool exists;
		bool shown;

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			exists = true;
			shown = false;
			Debug.Log("Banner created: " + adUnitId + " at " + position);
		}

		public void LoadAd(AdRequest request)
		{
			Debug.Log(exists ? "Banner loaded" : "Banner load: no banner");
		}

		public void ShowBannerView()
		{
			shown = exists;
			Debug.Log(exists ? "Banner shown" : "Banner show: no banner");
		}

		public void HideBannerView()
		{
			shown = false;
			Debug.Log("Banner hidden");
		}

		public void DestroyBannerView()
		{
			Debug.Log(exists ? "Banner destroyed" + (shown ? " while shown" : string.Empty) : "Banner destroy: no banner");
			exists = false;
			shown = false;
		}
	}
}
