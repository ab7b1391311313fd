/*
 * Turns joystick and attack-button input into player movement, animation and attacks. While the
 * game is not over, each frame Update copies the joystick position into MoveController.moveDir and
 * switches between the walk and idle animations. Update also refreshes the ammo display and the
 * plane-timer highlight for the current weapon. Pressing the attack button outside fort-building
 * mode starts the Attack coroutine. That coroutine points the Attack component at the projectile,
 * spawn point and sound for the static weapon, plays the matching animation, and keeps this
 * component and MoveController disabled until the animation stops.
 */
using UnityEngine;
using System.Collections;



public class PlayerInputs : MonoBehaviour {
	
  public GameObject attackBt;
	public Joystick joystick;
	public MoveController moveController;
	public exSpriteAnimation anim;
  public GameObject fortGUI;
  public Attack attack;
  public GameObject waterBalloon;
  public GameObject freezeWaterBalloon;
  public GameObject trippleWaterBalloon;
  public GameObject w4;
  public GameObject dbw12;
  public GameObject grenade;
  public Ammo ammo;
  public TrippleWaterBalloon trippleWaterBalloonComponent;
  public CallPlaneInput callPlaneInput;
  public ThrowGrenades throwGrenades;
  public TweenColor weaponTween;
  private bool isBuildingForts;
  /// <summary>
  /// Static, so every PlayerInputs instance reads and writes the same selected weapon.
  /// </summary>
  public static Weapon weapon;
  [HideInInspector]
  public bool slid = false;
  /// <summary>
  /// Share of the remaining moveDir removed per second while easing; see the slid branch in Update.
  /// </summary>
  private float slidFactor = 2f;
  public AudioClip waterBalloonAudioClipThrow;
  public AudioClip shootAudioToPlay;
  /*
   * Input methods
   * */
   void Awake() {
     // Fills any reference left unassigned in the Inspector, taking the animation and Attack from
     // children and the rest from this object.
     if (moveController == null) {
       moveController = GetComponent<MoveController>();
     }
    if (anim == null) {
      anim = GetComponentInChildren<exSpriteAnimation>();
    }
    if (attack == null) {
      attack = GetComponentInChildren<Attack>();
    }
    if (ammo == null) {
      ammo = GetComponent<Ammo>();
    } 
    if (trippleWaterBalloonComponent == null) {
      trippleWaterBalloonComponent = GetComponent<TrippleWaterBalloon>();
    }
    if (callPlaneInput == null) {
      callPlaneInput = GetComponent<CallPlaneInput>();
    }
    if (throwGrenades == null) {
      throwGrenades = GetComponent<ThrowGrenades>();
    }
   }

	 void OnEnable() {
    if (attackBt != null) {
	    // The handler is attached only while the component is enabled. Attack sets enabled to
	    // false, so OnDisable detaches it and presses made during an attack are not delivered.
	    UIEventListener.Get(attackBt).onPress += OnAttackBt;
    }
	}
  
	 void OnDisable() {
     if (attackBt != null) {
      UIEventListener.Get(attackBt).onPress -= OnAttackBt;
     }
	}
 
