// Stand-in for the rest of the Google Mobile Ads plug-in: the types that src/ names. No ad is
// fetched.
namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
	}
}

// The namespace that IAdListener.cs brings in with `using Utils;`.
namespace GoogleMobileAds.Common.Utils
{
}
