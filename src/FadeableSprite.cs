/*
 * Applies a scene fade to an exSprite on the same object by setting its color alpha, kept within
 * minFade..maxFade; a value above maxFade sets maxFade.
 */
using UnityEngine;

public class FadeableSprite : FadeableObject {
	public exSprite sprite;
	
	public override void Awake()
	{
		base.Awake();
        if (sprite == null)
        {
            sprite = GetComponent<exSprite>();
		}
	}
	
	public override void SetAlpha(float alpha){
		if(alpha >= minFade && alpha <= maxFade){
			if(sprite != null){
				Alpha(alpha);
			}
		}else if(alpha < minFade){
			Alpha (minFade);
		}else if(alpha > maxFade){
			Alpha (maxFade);
		}
	}
	
	private void Alpha(float alpha){
		Color temp = sprite.color;
		temp.a = alpha;
		sprite.color = temp;
	}
}
