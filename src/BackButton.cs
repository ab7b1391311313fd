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
			// GetKey stays true every frame Escape is held.
			if (Input.GetKey(KeyCode.Escape))
			{
				Application.LoadLevel(level.ToString());
			}
		}
	}
}
