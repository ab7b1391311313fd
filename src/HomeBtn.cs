/*
 * On Android, quits the application in any frame where the Home key is reported as held.
 */
using UnityEngine;

public class HomeBtn : MonoBehaviour 
{
	void Update () 
	{
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKey(KeyCode.Home))
            {
                Application.Quit();
            }
        }
	}
}
