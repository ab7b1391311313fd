/*
 * When the static flag is set, Awake shows an interstitial if one is ready, then clears the flag
 * whether or not it was shown.
 */
using UnityEngine;

public class InterstitalAds : MonoBehaviour
{
	public static bool canShowInterstitalAds;

	private void Awake()
	{
		if (InterstitalAds.canShowInterstitalAds) {
			if (AdMobAndroid.isInterstitalReady()) {
				AdMobAndroid.displayInterstital();
			}
			InterstitalAds.canShowInterstitalAds = false;
		}
	}
}
