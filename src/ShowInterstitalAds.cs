/*
 * A press-down sets the flag that InterstitalAds checks in its Awake.
 */
using UnityEngine;

public class ShowInterstitalAds : MonoBehaviour
{
	private void OnPress(bool isDown)
	{
		if (isDown) {
			InterstitalAds.canShowInterstitalAds = true;
		}
	}
}
