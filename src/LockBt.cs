/*
 * Locks or unlocks a battle button at Start by comparing unlockAfter with the saved highest level
 * for the current mode.
 */
using UnityEngine;

public class LockBt : MonoBehaviour
{
	public int unlockAfter;

	public float lockedAlpha = 0.5f;

    void Start()
    {
		bool isInExtremeMode = BattleSelect1.isInExtremeMode;
			
		int highestLevelReached = 1;
		
		if (!isInExtremeMode)
		{
			highestLevelReached = ManagerPlayerPrefs.GetInt("highestLevelReached", 1);
		}
		else 
		{
			highestLevelReached = ManagerPlayerPrefs.GetInt("highestLevelReachedExtremeMode", 1);
		}

        // For example, a highest level of 12 locks a button with unlockAfter 15 but unlocks one
        // with 12. A locked button has dimmed widgets and a disabled collider, so it takes no
        // presses.
        if (highestLevelReached <  unlockAfter)
        {
            UIWidget[] uiWidgets = GetComponentsInChildren<UIWidget>();

            for (int i = 0; i < uiWidgets.Length; i++)
            {
                uiWidgets[i].alpha = lockedAlpha;
            }

            collider.enabled = false;
        }
		else 
		{
			// An unlocked button hides its direct child named Lock.
			transform.FindChild("Lock").gameObject.SetActive(false);
		}
    }

}
