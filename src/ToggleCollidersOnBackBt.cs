/*
 * On Android, each back-button press, read as Escape, flips one flag and applies it to every
 * assigned collider, so successive presses alternate between disabling and re-enabling them.
 */
using UnityEngine;

public class ToggleCollidersOnBackBt : MonoBehaviour {
    public Collider[] collidersToToggle;

    /// <summary>
    /// Starts true, so the first press disables the colliders.
    /// </summary>
    private bool isEnabled = true;

    void Update() {
        if (
          Application.platform == RuntimePlatform.Android
          && Input.GetKeyDown(KeyCode.Escape)
        ) {
            if (isEnabled) {
                isEnabled = false;
            } else {
                isEnabled = true;
            }
            ToggleColliders(isEnabled);
        }
    }

    void ToggleColliders(bool isActive) {
        if (collidersToToggle.Length > 0) {
            for (int i = 0; i < collidersToToggle.Length; i++) {
                collidersToToggle[i].enabled = isActive;
            }
        }
    }
}
