namespace GoogleMobileAds.Common
{
	using GoogleMobileAds.Api;

	/// <summary>
	/// Defines the interface that the platform-specific banner clients of this 
	/// plugin must implement in order to provide the appropriate platform-specific
	/// behavior for each banner method.
	/// </summary>
	internal interface IGoogleMobileAdsBannerClient
	{
        // Creates a platform-specific instance of a banner view's simple API 
        // methods.
		void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

		// Creates a platform-specific instance of a banner view's loadAd method.
		void LoadAd(AdRequest request);

		// Creates a platform-specific instance of a banner view's showBannerView
		// method.
		void ShowBannerView();

		// Creates a platform-specific instance of a banner view's hideBannerView
		// method.
		void HideBannerView();

		// Creates a platform-specific instance of a banner view's destroyBannerView
		// method.
		void DestroyBannerView();
	}
}
