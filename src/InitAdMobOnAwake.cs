/*
 * Initializes the AdMob Android plugin with a publisher ID during Awake.
 */
using UnityEngine;

public class InitAdMobOnAwake : MonoBehaviour 
{
    void Awake()
    {
        AdMobAndroid.init("YOUR_ADMOB_PUBLISHER_ID");
    }

}
