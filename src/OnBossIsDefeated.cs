/*
 * Reports a boss's death to Battle when its object is destroyed. Scene loads and app quit also
 * destroy it, so both are filtered out, and nothing is reported once the game is over.
 */
using UnityEngine;


public class OnBossIsDefeated : MonoBehaviour
{
	bool isQuitting;
	
	void OnDestroy()
	{
		if(!isQuitting)
		{
			if(!Application.isLoadingLevel)
			{
				if(!BattleSelect1.isInExtremeMode)
				{
					if(Battle.instance != null && !Battle.isGameOver)
					{
						Battle.instance.StartCoroutine("OnBossDestroyed");
					}
				}
				else
				{
					if (!Battle.isGameOver)
					{
						// In extreme mode battles up to index 49 count it as an ordinary enemy;
						// later battles run the boss-defeated sequence.
						if(Battle.currentBattleIndex <= 49)
						{
							if(Battle.instance != null)
							{
								Battle.instance.OnEnemyDestroyed();
							}
						}
						else
						{
							if(Battle.instance != null)
							{
								Battle.instance.StartCoroutine("OnBossDestroyed");
							}
						}
					}
				}
			}
		}
	}
	
	void OnApplicationQuit()
	{
		isQuitting = true;
	}
}
