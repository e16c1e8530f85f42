using UnityEngine;

public static class CommonEventConstants
{
    //When the app moves from being installed to being installed and opened.
    public const string FirstOpen = "First_Open";

    //When a player consecutively logs in on two or more days.
    public const string ConsecutiveDaysEvent = "Consecutive_Days";
    /// <summary>
    /// Keeps a space, unlike the underscored event names beside it.
    /// </summary>
    public const string ConsecutiveDaysType = "Consecutive Days";

    //When the player initiates a single IAP.
    public const string InAppPurchaseEvent = "In_App_Purchase";

    /// <summary>
    /// When a rewarded video ad is served.
    /// </summary>
    public const string RVAdServed = "RV_Ad_Served";
}
