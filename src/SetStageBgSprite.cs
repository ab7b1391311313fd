/*
 * Sets the background sprite for a stage by mapping each stage to a sprite name and looking that
 * name up in bgSprite's own atlas.
 */
using UnityEngine;

public class SetStageBgSprite : MonoBehaviour {
  public exSprite bgSprite;
  
  private void Awake() {
    if (bgSprite == null) {
      // Falls back to a scene object named "Bg" when nothing is assigned; otherwise bgSprite stays
      // null and SetSpriteTo does nothing.
      if (GameObject.Find("Bg")) {
        bgSprite = GameObject.Find("Bg").GetComponent<exSprite>();
      }
    }
  }
  public void Init(Stage stage) {
    switch(stage) {
    case Stage.Backyard:
      SetSpriteTo("originalstage");
      break;
    case Stage.Cafertia:
      SetSpriteTo("Maincafeteria");
      break;
    case Stage.desert:
      SetSpriteTo("Desert2");
      break;
    case Stage.garvyard:
      SetSpriteTo("graveyard1");
      break;
    case Stage.snow:
      SetSpriteTo("Snow2");
      break;
    case Stage.street:
      SetSpriteTo("Street");
      break;
    }
  }

  void SetSpriteTo(string s) {
    if (bgSprite != null) {
      exAtlas atlas = bgSprite.atlas;
      bgSprite.SetSprite(atlas, atlas.GetIndexByName(s));
    }
  }
}
