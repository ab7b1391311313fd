/*
 * Base for fadeable objects: each registers itself in SceneFade's list on Awake.
 */
using UnityEngine;

public class FadeableObject : MonoBehaviour {

	public float minFade;
	public float maxFade = 1;

	public virtual void Awake()
	{
		SceneFade.fadeableObject.Add(this);
	}
	
	public virtual void SetAlpha(float alpha) {
	}
}
