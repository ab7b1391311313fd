/*
 * Applies a scene fade to a UIWidget's alpha, kept within minFade..maxFade.
 */
using UnityEngine;

public class FadeableWidget : FadeableObject {
	public UIWidget widget;
	public bool backwords;	

	public override void Awake()
	{
		base.Awake();
        if (widget == null)
        {
			widget = GetComponent<UIWidget>();
		}
	}
	
	public override void SetAlpha(float alpha){
        if (backwords)
        {
			// When backwords is set, the fade runs inverted: an incoming 0.3 is applied as 0.7
			// before clamping.
			alpha = 1.0f - alpha;
		}
		
        if (alpha >= minFade && alpha <= maxFade)
        {
            if (widget != null)
            {
				widget.alpha = alpha;
			}
		}else if(alpha < minFade){
			widget.alpha = minFade;
		}else if(alpha > maxFade){
			widget.alpha = maxFade;
		}
	}
}
