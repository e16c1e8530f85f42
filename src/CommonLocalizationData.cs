using UnityEngine;

/// <summary>
/// The common data every language falls back to when its own data lacks a key.
/// </summary>
[CreateAssetMenu(fileName = "Data", menuName = "Common/Common Localization Data", order = 1)]
public class CommonLocalizationData : LocalizationData {
}
