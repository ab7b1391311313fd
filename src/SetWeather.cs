/*
 * Shows the weather objects for a stage. Clear hides all four, and Init turns on the stage's
 * effect. On garvyard, Init picks a random effect and remembers the choice in PlayerPrefs.
 */
using UnityEngine;

public class SetWeather : MonoBehaviour 
{

	public GameObject fog;
	public GameObject snadStore;
	public GameObject rainThunder;
	public GameObject hail;
	
	/// <summary>
	/// Each reference is optional, and a null slot is skipped.
	/// </summary>
	public void Clear() 
	{
		if (fog != null) 
		{
			fog.SetActive(false);
		}
		if (snadStore != null)
		{
			snadStore.SetActive(false);
		}
		if (rainThunder != null)
		{
			rainThunder.SetActive(false);
		}
		if (hail != null)
		{
			hail.SetActive(false);
		}

	}

	/// <summary>
	/// Init only turns objects on and never off, so call Clear first to remove the previous stage's
	/// weather. Every stage with a case except garvyard deletes the remembered choice, so the next
	/// garvyard visit picks again. A stage with no case leaves both the objects and the key as they
	/// are.
	/// </summary>
	public void Init(Stage stage)
	{

		switch (stage)
		{
				
			case Stage.Backyard:
				{
					PlayerPrefs.DeleteKey("RandomWeather");
					break;
				}

			case Stage.Cafertia:
				{
					if(fog != null)
					{
						ShowGameObject(fog);
					}

					PlayerPrefs.DeleteKey("RandomWeather");

					break;
				}

			case Stage.desert:
				if (snadStore != null)
				{
					ShowGameObject(snadStore);
				}

				PlayerPrefs.DeleteKey("RandomWeather");

				break;

			case Stage.garvyard:
				
				// While the key exists, repeated garvyard battles reuse the stored choice. A
				// stored string that matches no case shows nothing.
				if (PlayerPrefs.HasKey("RandomWeather"))
				{
					string randomWeather = PlayerPrefs.GetString("RandomWeather");

                    switch (randomWeather)
                    {
                        case "fog":
                            ShowGameObject(fog);
                            break;

                        case "snadStore":
                            ShowGameObject(snadStore);
                            break;

                        case "rainThunder":
                            ShowGameObject(rainThunder);
                            break;
                    }
				}
				else
				{

                    // Hail is never part of the random pool.
                    var arrWeather = new GameObject[] { fog, snadStore, rainThunder};

                    Battle.Shuffle(arrWeather);

                    GameObject weather = Battle.GetRandom(arrWeather);

                    // If the picked slot is null, nothing is shown or stored, so the next Init
                    // picks again.
                    if (weather != null)
                    {
                        if (weather == fog)
                        {
                            PlayerPrefs.SetString("RandomWeather", "fog");
                        }
                        else if (weather == snadStore)
                        {
                            PlayerPrefs.SetString("RandomWeather", "snadStore");
                        }
                        else if (rainThunder)
                        {
                            PlayerPrefs.SetString("RandomWeather", "rainThunder");
                        }

                        ShowGameObject(weather);

                    }
				}
				break;


			case Stage.snow:

				if (hail != null)
				{
					ShowGameObject(hail);
				}
				PlayerPrefs.DeleteKey("RandomWeather");

				break;




			case Stage.street:

				if (rainThunder != null)
				{
					ShowGameObject(rainThunder);
				}
				PlayerPrefs.DeleteKey("RandomWeather");

				break;

		}
		
		
	}

	
	public void ShowGameObject(GameObject go)
	{
		go.SetActive(true);
	}

}
