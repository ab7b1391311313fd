using UnityEngine;
using System.Collections;

/// <summary>
/// Tints the sprite for time seconds; callers start FreezeGameObject by name and wait for it while
/// they hold their enemy still.
/// </summary>
public class Freeze : MonoBehaviour {
	public float time = 5;
	public Color freezeColor = new Color(0.5f,0.8f,1f,1f);
	public exSprite sprite;

	void Awake() {
		if(sprite==null) {
			sprite = GetComponentInChildren<exSprite>();
		}
	}

	IEnumerator FreezeGameObject() {
		// The sprite's alpha is kept, so a fade in progress is not undone.
		Color color = freezeColor;
		color.a = sprite.color.a;
		sprite.color = color;
		yield return new WaitForSeconds(time);
		color = Color.white;
		color.a = sprite.color.a;
		sprite.color = color;
	}
}
