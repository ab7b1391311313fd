/*
 * A pickup that drifts each frame along moveDir at speed in its local space. When a
 * "Player"-tagged collider enters its trigger, it plays its clip and destroys itself, and it also
 * removes itself on RemovePowerUpsEvent.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour {
  public PowerUpType type;
  public AudioClip clip;
  public Vector3 moveDir;
  public float speed;

  void OnEnable() {
    EventManager.RemovePowerUpsEvent += OnRemovePowerUpEvent;
    EventManager.OnGameOverEvent += OnGameOver;
  }
  
  void OnDisable() {
    EventManager.RemovePowerUpsEvent -= OnRemovePowerUpEvent;
    EventManager.OnGameOverEvent -= OnGameOver;
  }
  
  void OnTriggerEnter(Collider other) {
    // Trigger messages still reach disabled scripts, so this check is what stops pickups after
    // game over.
    if (enabled) {
      switch(other.tag) {
      case "Player":
        if (SoundManager.instance != null && clip != null) {
          SoundManager.instance.PlayAudio(clip);
        }
        Destroy(gameObject);
        break;
      }
    }
  }

  void Update() {
    transform.Translate(moveDir * speed * Time.deltaTime);
  }
  /*
   * Game Event Managmeent
   * */
  void OnGameOver() {
    enabled = false;
  }

  void OnRemovePowerUpEvent() {
    Destroy(gameObject);
  }
}