  void Update() {
    if (!Battle.isGameOver) {
      if (joystick.IsFingerDown()) {
        // The walk animation is not started while isBuildingForts is true, and Play is called only
        // when it is not already running, so the animation doesn't restart every frame.
        if (!isBuildingForts && !anim.IsPlaying("Player_Walk")) {
          anim.Play("Player_Walk");
        }
        // Joystick y maps to world z, so the move direction stays on the ground plane.
        Vector2 dir = joystick.position;
        moveController.moveDir = new Vector3(dir.x, 0f, dir.y);
      }
      else {
        if (anim != null && !anim.IsPlaying("Player_Idle")) {
          anim.Play("Player_Idle");
        }
        if (!slid) {
          moveController.moveDir = Vector3.zero;
        }
        else { 
          // Each frame removes slidFactor * deltaTime of what remains: with 2 and a 0.02 s frame,
          // (1,0,0) becomes (0.96,0,0), shrinking toward zero without landing on it exactly.
          moveController.moveDir = Vector3.Lerp(moveController.moveDir, Vector3.zero, slidFactor * Time.deltaTime);
        }
      }
    }
    // Runs even after game over, so the ammo and weapon GUI keep updating once input has stopped.
    ammo.UpdateAmmoGUI(weapon);
    FlashWeaponGUI(weapon);
  }
  /*
   * Gui Button Methods
   * */
  void OnAttackBt(GameObject go, bool isDown) {
    // Also refuses presses while an earlier Attack coroutine has the component disabled.
    if (enabled) {
      if (isDown) {
        if (Battle.isInBuildFortsMode) {
          if (Battle.canBuildForts) {
          }
        }
        else {
          // Coroutines keep running after enabled is set to false, and the Attack coroutine relies
          // on that to re-enable itself.
          StartCoroutine("Attack");
        }
      }
    }
  }
  /*
   * Coroutines
   * */
  private IEnumerator Attack() {
    string animThatPlaying = string.Empty;
    // Disabling stops Update from steering and from starting new attacks. MoveController is
    // disabled as well for the length of the animation.
    enabled = false;
    moveController.enabled = false;
    bool isAttacking = false;
    switch(weapon) {
    case Weapon.Defualt:
      attack.projectileToUse = waterBalloon;
      attack.spawnPoint = new Vector3(0.75f,2f,-1f);
      attack.audioToPlay = waterBalloonAudioClipThrow;
      anim.Play("Player_Throw");
      animThatPlaying = "Player_Throw";
      isAttacking = true;
      break;
    case Weapon.FreezeWaterBalloon:
      // Every weapon other than Defualt needs ammo. Without it no projectile is configured,
      // isAttacking stays false and control returns at once.
      if (ammo.HasAmmoFor(weapon)) {
        attack.projectileToUse = freezeWaterBalloon;
        attack.spawnPoint = new Vector3(0.75f,2f,-1f);
        attack.audioToPlay = waterBalloonAudioClipThrow;
        anim.Play("Player_Throw");
        animThatPlaying = "Player_Throw";
        isAttacking = true;
      }
      break;
    case Weapon.TrippleWaterBalloon:
      if (ammo.HasAmmoFor(weapon)) {
        attack.projectileToUse = trippleWaterBalloon;
        attack.spawnPoint = new Vector3(0.75f, 2f, -1f);
        attack.audioToPlay = waterBalloonAudioClipThrow;
        anim.Play("Player_Throw");
        animThatPlaying = "Player_Throw";
        isAttacking = true;
      }
      break;
    case Weapon.W4:
      if (ammo.HasAmmoFor(weapon)) {
        attack.projectileToUse = w4;
        attack.spawnPoint = new Vector3(0.25f, 2f, 0f);
        attack.audioToPlay = shootAudioToPlay;
        anim.Play("Player_W4");
        animThatPlaying = "Player_W4";
        isAttacking = true;
      }
      break;
    case Weapon.DBW12: 
      if (ammo.HasAmmoFor(weapon)) {
        attack.projectileToUse = dbw12;
        attack.spawnPoint = new Vector3(0.25f, 2f, -0.25f);
        attack.audioToPlay = shootAudioToPlay;
        anim.Play("Player_DBW12");
        animThatPlaying = "Player_DBW12";
        isAttacking = true;
      }
      break;
    case Weapon.PlanePowerUp :
      // The plane power-up never sets isAttacking, so input is re-enabled in the same frame the
      // coroutine started.
      if (!callPlaneInput.IsActivated) {
        callPlaneInput.Activate();
      }
      break;
    case Weapon.Grenade:
      if (ammo.HasAmmoFor(weapon)) {
        attack.projectileToUse = grenade;
        attack.spawnPoint = new Vector3(0.75f, 2f, -1f);
        attack.audioToPlay = waterBalloonAudioClipThrow;
        anim.Play("Player_Throw");
        animThatPlaying = "Player_Throw";
        isAttacking = true;
      }
      break;
    }

    // Polls once per frame until the animation ends. Update is off meanwhile, so the ammo GUI is
    // refreshed here instead.
    if (isAttacking && animThatPlaying.Length > 0) { 
      while (anim.IsPlaying(animThatPlaying)) {
        ammo.UpdateAmmoGUI(weapon);
        yield return null;
      }
    }

    enabled = true;
    moveController.enabled = true;
  }

  /*
   * Flash Weapon GUI
   * */
  private void FlashWeaponGUI(Weapon weapon) {
    // Every weapon except PlanePowerUp hides the plane timer label and stops the weapon tween.
    // PlanePowerUp shows both only while the plane is activated.
    switch(weapon) {
    case Weapon.Defualt:
      callPlaneInput.timerLabel.enabled = false;
      EnableTween(false);
      break;
    case Weapon.FreezeWaterBalloon:
      callPlaneInput.timerLabel.enabled = false;
      EnableTween(false);
      break;
    case Weapon.TrippleWaterBalloon: 
      callPlaneInput.timerLabel.enabled = false;
      EnableTween(false);
      break;
    case Weapon.W4:
      callPlaneInput.timerLabel.enabled = false;
      EnableTween(false);
      break;
    case Weapon.DBW12:
      callPlaneInput.timerLabel.enabled = false;
      EnableTween(false);
      break;
    case Weapon.PlanePowerUp: 
      if (callPlaneInput.IsActivated) {
        callPlaneInput.timerLabel.enabled = true;
        EnableTween(true);
      }
      else {
        callPlaneInput.timerLabel.enabled = false;
        EnableTween(false);
      }
      break;
    case Weapon.Grenade:
      callPlaneInput.timerLabel.enabled = false;
      EnableTween(false);
      break;
    }
  }

  private void EnableTween(bool isEnabled) {
    // Acts only on a change, so the tween isn't reset every frame; turning it off also resets it.
    if (weaponTween.enabled != isEnabled) {
      weaponTween.enabled = isEnabled;
      if (!isEnabled) {
        weaponTween.Reset();
      }
    }
  }

}
