using UnityEngine;
using GoogleMobileAds.Common.Mediation.UnityAds;

namespace GoogleMobileAds.Mediation
{
    public class UnityAdsClientFactory
    {
        public static IUnityAdsClient UnityAdsInstance()
        {
#if UNITY_ANDROID
            return GoogleMobileAds.Android.Mediation.UnityAds.UnityAdsClient.Instance;
#elif UNITY_IOS
            return GoogleMobileAds.iOS.Mediation.UnityAds.UnityAdsClient.Instance;
#else
            return null;
#endif
        }
    }
}
