/*
 * A fort picker driven by previous and next buttons. Init rebuilds the choices from four forts
 * that every stage offers plus one tied to Battle.currentStage. Each selection change writes the
 * fort into AddFortOnClick, refreshes its count label, and swaps the fortGUI sprite and scale.
 * selectionIndex survives Init and removals and wraps at both ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelectFort : MonoBehaviour {
  public GameObject nextGoBt;
  public GameObject prevGoBt;
  /// <summary>
  /// Not reset by Init, so a rebuilt list keeps the earlier position whenever it is still in range.
  /// </summary>
  private int selectionIndex;
  public AddFortOnClick addFortOnClick;
  public UISlicedSprite fortGUI;
  private List<FortType> availableForts = new List<FortType>();

  private void Awake() {
    if (addFortOnClick == null) {
      addFortOnClick = GetComponent<AddFortOnClick>();
    }
    if (fortGUI == null) {
      fortGUI = GetComponent<UISlicedSprite>();
    }
  } 
	/// <summary>
	/// Start runs after Awake, so the fallback references are found before the first selection is
	/// applied.
	/// </summary>
	private void Start () {
    Init();
	}
 
  private void OnEnable() {
    if (prevGoBt != null) {
      UIEventListener.Get(prevGoBt).onPress += OnPrevGoBt;
    }
    if (nextGoBt != null) {
      UIEventListener.Get(nextGoBt).onPress += OnNextGoBt;
    }
  }
  
  private void OnDisable() {
    if (prevGoBt != null) {
      UIEventListener.Get(prevGoBt).onPress -= OnPrevGoBt;
    }
    if (nextGoBt != null) {
      UIEventListener.Get(nextGoBt).onPress -= OnNextGoBt;
    }
  }
  
  public void Init() {
    availableForts.Clear();
    availableForts.Add(FortType.Catapult);
    availableForts.Add(FortType.FootTrap);
    availableForts.Add(FortType.Mine);
    availableForts.Add(FortType.SmallFence);
    // A stage outside these six cases adds nothing, leaving four forts.
    switch(Battle.currentStage) {
    case Stage.Backyard:
      availableForts.Add(FortType.TreeFort);
      break;
    case Stage.Cafertia:
      availableForts.Add(FortType.TeacherDesk);
      break;
    case Stage.desert:
      availableForts.Add(FortType.SandCastle);
      break;
    case Stage.garvyard:
      availableForts.Add(FortType.Tombstone);
      break;
    case Stage.snow:
      availableForts.Add(FortType.SnowTree);
      break;
    case Stage.street:
      availableForts.Add(FortType.Dumpster);
      break;
    }
    SetSelectedFort(selectionIndex);
  }

  private void OnPrevGoBt(GameObject go, bool isDown) {
    if (isDown) {
      selectionIndex--;
      // Wraps to the last entry: with five forts, going back from 0 gives 4.
      if (selectionIndex < 0) {
        selectionIndex = availableForts.Count - 1;
      }
      SetSelectedFort(selectionIndex);
    }
  }
  
  private void OnNextGoBt(GameObject go, bool isDown) {
    if (isDown) {
      selectionIndex++;
      // With five forts, going forward from 4 gives 0. On an empty list the index becomes 0 and
      // SetSelectedFort does nothing.
      if (selectionIndex > availableForts.Count - 1) {
        selectionIndex = 0;
      }
      SetSelectedFort(selectionIndex);
    }
  }
  
  private void SetSelectedFort(int index) {
    // Out-of-range indices, including -1 from an empty list, leave the current fort and GUI
    // untouched.
    if (availableForts.Count > 0 && index >= 0 && index < availableForts.Count) { 
      FortType fortType = availableForts[index];
      addFortOnClick.fortToAdd = fortType;
      addFortOnClick.UpdateCountLabelForFort();
      UpdateFortGUI(fortType);
    }
  }
  
  private void UpdateFortGUI(FortType fort) {
    // Dumpster, SandCastle, SnowTree and TeacherDesk set no size, so they keep whatever scale the
    // previous fort left.
    switch(fort) {
    case FortType.Catapult:
      SetSpriteTo("catapult1");
      SetSize(2f, 3f);
      break;
    case FortType.Dumpster:
      SetSpriteTo("newimprovedumpster");
      break;
    case FortType.FootTrap:
      SetSpriteTo("foottrap");
      SetSize(1f, 2f);
      break;
    case FortType.Mine:
      // The mine sprite varies by stage, but its 2 by 1 scale does not.
      switch(Battle.currentStage) {
      case Stage.Backyard:
        SetSpriteTo("Mine_Backyard");
        break;
      case Stage.Cafertia:
        SetSpriteTo("Mine_Cafeteria");
        break;
      case Stage.desert:
        SetSpriteTo("Mine_Desert");
        break;
      case Stage.garvyard:
        SetSpriteTo("Mine_Graveyard");
        break;
      case Stage.snow:
        SetSpriteTo("Mine_Snow");
        break;
      case Stage.street:
        SetSpriteTo("Mine_Street");
        break;
      }
      SetSize(2f, 1f);
      break;
    case FortType.SandCastle:
      SetSpriteTo("sandcastle1");
      break;
    case FortType.SmallFence:
      SetSpriteTo("fence");
      SetSize(2f, 2f);
      break;
    case FortType.SnowTree:
      SetSpriteTo("SnowTree");
      break;
    case FortType.TeacherDesk:
      SetSpriteTo("TeachersDesk1");
      break;
    case FortType.Tombstone:
      SetSpriteTo("tombstone fort");
      SetSize(2f, 2f);
      break;
    case FortType.TreeFort:
      SetSpriteTo("NewTreeFort");
      SetSize(2f, 5f);
      break;
    }
  }

  private void SetSpriteTo(string s) {
    if (fortGUI != null) {
      fortGUI.spriteName = s;
    }
  }

  private void SetSize(float x, float y) {
    if (fortGUI != null) {
      // The Vector2 converts to a Vector3 with z set to 0.
      fortGUI.transform.localScale = new Vector2(x, y);
    }
  }

  /// <summary>
  /// Drops a fort and steps selection back. An index of 0 wraps to the last entry; an empty list
  /// gives -1, which SetSelectedFort ignores.
  /// </summary>
  public void RemoveFortFromSelection(FortType fortType) {
    availableForts.Remove(fortType);  
    selectionIndex--;
    if (selectionIndex < 0) {
      selectionIndex = availableForts.Count - 1;
    }
    SetSelectedFort(selectionIndex);
  }
}
