// Stand-in for the outside SDKs: Firebase Analytics, the Facebook SDK and the Google Mobile Ads
// plugin. No service is reached; each call prints itself with its values, and every ad loads at once.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name) => Console.WriteLine("FirebaseAnalytics.LogEvent " + name);

        public static void LogEvent(string name, string parameterName, string parameterValue) =>
            Console.WriteLine($"FirebaseAnalytics.LogEvent {name} {parameterName}={parameterValue}");
    }
}

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// onHideUnity is never called, and onInitComplete runs before Init returns, whereas the
        /// Facebook SDK calls it later, once initialisation completes.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            Console.WriteLine("FB.Init");
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void ActivateApp() => Console.WriteLine("FB.ActivateApp");

        /// <summary>
        /// valueToSum is neither printed nor kept; the Facebook SDK sends it with the event.
        /// </summary>
        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null) =>
            Console.WriteLine("FB.LogAppEvent " + logEvent + string.Concat((parameters ?? new Dictionary<string, object>()).Select(p => $" {p.Key}={p.Value}")));
    }
}

namespace GoogleMobileAds.Common.Mediation.UnityAds
{
    public interface IUnityAdsClient { }
}

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) => Console.WriteLine("MobileAds.Initialize " + appId);
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public enum AdSize { Banner }

    public enum AdPosition { Bottom }

    public class BannerView
    {
        readonly string adUnitId;

        /// <summary>
        /// Size and position are dropped; the Google plugin uses them to size and place the banner.
        /// </summary>
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) => Console.WriteLine("BannerView.LoadAd " + adUnitId);
        public void Show() => Console.WriteLine("BannerView.Show " + adUnitId);
        public void Hide() => Console.WriteLine("BannerView.Hide " + adUnitId);
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("InterstitialAd.LoadAd " + adUnitId);
            loaded = true;
        }

        public bool IsLoaded() => loaded;
        public void Show() => Console.WriteLine("InterstitialAd.Show " + adUnitId);
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdLoaded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Console.WriteLine("RewardBasedVideoAd.LoadAd " + adUnitId);
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void Show() => Console.WriteLine("RewardBasedVideoAd.Show");
    }
}
