using System;

using UnityEngine;

namespace GoogleMobileAds
{
	// The factory that produces banner and interstitial ad clients.
	internal class GoogleMobileAdsClientFactory
	{
		public GoogleMobileAdsClientFactory()
		{
		}

		#region GoogleMobileAds Banner
		internal static Common.IGoogleMobileAdsBannerClient GetGoogleMobileAdsBannerClient(
			Common.IAdListener listener)
		{
#if UNITY_ANDROID
			return new Android.AndroidBannerClient(listener);
#else
            throw new InvalidOperationException("Unsupported Platform");
#endif
		}
		#endregion
		#region GoogleMobileAds Interstitial
		internal static Common.IGoogleMobileAdsInterstitialClient
			GetGoogleMobileAdsInterstitialClient(
			Common.IAdListener listener)
		{
#if UNITY_ANDROID
			return new Android.AndroidInterstitialClient(listener);
#else
			throw new InvalidOperationException("Unsupported Platform");
#endif
		}
		#endregion
	}
}
