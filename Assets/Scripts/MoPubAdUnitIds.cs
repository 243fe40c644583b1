/*
 * Static fields hold the banner and interstitial ad unit strings and a banner flag, all readable
 * without an instance.
 */
using UnityEngine;

public class MoPubAdUnitIds : MonoBehaviour {
    /// <summary>
    /// Starts false, and being static, one value is shared by every instance of this component.
    /// </summary>
    public static bool isBannerAdCreated = false;
    public static string _bannerAdUnit = "YOUR_BANNER_AD_UNIT_ID";
    public static string _interstitialAdUnit = "YOUR_INTERSTITIAL_AD_UNIT_ID";
}
