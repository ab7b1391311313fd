/*
 * Fades a child exSprite's alpha from startFade to endFade over lenght seconds in the Fade
 * coroutine, which other scripts start by name and wait on.
 */
using UnityEngine;
using System.Collections;

public class FadeSprite : MonoBehaviour {
	public exSprite sprite;
	public float lenght = 1;
	public float startFade = 1;
	public float endFade = 0;
	
	private void Awake()
	{
        if (sprite == null)
        {
			sprite = GetComponentInChildren<exSprite>();
		}
	}
	
	public void ResetFade(){
		Color tempColor = sprite.color;
		tempColor.a = 1;
		sprite.color = tempColor;
	}

	private IEnumerator Fade() {
		float time = 0.0f;
		// With lenght 2, rate is 0.5, so time reaches 1 after two seconds; Lerp clamps the last
		// frame's overshoot.
		float rate = 1.0f/ lenght;
		
		while(time < 1.0f){
			time += Time.deltaTime * rate;
			Color color = sprite.color;
			color.a = Mathf.Lerp(startFade,endFade,time);
			sprite.color = color;
			yield return null;
		}
	}
}
