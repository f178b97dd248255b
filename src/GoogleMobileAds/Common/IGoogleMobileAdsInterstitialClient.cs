using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	/// <summary>
	/// Defines the interface that the platform-specific interstitial clients of 
	/// this plugin must implement in order to provide the appropriate 
	/// platform-specific behavior for each interstitial method.
	/// </summary>
	internal interface IGoogleMobileAdsInterstitialClient
	{
        // Creates a platform-specific instance of an interstitial.
		void CreateInterstitialAd(string adUnitId);

		// Loads an ad for a platform-specific instance of an interstitial.
		void LoadAd(AdRequest request);

		// Returns a Boolean value indicating whether a given platform-specific 
		// interstitial instance has loaded.
		bool IsLoaded();

		// Displays a platform-specific instance of an interstitial.
		void ShowInterstitial();

		// Destroys a platform-specific instance of an interstitial.
		void DestroyInterstitial();
	}
}
