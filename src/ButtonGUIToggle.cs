/*
 * Swaps a sliced sprite between a press image and a release image when the object gets press
 * messages. An empty name leaves the sprite unchanged for that edge.
 */
using UnityEngine;


public class ButtonGUIToggle : MonoBehaviour
{
    public string OnTouchUpTexName;
	public string onTouchDownTexName;
	
	public UISlicedSprite uiSlicedSprite;

    void Awake()
    {
        // Falls back to the first UISlicedSprite found on this object or its children.
        if (uiSlicedSprite == null)
        {
            uiSlicedSprite = GetComponentInChildren<UISlicedSprite>();
        }
    }

    void OnPress(bool isDown)
    {
        if (isDown)
        {
            if (onTouchDownTexName.Length > 0)
            {
                uiSlicedSprite.spriteName = onTouchDownTexName;
            }
        }
        else
        {
            if (OnTouchUpTexName.Length > 0)
            {
                uiSlicedSprite.spriteName = OnTouchUpTexName;
            }
        }

    }


}
