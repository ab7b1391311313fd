/*
 * Runs a scene's sequence of numbered battles. Start sets the stage music, visuals, weather and ad
 * request, then the Init coroutine prepares the player, swaps stage scenery with fades on battles
 * 10, 20, 30, 40 and 50, and calls StartBattle. StartBattle either opens a timed fort-building
 * phase or goes straight to StartFight, which plays stage music and takes the kill count from
 * ManagerEnemies. OnEnemyDestroyed counts kills down and, when the count runs out, clears the
 * battle, or in extreme mode first adds a boss. LoadNextLevel then advances the static index and
 * stage and runs Init again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


/// <summary>
/// Serializable per-enemy-type counts, each defaulting to one.
/// </summary>
[Serializable]
public class BattleData
{
	public int numOfWeakKid=1;
	public int numOfBully=1;
	public int numOfWerewolfs=1;
	public int numOfAliens=1;
	public int numOfToyTruck=1;
	public int numOfZombie=1;
}

public class Battle : MonoBehaviour {

	/// <summary>
	/// The first Battle to wake keeps this reference; later instances leave it unchanged.
	/// </summary>
	public static Battle instance;
	/// <summary>
	/// Width (x) and depth (z) of the ground area the main camera sees, filled by
	/// CalculateScreenSize in Awake and read by GetRandomScreenPos.
	/// </summary>
	public static float width;
	public static float height;
	/// <summary>
	/// Static, so stage and battle index survive scene loads; LoadNextLevel keeps them in step,
	/// with an index below 10 giving Backyard and 50 or more giving garvyard.
	/// </summary>
	public static Stage currentStage = Stage.Backyard;
	public static int currentBattleIndex=1;
	
	public AudioClip buildFortBgMusic;
	public AudioClip backyardBgMusic;
	public AudioClip cafeteriaBgMusic;
	public AudioClip streetBgMusic;
	public AudioClip desertBgMusic;
	public AudioClip snowBgMusic;
	public AudioClip gaveyardBgMusic;
	
	
	/// <summary>
	/// True from the build phase in StartBattle until StartFight; OnGameOver checks it to cancel
	/// the pending fight.
	/// </summary>
	public static bool isInBuildFortsMode = true;
	/// <summary>
	/// When false, StartBattle skips the build phase and countdown and starts the fight at once.
	/// </summary>
	public static bool canBuildForts = true;

	public UILabel uiLabel;
	public TweenAlpha uiLabelTween;

	public UILabel countDownLabel;
	public TweenScale countDownTween;
	/// <summary>
	/// Length of the fort-building phase in seconds, also written to the countdown label as its
	/// first number.
	/// </summary>
	public float timer;

	public GameObject rootFortGuiGo;

	/// <summary>
	/// Kills still needed in the current battle, set from ManagerEnemies.Init and decremented by
	/// OnEnemyDestroyed.
	/// </summary>
	private int enemyCount = 0;

	/// <summary>
	/// Its enum name is used as the scene name loaded after the boss falls outside extreme mode.
	/// </summary>
	public Level winLevelToLoad;

	public GUITexture joyStickGuiTex;
	public Transform dpad;

	public SelectFort selectFort;

	public GameObject gameOverPopup;
	public Joystick   joyStick;

	public static bool isGameOver=false;

	public AddFortOnClick addFortOnClick;
	/// <summary>
	/// Allows one added boss per battle in extreme mode: Init resets it there and OnEnemyDestroyed
	/// sets it when the boss is added.
	/// </summary>
	bool bossBeenAddAfterEachBattle=false;
	/// <summary>
	/// Set when a battle is cleared and cleared again once the next battle's count is set; kills
	/// reported in between are ignored.
	/// </summary>
	bool battleBeenCleared=false;

	void Awake() {
		if(instance==null) {
			instance=this;
		}
		CalculateScreenSize();
	}

	/// <summary>
	/// Init redoes the stage scenery only on new-stage battles, so the first battle of a scene gets
	/// its background, environment and weather here.
	/// </summary>
	void Start () {
		isGameOver = false;

		if(SoundManager.instance!=null && buildFortBgMusic!=null) {
			SoundManager.instance.PlayBgMusic(buildFortBgMusic);
		}

		SetStageBgSprite bgSpriteSetter= GetComponent<SetStageBgSprite>();
		bgSpriteSetter.Init(currentStage);
		SetEnvirment enviromentSetter = GetComponent<SetEnvirment>();
		enviromentSetter.Init(currentStage);
		SetWeather weatherSetter = GetComponent<SetWeather>();
		weatherSetter.Clear();
		weatherSetter.Init(currentStage);
		// Requested early so OnGameOver can show the interstitial if it has loaded.
		AdMobAndroid.requestInterstital("ca-app-pub-0000000000000000/0000000000");
		StartCoroutine("Init");
		// The joystick is enabled only inside AdjustJoyStickPos, after its touch zone has been
		// set, 0.1 s from now.
		Invoke("AdjustJoyStickPos",0.1f);
	}

	/// <summary>
	/// Places the joystick touch area over the NGUI dpad, scaling its size from a 480x320 layout; on
	/// 960x640 both scales are 2.
	/// </summary>
	void AdjustJoyStickPos() {
		float baseWidth  =480.0f;
		float baseHeight =320.0f;

		float scaleX = Screen.width  / baseWidth;
		float scaleY = Screen.height / baseHeight;

		// The dpad is projected through the NGUI camera for its layer, giving screen pixels, the
		// same space as pixelInset.
		Camera guiCamera = NGUITools.FindCameraForLayer(dpad.gameObject.layer);
		Vector3 pos = guiCamera.WorldToScreenPoint(dpad.position);

		// The rect is resized first and then centred on the dpad's screen point, both in pixels.
		Rect rect = joyStickGuiTex.pixelInset;
		rect.width  *=  scaleX;
		rect.height *=  scaleY;
		rect.center = pos;
		joyStickGuiTex.pixelInset = rect;
		
		// The joystick takes the final pixel rect as its touch zone and is enabled only once the
		// zone is set.
		joyStick.touchZone = joyStickGuiTex.pixelInset;
		joyStick.enabled = true;
	}

	/// <summary>
	/// Rays go from the viewport corners (0,0) and (1,1) on the near plane, along the camera's
	/// forward axis, against layer 9 only; a missed ray leaves that corner at its near-plane point.
	/// Corners hit at (-10,0,-6) and (10,0,6) give width 20 and height 12. Without a main camera
	/// both statics keep their previous values.
	/// </summary>
	void CalculateScreenSize() {
		Camera cam = Camera.main;
		if(cam != null) {
			Vector3 topLeft = cam.ViewportToWorldPoint(new Vector3(0f,0f,cam.nearClipPlane));
			Vector3 bottomRight = cam.ViewportToWorldPoint(new Vector3(1f,1f,cam.nearClipPlane));
			RaycastHit hitInfo;
			int layerMask = 1<<9;
			if(Physics.Raycast(topLeft,cam.transform.forward,out hitInfo,Mathf.Infinity,layerMask)) {
				topLeft = hitInfo.point;
			}
			if(Physics.Raycast(bottomRight,cam.transform.forward,out hitInfo,Mathf.Infinity,layerMask)) {
				bottomRight = hitInfo.point;
			}
			width = (bottomRight-topLeft).x;
			height = (bottomRight-topLeft).z;
		}
	}
	
	/// <summary>
	/// Per-battle setup, run from Start and again from LoadNextLevel; it ends in StartBattle, so
	/// any fade or alert it waits on delays the build phase.
	/// </summary>
	IEnumerator Init() {
		// The flag is read only together with extreme mode, so only extreme mode resets it for the
		// new battle.
		if(BattleSelect1.isInExtremeMode) {
			bossBeenAddAfterEachBattle = false;
		}

		addFortOnClick.Reset();

		GameObject player = GameObject.FindGameObjectWithTag("Player");
		ApplyUpgrades applyUpgrades = player.GetComponent<ApplyUpgrades>();
		applyUpgrades.Init();
		MoveController moveController = player.GetComponent<MoveController>();
		GodMode godMode = player.GetComponent<GodMode>();
		// God mode replaces the speed the upgrades just set, keeping the upgraded value in
		// previousSpeed.
		if(godMode.isInGodMode && moveController!=null) {
			godMode.previousSpeed = moveController.speed;
			moveController.speed = godMode.speed;
		}

		applyUpgrades.Init();
		if(godMode.isInGodMode && moveController!=null) {
			godMode.previousSpeed = moveController.speed;
			moveController.speed = godMode.speed;
		}

		SelectWeapon selectWeapon = player.GetComponent<SelectWeapon>();
		selectWeapon.Init();

		selectFort.Init();

		SceneFade sceneFade = GetComponent<SceneFade>();
		// Fade out from 1 to 0 first; the values are reversed after the scenery swap to fade back
		// in.
		sceneFade.startFade = 1;
		sceneFade.endFade = 0;

		bool isNewStage=false;
		// Battles 10, 20, 30, 40 and 50 are the first of a stage as LoadNextLevel maps them, so
		// only they get the fade and scenery swap.
		switch(currentBattleIndex) {
		case 10:
			isNewStage=true;
			break;
		case 20:
			isNewStage=true;
			break;
		case 30:
			isNewStage=true;
			break;
		case 40:
			isNewStage=true;
			break;
		case 50:
			isNewStage=true;
			break;
		}


		if(isNewStage) {
			yield return sceneFade.StartCoroutine("StartFadingScene");
			// Handlers for the old stage's power-ups, forts and old ladies are removed before the
			// new stage's scenery is built.
			EventManager.RemovePowerUpsEventHandler();
			ManagerPerksPopup managerPerksPopup = GetComponent<ManagerPerksPopup>();
			if(managerPerksPopup!=null && managerPerksPopup.perkPopup.activeSelf) {
				managerPerksPopup.perkPopup.SetActive(false);
			}

			EventManager.RemoveFortsEventHandler();
			EventManager.RemoveOldLadyEventHandler();
			SetStageBgSprite bgSpriteSetter= GetComponent<SetStageBgSprite>();
			bgSpriteSetter.Init(currentStage);
			SetEnvirment enviromentSetter = GetComponent<SetEnvirment>();
			enviromentSetter.Init(currentStage);
			SetWeather weatherSetter = GetComponent<SetWeather>();
			weatherSetter.Clear();
			weatherSetter.Init(currentStage);
			sceneFade.startFade = 0;
			sceneFade.endFade = 1;
			yield return sceneFade.StartCoroutine("StartFadingScene");
			Alert alert = GetComponent<Alert>();
			// An alert appears only if CheckForAlerts reports one, and the battle waits until its
			// coroutine ends.
			if(alert.CheckForAlerts()) {
				yield return alert.StartCoroutine("ShowAlert");
				alert.HideAlert();
			}
		}

		PlayerInputs playerInput = player.GetComponent<PlayerInputs>();
		if(!playerInput.enabled) {
			playerInput.enabled = true;
		}
		if(!moveController.enabled)
			moveController.enabled = true;

		// Snow is the only stage where player input is set to slide.
		if(currentStage==Stage.snow) {
			playerInput.slid=true;
		}
		else {
			playerInput.slid=false;
		}
		StartBattle();
	}
	
	/// <summary>
	/// Picks a point on the y=0 plane inside the area measured by CalculateScreenSize, centred on
	/// the origin; with width 20 and height 12, x falls in [-10,10] and z in [-6,6].
	/// </summary>
	public static Vector3 GetRandomScreenPos() {
		float x = UnityEngine.Random.Range(-width/2,width/2);
		float y = 0;
		float z = UnityEngine.Random.Range(-height/2,height/2);
		return new Vector3(x,y,z);
	}
	
	/// <summary>
	/// Expects a non-empty array; a null slot comes back as null.
	/// </summary>
	public static GameObject GetRandom (GameObject[] go)
	{
		int random = UnityEngine.Random.Range(0, go.Length);
		
		GameObject myGo = go[random];
		if(myGo!=null) {
			return myGo;
		}
		return null;
	}
	
	/// <summary>
	/// Swaps each position, in place, with a random position anywhere in the array.
	/// </summary>
	public static void Shuffle(GameObject[] go)
	{
		for (int i = 0; i < go.Length; ++i)
		{
			GameObject temp = go[i];
			int random = UnityEngine.Random.Range(0, go.Length);
			go[i] = go[random];
			go[random] = temp;
		}
	}
	
	/// <summary>
	/// Build music restarts here because StartBattle runs for every battle, not only at scene
	/// start.
	/// </summary>
	void StartBattle() {
		if(SoundManager.instance!=null && buildFortBgMusic!=null) {
			SoundManager.instance.PlayBgMusic(buildFortBgMusic);
		}
		if(canBuildForts) {
			if(rootFortGuiGo!=null) {
				rootFortGuiGo.SetActive(true);
			}
			uiLabel.text = "BUILD FORTS";
			uiLabelTween.Reset();
			uiLabelTween.enabled = false;
			uiLabel.enabled = true;

			countDownLabel.text = timer.ToString();
			countDownTween.Reset();
			countDownTween.enabled = true;
			countDownLabel.enabled = true;
			isInBuildFortsMode = true;

			// A pending StartFight is cancelled before rescheduling, so only one fight start is
			// queued.
			if(!IsInvoking("StartFight")) {
				Invoke("StartFight",timer);
			}
			else {
				CancelInvoke("StartFight");
				Invoke("StartFight",timer);
			}
		}
		else {
			StartFight();
		}
	}

	/// <summary>
	/// Reached by Invoke after the build countdown, or directly from StartBattle when forts are
	/// off.
	/// </summary>
	void StartFight() {
		if(SoundManager.instance!=null) {
			switch(currentStage) {
			case Stage.Backyard:
				SoundManager.instance.PlayBgMusic(backyardBgMusic);
				break;
			case Stage.Cafertia:
				SoundManager.instance.PlayBgMusic(cafeteriaBgMusic);
				break;
			case Stage.desert:
				SoundManager.instance.PlayBgMusic(desertBgMusic);
				break;
			case Stage.garvyard:
				SoundManager.instance.PlayBgMusic(gaveyardBgMusic);
				break;
			case Stage.snow:
				SoundManager.instance.PlayBgMusic(snowBgMusic);
				break;
			case Stage.street:
				SoundManager.instance.PlayBgMusic(streetBgMusic);
				break;
			}
		}
		if(rootFortGuiGo!=null) {
			rootFortGuiGo.SetActive(false);
		}

		// Indexes up to 50 are numbered battles; beyond that the label reads as a boss battle.
		if(currentBattleIndex<=50) {
			if(uiLabel!=null) {
				uiLabel.text = "BATTLE "+currentBattleIndex;
				if(!uiLabel.enabled) {
					uiLabel.enabled = true;
				}
			}
		}
		else {
			if(uiLabel!=null) {
				uiLabel.text = "BOSS BATTLE ";
			}
		}

		countDownLabel.enabled = false;
		uiLabelTween.enabled = true;
		isInBuildFortsMode=false;
		ManagerPowerUps managerPowerUps = GetComponent<ManagerPowerUps>();
		managerPowerUps.Init();
		// Old ladies appear on every stage except Backyard, and not once the index passes 50.
		if(currentStage!=Stage.Backyard && currentBattleIndex<=50) {
			ManagerOldLadies managerOldLadies = GetComponent<ManagerOldLadies>();
			managerOldLadies.Init();
		}
		ManagerEnemies manager = GetComponent<ManagerEnemies>();
		// The returned count is the number of kills OnEnemyDestroyed waits for; the clear flag
		// resets only now, so kills reported after a clear and during the next build phase are
		// ignored.
		enemyCount = manager.Init(currentBattleIndex);
		battleBeenCleared=false;
	}
	
	/// <summary>
	/// Decrements the number on the countdown label and writes it back only while it stays between
	/// 1 and timer; with timer 10, "5" becomes "4", while "1" stays "1". The label text must parse
	/// as an int.
	/// </summary>
	void UpdateTimer() {
		int value = int.Parse(countDownLabel.text);
		value--;
		if(value <= timer && value > 0) {
			if(countDownLabel!=null) {
				countDownLabel.text = value.ToString();
			}
			countDownTween.Reset();
		}
	}

	public void OnEnemyDestroyed() {
		if(battleBeenCleared) {
			return;
		}
		enemyCount--;
		// Extreme mode adds one boss the first time the count runs out; enemyCount is not raised
		// here, so the next kill report takes it below zero and reaches the clear branch.
		if(enemyCount <= 0) {
			// Ends any active plane power-up once the counted enemies are gone.
			EventManager.StopPlaneEventHandler();
			if(BattleSelect1.isInExtremeMode==true && bossBeenAddAfterEachBattle==false) {
				ManagerEnemies managerEnemies = GetComponent<ManagerEnemies>();
				managerEnemies.AddBoss(true);
				bossBeenAddAfterEachBattle=true;
				// From battle 50 on, the added boss is the final fight, so power-up and old-lady
				// spawning stops.
				if(currentBattleIndex>49) {
					if(uiLabel!=null) {
						uiLabel.text = "BOSS BATTLE ";
					}
					ManagerPowerUps managerPowerUps = GetComponent<ManagerPowerUps>();
					managerPowerUps.StopAddingPowerUps();
					ManagerOldLadies managerOldLadies = GetComponent<ManagerOldLadies>();
					managerOldLadies.StopAddingOldLadies();
				}
			}
			else {
				battleBeenCleared=true;
				ManagerPowerUps managerPowerUps = GetComponent<ManagerPowerUps>();
				managerPowerUps.StopAddingPowerUps();
				ManagerOldLadies managerOldLadies = GetComponent<ManagerOldLadies>();
				managerOldLadies.StopAddingOldLadies();
				ManagerPerksPopup managerPerksPopup =  GetComponent<ManagerPerksPopup>();
				// A shown perk popup loads the next battle from its Activate button.
				if(!managerPerksPopup.CheckIfPerksUnlocked()) {
					LoadNextLevel();
				}
			}
		}
		else {
			// While kills remain, each kill asks ManagerEnemies for one more random enemy.
			ManagerEnemies manager = GetComponent<ManagerEnemies>();
			manager.AddRandomEnemy();
		}
	}
	public AudioClip bossDefeated;
	/// <summary>
	/// Plays the boss-defeated clip once, waits for its length, fades out and loads the win scene
	/// for the current mode; bossDefeated must be set, because its length is read even without a
	/// SoundManager.
	/// </summary>
	public IEnumerator OnBossDestroyed() {
		if(SoundManager.instance!=null) {
			SoundManager.instance.PlayBgMusic(bossDefeated);
			SoundManager.instance.audioSource.loop=false;
		}
		yield return new WaitForSeconds(bossDefeated.length);

		SceneFade sceneFade = GetComponent<SceneFade>();
		sceneFade.startFade = 1f;
		sceneFade.endFade = 0;
		yield return sceneFade.StartCoroutine("StartFadingScene");

		if(BattleSelect1.isInExtremeMode==false)
			Application.LoadLevel(winLevelToLoad.ToString());	
		else
			Application.LoadLevel("WinExtremeMode");
	}
	
	/// <summary>
	/// Advances to the next battle within this scene; the highest index reached is stored
	/// separately for normal and extreme mode, each with a default of 1.
	/// </summary>
	public void LoadNextLevel() {
		EventManager.RemoveEnemyEventHandler();
		currentBattleIndex++;

		if(BattleSelect1.isInExtremeMode==false) {
			if(currentBattleIndex>ManagerPlayerPrefs.GetInt("highestLevelReached",1)) {
				ManagerPlayerPrefs.SetInt("highestLevelReached",currentBattleIndex);
			}
		}
		else {
			if(currentBattleIndex>ManagerPlayerPrefs.GetInt("highestLevelReachedExtremeMode",1)) {
				ManagerPlayerPrefs.SetInt("highestLevelReachedExtremeMode",currentBattleIndex);
			}
		}

		// Ten battles per stage, so moving from 19 to 20 selects street, and Init then treats 20
		// as a new stage.
		if(currentBattleIndex<10) {
			currentStage = Stage.Backyard;
		}
		else if(currentBattleIndex>=10 && currentBattleIndex<20) {
			currentStage = Stage.Cafertia;
		}
		else if(currentBattleIndex>=20 && currentBattleIndex<30) {
			currentStage = Stage.street;
		}
		else if(currentBattleIndex>=30 && currentBattleIndex<40) {
			currentStage = Stage.desert;
		}
		else if(currentBattleIndex>=40 && currentBattleIndex<50) {
			currentStage = Stage.snow;
		}
		else {
			currentStage = Stage.garvyard;
		}

		// Both labels stay hidden until StartBattle or StartFight shows them for the new battle.
		uiLabel.enabled = false;
		countDownLabel.enabled = false;

		StartCoroutine("Init");
	}

	/// <summary>
	/// Sets the sprite by name from the atlas it already uses.
	/// </summary>
	public static void SetSprite(exSprite s,string spr ) {
		exAtlas atlas = s.atlas;
		s.SetSprite(atlas, atlas.GetIndexByName(spr));
	}

	/// <summary>
	/// Shows the popup, two banners and the interstitial if it is ready, then raises the game-over
	/// event that CallPlaneInput listens to.
	/// </summary>
	public void OnGameOver() {
		gameOverPopup.SetActive(true);
		AdMobAndroid.createBanner("ca-app-pub-0000000000000000/0000000000",
	                          AdMobAndroidAd.smartBanner,
	                          AdMobAdPlacement.TopCenter);
		AdMobAndroid.createBanner("ca-app-pub-0000000000000000/0000000000",
	                          AdMobAndroidAd.smartBanner,
	                          AdMobAdPlacement.BottomCenter);
		if(AdMobAndroid.isInterstitalReady()) {
			AdMobAndroid.displayInterstital();
		}
		EventManager.OnGameOverEventHandler();
		// During the build phase a fight is still scheduled, and cancelling it keeps the battle
		// from starting behind the popup.
		if(isInBuildFortsMode) {
			countDownTween.enabled = false;
			CancelInvoke("StartFight");
		}
	}
}
