/*
 * On Android the back key toggles the game between paused and running by switching Time.timeScale.
 */
using UnityEngine;


public class PauseOnBackBt : MonoBehaviour
{
	/// <summary>
	/// Tracks only this script's own toggles, not pauses set elsewhere.
	/// </summary>
	bool isPause;
	
	// Update is called once per frame
	void Update ()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				if(isPause)
				{
					Time.timeScale = 1f;
					isPause = false;
				}
				else
				{
					Time.timeScale = 0f;
					isPause = true;
				}
			}
		}
	}
}
