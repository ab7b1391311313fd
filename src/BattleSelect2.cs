/*
 * Numbers the battle buttons of the current stage. Awake lays out Backyard's nine buttons and
 * hides the tenth. Each active button then gets a consecutive number, used as its label, its
 * unlock level and its battle index.
 */
using UnityEngine;

public class BattleSelect2 : MonoBehaviour 
{
	public GameObject[] bts;
	
	public LoadScene howToPlay;
	
	void Awake()
	{
		// A stage with no case below keeps this start of 1.
		int startLevel = 1;
		
		switch (Battle.currentStage)
		{
			case Stage.Backyard:
				
				// Backyard puts buttons 0 to 7 in two rows of four and button 8 centered below
				// them, so bts needs at least ten entries.
				UpdatePos(0, new Vector2(-300f, 200f));
				
				UpdatePos(1, new Vector2(-100f, 200f));
				
				UpdatePos(2, new Vector2(100f, 200f));
				
				UpdatePos(3, new Vector2(300f, 200f));
				
				UpdatePos(4, new Vector2(-300f, 0f));
				
				UpdatePos(5, new Vector2(-100f, 0f));
				
				UpdatePos(6, new Vector2(100f, 0f));
				
				UpdatePos(7, new Vector2(300f, 0f));
				
				UpdatePos(8, new Vector2(0f, -200f));
				
				bts[9].gameObject.SetActive(false);
				
				break;


			case Stage.Cafertia:
				startLevel = 10;
				
				break;

			case Stage.street:
				startLevel = 20;
				
				break;

			case Stage.desert:
				startLevel = 30;

				break;


			case Stage.snow:
				startLevel = 40;
				
				break;
		}
		
		// Hidden buttons are skipped without using up a number. Backyard gets 1 to 9, and Cafertia
		// with ten active buttons gets 10 to 19.
		for (int i = 0; i < bts.Length; i ++)
		{
			if(bts[i].activeSelf)
			{
				LockBt lockBt = bts[i].GetComponent<LockBt>();
				
				// Set in Awake so that LockBt.Start, which runs after every Awake in the loaded
				// scene, already sees it.
				lockBt.unlockAfter = startLevel;
				
				UILabel label = bts[i].GetComponentInChildren<UILabel>();
				
				label.text = startLevel.ToString();
				
				SetBattleIndex setBattleIndex = bts[i].GetComponent<SetBattleIndex>();
				
				setBattleIndex.index = startLevel;
				
				startLevel ++;
			}
		}
	}

    void Start()
    {
        // Only a normal-mode visit to Backyard sends the button to HowToPlay; otherwise it keeps
        // its inspector target.
        if (!BattleSelect1.isInExtremeMode && Battle.currentStage == Stage.Backyard)
        {
            howToPlay.levelToLoad = Level.HowToPlay;
        }

    }
	
	void UpdatePos(int index, Vector2 pos)
	{
		// The Vector2 becomes a Vector3 with z set to 0.
		bts[index].transform.localPosition = pos;
	}
}
