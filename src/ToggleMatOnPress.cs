/*
 * Swaps the child sprite's material to mat while the button is held down. On release it puts back
 * the material that was saved when the press began.
 */
using UnityEngine;

public class ToggleMatOnPress : MonoBehaviour 
{
	public Material mat;
	private Material matTmp;
	
	private UISlicedSprite uiSlicedSprite;

	void Awake()
	{
		uiSlicedSprite = GetComponentInChildren<UISlicedSprite>();
	}
	
	void OnPress(bool isDown)
	{
		if (isDown)
		{
			matTmp = uiSlicedSprite.material;
			uiSlicedSprite.material = mat;
		}
		else
		{
			uiSlicedSprite.material = matTmp;
		}
	}

}
