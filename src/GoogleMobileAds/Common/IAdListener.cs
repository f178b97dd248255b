namespace GoogleMobileAds.Common
{
	using Utils;

	/// <summary>
	/// Describes the interface that the platform-specific clients of this 
	/// plugin must implement to fire their respective ad events.
	/// </summary>
	internal interface IAdListener
	{
		// Methods that need to be called when certain ad events occur.
		void FireAdLoaded();
		/// <summary>
		/// The only event here that carries data, a message for the load failure.
		/// </summary>
		void FireAdFailedToLoad(string message);
		void FireAdOpened();
		void FireAdClosing();
		void FireAdClosed();
		void FireAdLeftApplication();
	}
}
