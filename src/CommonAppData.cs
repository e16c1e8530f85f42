using UnityEngine;

/// <summary>
/// The app's store and ad ids, handed to SELRETECCapsule.Init.
/// </summary>
[CreateAssetMenu(fileName = "Data", menuName = "Common/App Data", order = 1)]
public class CommonAppData : ScriptableObject {
	public string appID_iOS;
	public string adMobAppID;
	public string bannerID;
	public string interstitialID;
}
