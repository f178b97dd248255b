using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Represent a position used to place a <see cref="GoogleMobileAds.Api.BannerView"/> on the screen.
	/// </summary>
	public enum AdPosition
	{
		/// <summary>
		/// Top is fixed at 0 and the rest follow in order.
		/// </summary>
		Top = 0,
		Bottom,
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight
	}
}
