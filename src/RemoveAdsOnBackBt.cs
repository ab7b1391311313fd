/*
 * On Android, destroys the AdMob banner in every frame the Escape key is held, not just once.
 */
using UnityEngine;

public class RemoveAdsOnBackBt : MonoBehaviour 
{
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKey(KeyCode.Escape))
            {
                AdMobAndroid.destroyBanner();
            }
        }
    }
}
