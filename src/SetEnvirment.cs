/*
 * Shows the environment object that matches a stage. Init first deactivates all six assigned
 * environments, then activates only the one for the given stage. Unassigned fields are skipped,
 * and a stage with no case leaves everything hidden.
 */
using UnityEngine;

public class SetEnvirment : MonoBehaviour {
  public GameObject backyaredEnv;
  public GameObject cafeteiaEnv;
  public GameObject streetEnv;
  public GameObject desertEnv;
  public GameObject snowEnv;
  public GameObject gravyardEnv;

  public void Init(Stage stage) {
    // Clearing first is what removes the previous stage's scenery; without it, calling Init for a
    // new stage would leave two environments active.
    Clear();
    switch(stage) {
    case Stage.Backyard:
      if (backyaredEnv != null) {
        ShowGameObject(backyaredEnv);
      }
      break;
    case Stage.Cafertia:
      if (cafeteiaEnv != null) {
        ShowGameObject(cafeteiaEnv);
      }
      break;
    case Stage.desert:
      if (desertEnv != null) {
        ShowGameObject(desertEnv);
      }
      break;
    case Stage.garvyard:
      if (gravyardEnv != null) {
        ShowGameObject(gravyardEnv);
      }
      break;
    case Stage.snow:
      if (snowEnv != null) {
        ShowGameObject(snowEnv);
      }
      break;
    case Stage.street:
      if (streetEnv != null) {
        ShowGameObject(streetEnv);
      }
      break;
    }
  }

  private void ShowGameObject(GameObject go) {
    go.SetActive(true);
  }

  private void Clear() {
    if (backyaredEnv != null) {
      backyaredEnv.SetActive(false);
    }
    if (cafeteiaEnv != null) {
      cafeteiaEnv.SetActive(false);
    }
    if (streetEnv != null) {
      streetEnv.SetActive(false);
    }
    if (desertEnv != null) {
      desertEnv.SetActive(false);
    }
    if (snowEnv != null) {
      snowEnv.SetActive(false);
    }
    if (gravyardEnv != null) {
      gravyardEnv.SetActive(false);
    }
  }
}
