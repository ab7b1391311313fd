/*
 * Opens the configured URL through the platform when the object is clicked.
 */
using UnityEngine;

public class HyperLink : MonoBehaviour 
{
	public string url;
	
    void OnClick()
    {
    	Application.OpenURL(url);
    }

}
