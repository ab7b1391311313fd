// The scenes: builds each scene's objects in code as Unity would load them (menu scenes here, Battle and HowToPlay in BattleScenes.cs), with blank art and silent clips.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

	/// <summary>
	/// Set when a scene has been built; the host clears it after giving the scene its first frame.
	/// </summary>
	public static bool loaded;

	public static void RegisterAll()
	{
		Register("Intro", Intro);
		Register("MainMenu", MainMenu);
		Register("BattleSelect1", BattleSelect1);
		Register("BattleSelect2", BattleSelect2);
		Register("Battle", Battle);
		Register("HowToPlay", HowToPlay);
		Register("Perks", Perks);
		Register("Credits", Credits);
		Register("Congulations", Congulations);
		Register("WinExtremeMode", WinExtremeMode);
	}

	static void Register(string name, Action build)
	{
		Engine.RegisterScene(name, () => { build(); loaded = true; });
	}

	// ---- shared helpers ----

	/// <summary>
	/// A new object, under parent when one is given.
	/// </summary>
	static GameObject Go(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		return go;
	}

	/// <summary>
	/// Adds a T to go, lets set fill in its fields, and returns go for the next one.
	/// </summary>
	static GameObject With<T>(this GameObject go, Action<T> set = null) where T : Component
	{
		T c = go.AddComponent<T>();
		if (set != null)
		{
			set(c);
		}
		return go;
	}

	static GameObject At(this GameObject go, float x, float y, float z = 0f)
	{
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// A silent clip, made once per name as an asset is (so the same music keeps playing across scenes).
	/// </summary>
	static AudioClip Clip(string name, float length)
	{
		AudioClip clip;
		if (!clips.TryGetValue(name, out clip))
		{
			clip = new AudioClip(name, length);
			clips[name] = clip;
		}
		return clip;
	}

	static UILabel Label(string name, string text, GameObject parent = null)
	{
		UILabel label = Go(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static UISprite Sprite(string name, string spriteName, GameObject parent = null)
	{
		UISprite sprite = Go(name, parent).AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>
	/// An NGUI button: a collider and a sliced sprite on the object, a "Label" child when text is given.
	/// </summary>
	static GameObject Button(string name, string sprite, string text = null, GameObject parent = null)
	{
		GameObject go = Go(name, parent).With<BoxCollider>().With<UISlicedSprite>(s => s.spriteName = sprite);
		if (text != null)
		{
			Label("Label", text, go);
		}
		return go;
	}

	/// <summary>
	/// The click sound as the button goes down.
	/// </summary>
	static GameObject Clicks(this GameObject go)
	{
		return go.With<PlayAudio>(p => p.clipToPlay = Clip("click", 0.2f));
	}

	/// <summary>
	/// A menu button that swaps to its "Down" sprite while pressed, clicks, and loads a scene on release.
	/// </summary>
	static GameObject SceneBtn(string name, string sprite, string text, Level level, GameObject parent = null)
	{
		return Button(name, sprite, text, parent).Clicks()
			.With<ButtonGUIToggle>(b => { b.OnTouchUpTexName = sprite; b.onTouchDownTexName = sprite + "Down"; })
			.With<LoadScene>(l => l.levelToLoad = level);
	}

	/// <summary>
	/// A flash for a script to turn on: a TweenColor, off, going white to red and back.
	/// </summary>
	static GameObject Flash(this GameObject go)
	{
		return go.With<TweenColor>(t => { t.enabled = false; t.to = new Color(1f, 0.3f, 0.3f, 1f); t.style = UITweener.Style.PingPong; t.duration = 0.5f; });
	}

	// ---- menu scenes ----

	static void Intro()
	{
		Go("Splash").With<GUITexture>().With<SplashScreen>()
			.With<LoadLevelWithDelay>(l => { l.levelToLoad = Level.MainMenu; l.delay = 2f; });
		Go("SoundManager").With<AudioSource>(a => a.loop = true).With<SoundManager>(s => s.audioSource = s.GetComponent<AudioSource>()).With<DontDestroyOnLoad>();
		Go("AdMob").With<InitAdMobOnAwake>();
	}

	static void MainMenu()
	{
		GameObject extreme = SceneBtn("ExtremeBtn", "extremeBtn", "EXTREME", Level.BattleSelect1).With<ShowExtremeModePopup>(s => s.isEnabled = true);
		extreme.SetActive(false);
		Go("MainMenu").With<MainMenu>(m => { m.extremeModeBt = extreme; m.mainMenuBgMusic = Clip("mainMenuMusic", 60f); })
			.With<ShowAdsAtStart>().With<InterstitalAds>().With<HomeBtn>().With<RemoveAdsOnBackBt>();
		SceneBtn("PlayBtn", "playBtn", "PLAY", Level.BattleSelect1).With<ShowExtremeModePopup>(s => s.isEnabled = false);
		Button("HowToPlayBtn", "howToPlayBtn", "HOW TO PLAY").Clicks()
			.With<ToggleMatOnPress>(t => t.mat = new Material("pressed")).With<LoadScene>(l => l.levelToLoad = Level.HowToPlay);
		SceneBtn("PerksBtn", "perksBtn", "PERKS", Level.Perks).Flash().With<ItemBtn>();
		Button("CreditsBtn", "creditsBtn", "CREDITS").Clicks()
			.With<ToggleMatOnPress>(t => t.mat = new Material("pressed")).With<LoadScene>(l => l.levelToLoad = Level.Credits);
		Button("MusicToggle", "musicOn").Clicks().With<ToggleMusic>(t => { t.onEnabledTexToUse = "musicOn"; t.onDisabledTexToUse = "musicOff"; });
		Button("SoundToggle", "soundOn").Clicks().With<ToggleSound>(t => { t.onEnabledTexToUse = "soundOn"; t.onDisabledTexToUse = "soundOff"; });
		Button("ShareBtn", "shareBtn").With<ShowShareHelperOnClick>();
		Button("PremiumBtn", "premiumBtn", "GET PREMIUM").With<PremiumWebLink>();
		Button("RemoveAdBtn", "removeAdBtn", "REMOVE ADS").With<RemoveAdOnClick>().With<RemoveAds>().With<ToggleAds>();
		Go("RateMe").With<RateMePluginExample>();
		Go("ShareDemo").With<DemoShareHelper>();
	}

	static void BattleSelect1()
	{
		var buttons = new List<GameObject> {
			SceneBtn("BackyardBtn", "backyardBtn", "BACKYARD", Level.BattleSelect2).With<SetStage>(t => t.stage = Stage.Backyard),
			SceneBtn("CafeteriaBtn", "cafeteriaBtn", "CAFETERIA", Level.BattleSelect2).With<SetStage>(t => t.stage = Stage.Cafertia),
			SceneBtn("StreetBtn", "streetBtn", "STREET", Level.BattleSelect2).With<SetStage>(t => t.stage = Stage.street),
			SceneBtn("DesertBtn", "desertBtn", "DESERT", Level.BattleSelect2).With<SetStage>(t => t.stage = Stage.desert),
			SceneBtn("SnowBtn", "snowBtn", "SNOW", Level.BattleSelect2).With<SetStage>(t => t.stage = Stage.snow),
			Button("NoFortsBtn", "noFortsBtn", "NO FORTS").Clicks(),
			SceneBtn("BackBtn", "backBtn", "BACK", Level.MainMenu) };
		// Locked until battle 50 is reached; left out of the popup's colliders, which it turns back on as it closes.
		Sprite("Lock", "lock", SceneBtn("GraveyardBtn", "graveyardBtn", "GRAVEYARD", Level.Battle)
			.With<SetStage>(t => t.stage = Stage.garvyard).With<SetBattleIndex>(b => b.index = 50).With<LockBt>(l => l.unlockAfter = 50));
		GameObject popup = Go("ExtremePopup");
		Sprite("Bg", "popupBg", popup);
		Label("Text", "EXTREME MODE\nTOUGHER, FASTER ENEMIES\nAND A BOSS AFTER EVERY BATTLE\nYOU HAVE 1 LIFE", popup);
		Button("ExtremeOkBtn", "okBtn", "OK", popup).Clicks().With<HideGameobject>(h => h.gameObjectToHide = popup);
		popup.With<EnableDisableColliders>(e => e.colliderToEnableDisable = buttons.ConvertAll(x => x.collider).ToArray()).SetActive(false);
		Go("BattleSelect1").With<BattleSelect1>(b => { b.extremeModePopup = popup; b.dontNeedFortsBt = buttons[5]; })
			.With<BackButton>(b => b.level = Level.MainMenu).With<InterstitalAds>();
	}

	/// <summary>
	/// Ten battle buttons Bt1..Bt10 in two rows; BattleSelect2 numbers them for the stage (and lays out the backyard's nine).
	/// </summary>
	static void BattleSelect2()
	{
		var bts = new GameObject[10];
		for (int i = 0; i < bts.Length; i++)
		{
			bts[i] = SceneBtn("Bt" + (i + 1), "battleBtn", "", Level.Battle).With<SetBattleIndex>().With<LockBt>().At(-400f + 200f * (i % 5), 100f - 200f * (i / 5));
			Sprite("Lock", "lock", bts[i]);
		}
		Go("BattleSelect2").With<BattleSelect2>(b => { b.bts = bts; b.howToPlay = bts[0].GetComponent<LoadScene>(); })
			.With<BackButton>(b => b.level = Level.BattleSelect1);
		SceneBtn("BackBtn", "backBtn", "BACK", Level.BattleSelect1);
	}

	static void Perks()
	{
		UILabel perkLabel = Label("PerkLabel", "SELECT A PERK");
		GameObject activate = Button("ActivateBtn", "activateBtn", "ACTIVATE").Clicks();
		Go("PerksManager").With<PerksManager>(p => { p.perkLabel = perkLabel; p.activateBt = activate; }).With<BackButton>(b => b.level = Level.MainMenu);
		PerkItem(Perk.Upgrade1, 9, "UPGRADE 1", "vestgreen");
		PerkItem(Perk.Upgrade2, 19, "UPGRADE 2", "vestblue");
		PerkItem(Perk.Upgrade3, 29, "UPGRADE 3", "vestgold");
		PerkItem(Perk.FreezeWaterBalloon, 34, "FREEZE WATER BALLOONS", "FreezeWaterBal 1");
		PerkItem(Perk.DBW12, 39, "DBW12", "shotgubnsoaker");
		PerkItem(Perk.W4, 44, "W4", "m16ccsoaker");
		SceneBtn("BackBtn", "backBtn", "BACK", Level.MainMenu);
	}

	/// <summary>
	/// A perk item named after its perk: SetPerk on the button, a flashing label (FlashLabel, TweenColor) as its child.
	/// </summary>
	static void PerkItem(Perk perk, int maxIndex, string text, string sprite)
	{
		GameObject item = Button(perk.ToString(), sprite).Clicks();
		GameObject label = Label("Label", text, item).gameObject.Flash()
			.With<FlashLabel>(f => { f.perk = perk; f.maxIndex = maxIndex; });
		item.With<SetPerk>(s => { s.perk = perk; s.maxIndex = maxIndex; s.tweenColorToDisable = label.GetComponent<TweenColor>(); });
	}

	static void Credits()
	{
		Go("Credits").With<BackButton>(b => b.level = Level.MainMenu);
		Label("Title", "CREDITS");
		Label("Text", "A WATER-BALLOON FORT DEFENCE\nMADE WITH UNITY, NGUI AND EX2D");
		Button("WebLink", "linkBtn", "VISIT OUR SITE").With<HyperLink>(h => h.url = "https://example.com/");
		SceneBtn("BackBtn", "backBtn", "BACK", Level.MainMenu);
	}

	static void Congulations()
	{
		Go("Congulations").With<Congulations>(c => c.endingSong = Clip("endingSong", 90f)).With<BackButton>(b => b.level = Level.MainMenu);
		Label("Title", "CONGRATULATIONS!\nEXTREME MODE IS UNLOCKED");
		Button("MoreGamesLink", "linkBtn", "MORE GAMES").With<HyperLink>(h => h.url = "https://example.com/games");
		SceneBtn("BackBtn", "backBtn", "MENU", Level.MainMenu);
	}

	static void WinExtremeMode()
	{
		Go("WinExtremeMode").With<PlayBgAudioAtStart>(p => p.bgMusicToPlay = Clip("endingSong", 90f)).With<BackButton>(b => b.level = Level.MainMenu);
		Label("Title", "YOU HAVE BEATEN EXTREME MODE!");
		Button("ShareBtn", "shareBtn", "SHARE").With<ShowShareHelperOnClick>();
		SceneBtn("BackBtn", "backBtn", "MENU", Level.MainMenu);
	}
}
