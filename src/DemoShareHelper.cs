/*
 * Draws one immediate-mode button; a click asks ShareHelper to open the share options with a fixed
 * message.
 */
using UnityEngine;

public class DemoShareHelper : MonoBehaviour
{

    void OnGUI()
    {

        if ( GUILayout.Button( "Show Share Options", GUILayout.Width( 200 ), GUILayout.Height( 80 ) ) )
        {
			ShareHelper.ShowShareOptions( "Check out my awesome app!!!" );
        }

    }
}
