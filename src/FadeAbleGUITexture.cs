/*
 * Applies a scene fade to a GUITexture by setting its color's alpha, kept within the inherited
 * minFade..maxFade range; with a range of 0.2..1, a request of 0.1 sets 0.2.
 */
using UnityEngine;

public class FadeAbleGUITexture : FadeableObject {

	public GUITexture guiTex;
	
	public override void Awake()
	{
		base.Awake();
        if (guiTex == null)
        {
			guiTex = GetComponent<GUITexture>();
		}
	}
	
	public override void SetAlpha(float alpha){
		if(alpha >= minFade && alpha <= maxFade){
			if(guiTex != null){
				Alpha(alpha);
			}
		}else if(alpha < minFade){
			Alpha (minFade);
		}else if(alpha > maxFade){
			Alpha (maxFade);
		}
	}
	
	private void Alpha(float alpha){
		Color temp = guiTex.color;
		temp.a = alpha;
		guiTex.color = temp;
	}
}
