// Stand-in for Google's ad plug-in (GoogleMobileAds.Common): the client types that the project's
// factory names; it creates none of them outside Android builds.
namespace GoogleMobileAds.Common {

	public interface IAdListener {
	}

	public interface IGoogleMobileAdsBannerClient {
	}

	public interface IGoogleMobileAdsInterstitialClient {
	}
}
