/*
 * Loads the scene named after the chosen Level member, delay seconds after Start, through Invoke.
 */
using UnityEngine;

public class LoadLevelWithDelay : MonoBehaviour 
{
	public Level levelToLoad;
	public float delay;
	
	void Start () 
	{	
		Invoke("LoadScene", delay);
	}
	
	void LoadScene()
	{
		Application.LoadLevel(levelToLoad.ToString());
	}
}
