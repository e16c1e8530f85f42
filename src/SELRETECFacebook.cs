using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;

public class SELRETECFacebook {
	public void Init(){
		if (!FB.IsInitialized) {
			// Initialize the Facebook SDK
			FB.Init (InitCallback, OnHideUnity);
		} else {
			// Already initialized, signal an app activation App Event
			FB.ActivateApp();
		}
	}

	/// <summary>
	/// Every event is logged under one tutorial-completion name; eventName travels only as the
	/// content id.
	/// </summary>
	public void SendEvent(string eventName){
		var parameters = new Dictionary<string, object>();
		parameters ["fb_content_id"] = eventName;
		// With no type or value given, both parameters are sent as empty strings.
		parameters ["fb_description"] = "";
		parameters ["fb_success"] = "";
		FB.LogAppEvent (
			"fb_mobile_tutorial_completion"
			,null
			,parameters
		);
	}

	public void SendEvent(string eventName,string eventType,string eventValue){
		var parameters = new Dictionary<string, object>();
		parameters ["fb_content_id"] = eventName;
		parameters ["fb_description"] = eventType;
		parameters ["fb_success"] = eventValue;
		FB.LogAppEvent (
			"fb_mobile_tutorial_completion"
			,null
			,parameters
		);
	}

	private void InitCallback (){
		if (FB.IsInitialized) {
			// Signal an app activation App Event
			FB.ActivateApp();
		} else {
			Debug.Log ("Failed to Initialize the Facebook SDK");
		}
	}

	/// <summary>
	/// The SDK calls this when it hides or shows the game; timeScale 0 freezes time-driven updates
	/// until shown again.
	/// </summary>
	private void OnHideUnity (bool isGameShown){
		if (!isGameShown) {
			// Pause the game - we will need to hide
			Time.timeScale = 0;
		} else {
			// Resume the game - we're getting focus again
			Time.timeScale = 1;
		}
	}
}
