using UnityEngine;

public class BackButton : MonoBehaviour 
{
	/// <summary>
	/// The scene is loaded by the enum name, which must match a scene name.
	/// </summary>
	public Level level;
	
	void Update () 
	{	
		if (Application.platform == RuntimePlatform.Android)
		{
			// GetKeyDown is true only in the frame Escape goes down, so a held key loads once.
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				Application.LoadLevel(level.ToString());
			}
		}
	}
}
