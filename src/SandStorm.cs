/*
 * Scrolls a sandstorm and cycles its effect on the player. Every frame transformToUse moves along
 * dir, and tiles tagged "SandStorm" that leave this trigger are pushed forward in z to keep the
 * storm continuous. While enabled, a coroutine repeatedly slows the player's MoveController to
 * speedMultipler times its base speed and waits. It then fades the sprites out, restores the base
 * speed, waits again and fades them back in.
 */
using UnityEngine;
using System.Collections;

public class SandStorm : MonoBehaviour {
  public float speed = 5f;
  public float offset = 11f;
  public Vector3 dir;
  public Transform transformToUse;
  public float fadeTime = 1f;
  public float fadeUnFadeInterval = 5f;
  public float speedMultipler = 0.5f;
  private float scrollOffset;
  private FadeableObject[] fadeableObject;
  private bool isFading = false;

  void Awake() {
    MeshRenderer[] mrs = GetComponentsInChildren<MeshRenderer>();
    if (mrs.Length > 0) {
      Bounds bounds = mrs[0].bounds;
      for (int i = 1; i < mrs.Length; i++) {
        bounds.Encapsulate(mrs[i].bounds);
      }
      // Combined z depth of all child meshes; it stays 0 when there are none.
      scrollOffset = bounds.size.z;
    }
    fadeableObject = GetComponentsInChildren<FadeableObject>();
  }
 
  /*
   * Game event management
   * */ 
  void OnEnable() {
    StartCoroutine("FadeUnFadeSandStorm");
  }

  void OnDisable() {
    StopAllCoroutines();
  }

  void Update() {
    if (transformToUse != null) {
      transformToUse.Translate(dir * speed * Time.deltaTime);
    }
  }

  void OnTriggerExit(Collider other) {
    if (other.tag == "SandStorm") {
      Vector3 p = other.transform.localPosition;
      // With a depth of 33 and an offset of 11, an exiting tile moves 22 units further along local
      // z.
      p.z += scrollOffset - offset;
      other.transform.localPosition = p;
    }
  }

  IEnumerator FadeUnFadeSandStorm() {
    GameObject player = GameObject.FindGameObjectWithTag("Player");
    ApplyUpgrades applyUpgrades = player.GetComponent<ApplyUpgrades>();
    applyUpgrades.Init();  
    // The player's base speed is read only after Init and a frame-end wait. With a multiplier of
    // 0.5, a speed of 6 becomes 3 during the storm.
    yield return new WaitForEndOfFrame();
    MoveController moveController = player.GetComponent<MoveController>();
    float speed = moveController.speed;
    float sandStormSpeed = speed * speedMultipler;
    while (true) {
      moveController.speed = sandStormSpeed;
      yield return new WaitForSeconds(fadeUnFadeInterval);
      yield return StartCoroutine(FadeSandStorm(1f, 0f));
      moveController.speed = speed;
      yield return new WaitForSeconds(fadeUnFadeInterval);
      yield return StartCoroutine(FadeSandStorm(0f, 1f));
    }
  }

  /// <summary>
  /// Fades over fadeTime seconds and ends at endFade.
  /// </summary>
  IEnumerator FadeSandStorm(float startFade, float endFade) {
    // The loop ends on this timer, not when the lerp reaches 1, so the final SetAlpha pins the
    // exact end value.
    Invoke("StopFadingSandStorm", fadeTime);
    isFading = true;
    float dt = 0f;
    while (isFading) {
      dt += Time.deltaTime;
      float alpha = Mathf.Lerp(startFade, endFade, dt / fadeTime);
      SetAlpha(alpha);
      yield return null;
    }
    SetAlpha(endFade);
  }

  void StopFadingSandStorm() {
    isFading = false;
  }
  
  void SetAlpha(float alpha) {
    for (int i = 0; i < fadeableObject.Length; i++) {
      // Exact type match: only FadeableSprite itself is faded, not other FadeableObject kinds or
      // subclasses.
      if (fadeableObject[i].GetType() == typeof(FadeableSprite)) {
        fadeableObject[i].SetAlpha(alpha);
      }
    }
  }

}
