/*
 * Makes an exSprite alternate between two colors every flashInterval seconds while keeping the
 * sprite's current alpha. The flashing runs for lenght seconds, or until StopFlashing is called
 * when flashForever is set.
 */
using UnityEngine;
using System.Collections;

public class Flash : MonoBehaviour {
	public exSprite sprite;
    public float lenght = 1;
    public bool flashForever;
    public bool flashOnStart;
    public Color flashColor = Color.white;
    public Color flashColor2 = Color.white;

    public float flashInterval = 0.15f;
	bool isFlashing;

	public bool IsFlashing(){
		return isFlashing;
	}

	void Awake()
	{
        if (sprite == null)
        {
            sprite = GetComponentInChildren<exSprite>();
		}
	}

	void OnEnable()
	{
		if(flashOnStart){
			FlashSprite();
		}
	}
	
	void OnDisable()
	{
		StopCoroutine("StartFlashing");
		isFlashing= false;
	}
	
	public void FlashSprite(){
        isFlashing = true;
		// Restarting by name resets the cycle, so calling this again while flashing does not run
		// two loops; CancelInvoke likewise restarts the stop timer at a fresh lenght.
		StopCoroutine("StartFlashing");
		StartCoroutine("StartFlashing");
		if(!flashForever){
			CancelInvoke("StopFlashing");
			Invoke("StopFlashing",lenght);	
		}
        flashColor.a = sprite.color.a;
        flashColor2.a = sprite.color.a;
	}
	
	private IEnumerator StartFlashing(){
		if(sprite != null){
			while(isFlashing){
				flashColor.a = sprite.color.a;
				sprite.color = flashColor;
				yield return new WaitForSeconds(flashInterval);
				flashColor2.a = sprite.color.a;
				sprite.color = flashColor2;
				yield return new WaitForSeconds(flashInterval);
			}
		}
		// Reached once isFlashing is cleared; restores white at the sprite's current alpha.
		Color Original = new Color(1,1,1,sprite.color.a);
		sprite.color = Original;
	}
	
	public void StopFlashing(){
		isFlashing = false;
		sprite.color = Color.white;
	}
}
