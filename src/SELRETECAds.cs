using GoogleMobileAds.Api;

/// <summary>
/// Wraps the Google Mobile Ads API: a banner and an interstitial for the app's ad units, and a
/// rewarded video loaded for whichever ad unit asks for it.
/// </summary>
public class SELRETECAds {
	BannerView bannerView;
	InterstitialAd interstitial;
	CommonAppData appData;

	public void Init (CommonAppData commonAppData){
		appData = commonAppData;
		MobileAds.Initialize (appData.adMobAppID);

		bannerView = new BannerView (appData.bannerID, AdSize.Banner, AdPosition.Bottom);
		bannerView.LoadAd (CreateAdRequest ());

		RequestInterstitial ();

		// A rewarded video shows as soon as it has loaded.
		RewardBasedVideoAd.Instance.OnAdLoaded += (sender, args) => RewardBasedVideoAd.Instance.Show ();
	}

	AdRequest CreateAdRequest (){
		return new AdRequest.Builder ().Build ();
	}

	void RequestInterstitial (){
		interstitial = new InterstitialAd (appData.interstitialID);
		interstitial.LoadAd (CreateAdRequest ());
	}

	public void ShowBanner (){
		if (bannerView != null) {
			bannerView.Show ();
		}
	}

	public void HideBanner (){
		if (bannerView != null) {
			bannerView.Hide ();
		}
	}

	/// <summary>
	/// Answers false while no interstitial has loaded; a shown one is replaced by a new request.
	/// </summary>
	public bool ShowInterstitial (){
		if (interstitial != null && interstitial.IsLoaded ()) {
			interstitial.Show ();
			RequestInterstitial ();
			return true;
		}
		return false;
	}

	public void ShowRewardBasedVideo (string adUnitId){
		RewardBasedVideoAd.Instance.LoadAd (CreateAdRequest (), adUnitId);
	}
}
