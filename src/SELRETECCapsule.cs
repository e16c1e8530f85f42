/*
 * Forwards banner, interstitial and rewarded-video calls to one SELRETECAds instance, and sends
 * each custom event to both Unity Analytics and Firebase Analytics. Init must run first, because
 * it hands the app data to the ads wrapper, starts Facebook and logs an init event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using Firebase.Analytics;

public class SELRETECCapsule : Singleton<SELRETECCapsule> {
	CommonAppData commonAppData;
	public SELRETECAds Ads = new SELRETECAds ();
	public SELRETECFacebook Facebook = new SELRETECFacebook ();

	public void Init (CommonAppData appData){
		commonAppData = appData;

		// The iOS app ID tags the init event on every platform, since no platform check is made
		// here.
		string appID = commonAppData.appID_iOS;
		Ads.Init (commonAppData);
		Facebook.Init ();

		//analytics
		string eventName = "SELRETEC Init " + appID;
		SendEvent (eventName);
	}

	public void ShowBanner(){
		Ads.ShowBanner ();
	}

	public void HideBanner(){
		Ads.HideBanner ();
	}

	public bool ShowInterstitial(){
		return Ads.ShowInterstitial ();
	}

	public void ShowRewardBasedVideo(string adID){
		Ads.ShowRewardBasedVideo (adID); 
	}

	public void SendEvent(string eventName){
		Analytics.CustomEvent(eventName);
		FirebaseAnalytics.LogEvent (eventName);
	}

	public void SendEvent(string eventName,string eventType,string eventValue){
		Analytics.CustomEvent(eventName, new Dictionary<string, object>{
			{ eventType, eventValue}
		});

		FirebaseAnalytics.LogEvent (eventName,eventType,eventValue);
	}
}
