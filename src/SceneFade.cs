/*
 * Fades every object in the shared static fadeableObject list from startFade to endFade over time
 * seconds, touching widgets and sprites as the two flags allow. The caller must run
 * StartFadingScene as a coroutine. When the fade ends, oldLadyAlert is hidden if it is active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneFade : MonoBehaviour {
  public float time;
  public float startFade = 1f;
  public float endFade;
  public bool sprites = true;
  public bool widget = true;
  public static List<FadeableObject> fadeableObject = new List<FadeableObject>();
	private bool isFading = false;
  public static GameObject oldLadyAlert;
	public IEnumerator StartFadingScene() {
    Invoke("StopFading", time);
    isFading = true;
    float fadeTime = 0f;
    // Progress grows by deltaTime / time, reaching 1 after time seconds, when the Invoke ends the
    // loop.
    float rate = 1f / time;
    while (isFading) {
      fadeTime += Time.deltaTime * rate;
      float alpha = Mathf.Lerp(startFade,endFade,fadeTime);
      SetAlpha(alpha);
      yield return null;
    }
    if (oldLadyAlert != null && oldLadyAlert.activeSelf) {
      oldLadyAlert.SetActive(false);
    }
	}

	void SetAlpha(float alpha) {
    for (int i = 0; i < fadeableObject.Count; i++) {
      if (fadeableObject[i] != null) {
        FadeableObject fo = fadeableObject[i];
        if (widget && fo.GetType() == typeof(FadeableWidget)) {
          fo.SetAlpha(alpha);  
        }
        if (sprites && fo.GetType() == typeof(FadeableSprite)) {
          fo.SetAlpha(alpha);
        }
      }
    }
	}

	void StopFading() {
    isFading = false;
	}
}
