/*
 * Creates a smart AdMob banner at the bottom center of the screen in Start.
 */
using UnityEngine;

public class ShowAdsAtStart : MonoBehaviour
{
    void Start()
    {
        AdMobAndroid.createBanner("YOUR_ADMOB_AD_UNIT_ID", AdMobAndroidAd.smartBanner, AdMobAdPlacement.BottomCenter);
    }
}
