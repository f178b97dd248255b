using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

/// <summary>
/// The banner at the bottom of the screen. It shows at Start unless the last scene set ShowAd to 0.
/// </summary>
public class AdmobBanner : MonoBehaviour
{
	public string AdUnitId;

	private IGoogleMobileAdsBannerClient bannerClient;

	void Start ()
	{
		if (PlayerPrefs.GetInt ("ShowAd", 1) == 1)
		{
			ShowAd ();
		}
	}

	public void ShowAd ()
	{
		if (bannerClient == null)
		{
			bannerClient = new BannerClient ();
			bannerClient.CreateBannerView (AdUnitId, AdSize.Banner, AdPosition.Bottom);
		}
		bannerClient.LoadAd (new AdRequest ());
		bannerClient.ShowBannerView ();
	}

	public void DestroyAd ()
	{
		if (bannerClient != null)
		{
			bannerClient.DestroyBannerView ();
			bannerClient = null;
		}
	}
}
