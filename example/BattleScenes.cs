// The Battle and HowToPlay scenes: the fight and the tutorial, built in code as Unity would load them, with blank art and silent clips.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// GuiLayer splits drawing between Common's two cameras: the main camera's mask is every layer
	/// but this bit, and the GUI camera's mask is only this bit (1 &lt;&lt; 8 = 256). GroundLayer
	/// is set only on the Ground collider.
	/// </summary>
	const int GroundLayer = 9, GuiLayer = 8;
	/// <summary>
	/// The flash colour handed to every Flash component built here: the actors, the boss's zombie
	/// helpers and the player.
	/// </summary>
	static readonly Color Red = new Color(1f, 0f, 0f, 1f);
	/// <summary>
	/// The main camera looks straight down with world +z as screen-up, so (0, 0, -1) moves things
	/// toward the bottom of the screen. The weather scripts scroll their tiles along it.
	/// </summary>
	static readonly Vector3 Down = new Vector3(0f, 0f, -1f);

	// The scene's atlas: the sprites the scripts set by name; Spr adds each other sprite as it is used.
	static exAtlas art;
	/// <summary>
	/// Common gives the atlas a clone of this list on every build, so each scene's atlas starts
	/// from just these names. Names that Spr and FortPiece add go only into that scene's atlas.
	/// </summary>
	static readonly string[] battleSprites = {
		"originalstage", "Maincafeteria", "Desert2", "graveyard1", "Snow2", "Street", "foottrapsprung", "brokentrap",
		"Mine_Backyard", "Mine_Cafeteria", "Mine_Desert", "Mine_Graveyard", "Mine_Snow", "Mine_Street" };

	/// <summary>
	/// What the fort GUI and the player rig hand to the scene's script.
	/// </summary>
	class Rig
	{
		/// <summary>
		/// Common fills these fields, and Battle and HowToPlay read them. gui is the root that
		/// every screen object hangs under, fortGui is the fort picker's root, and the button
		/// fields hold the NGUI buttons that the scene scripts are wired to.
		/// </summary>
		public GameObject gui, player, fortGui, addFortBt, prevBt, nextBt, attackBt, weaponBt;
		/// <summary>
		/// Added disabled in Common; the scene scripts get it to turn on.
		/// </summary>
		public Joystick stick;
		public GUITexture stickTex;
		/// <summary>
		/// The dpad sprite's transform, placed in GUI space and set on GuiLayer so only the GUI
		/// camera draws it.
		/// </summary>
		public Transform dpad;
	}

	// ---- small builders ----

	static GameObject Tag(this GameObject go, string tag)
	{
		// Returns go so the call can sit inside a builder chain.
		go.tag = tag;
		return go;
	}

	/// <summary>
	/// Used at the end of a chain, after all components are added, so the object starts inactive
	/// for a script or popup to show later.
	/// </summary>
	static GameObject Off(this GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Setting transform.parent keeps the world position, but At then overwrites localPosition. The
	/// object therefore ends up exactly at (x, y, z) in the parent's space.
	/// </summary>
	static GameObject Under(this GameObject go, GameObject parent, float x = 0f, float y = 0f, float z = 0f)
	{
		go.transform.parent = parent.transform;
		return go.At(x, y, z);
	}

	/// <summary>
	/// A box collider, a trigger unless solid, of that size around (0, cy, 0).
	/// </summary>
	static GameObject Box(this GameObject go, float x, float y, float z, float cy = 0f, bool solid = false)
	{
		// The centre is raised by cy. For example, an actor's box is 3 tall with cy = 1, so it
		// spans y -0.5 to 2.5. Only Ground passes solid = true; every other box built here is a
		// trigger.
		return go.With<BoxCollider>(b => { b.size = new Vector3(x, y, z); b.center = new Vector3(0f, cy, 0f); b.isTrigger = !solid; });
	}

	/// <summary>
	/// Names missing from the atlas are appended to a copy of its list, and the copy is stored
	/// back, because an array can't grow. The lookup then runs again against the new names. A name
	/// already present is never added twice, so repeated sprites share one entry.
	/// </summary>
	static int ArtIndex(string name)
	{
		if (art.GetIndexByName(name) < 0)
		{
			List<string> names = new List<string>(art.names);
			names.Add(name);
			art.names = names.ToArray();
		}
		return art.GetIndexByName(name);
	}

	/// <summary>
	/// Needs art to be set, so Common creates the atlas before anything calls Spr.
	/// </summary>
	static GameObject Spr(this GameObject go, string name)
	{
		return go.With<exSprite>(s => s.SetSprite(art, ArtIndex(name)));
	}

	/// <summary>
	/// A sprite clip; a throwing one calls Attack.ThrowWaterBalloons halfway.
	/// </summary>
	static exSpriteAnimClip Ani(string name, float length, bool loop = false, bool throws = false)
	{
		// The event goes at half the clip's length. For example, Player_Throw is 0.5 long, so it
		// throws at 0.25, and an _Attack clip at 0.8 throws at 0.4.
		exSpriteAnimClip c = new exSpriteAnimClip { name = name, length = length, loop = loop };
		if (throws)
		{
			c.eventInfos.Add(new exSpriteAnimClip.EventInfo { time = length / 2f, methodName = "ThrowWaterBalloons" });
		}
		return c;
	}

	/// <summary>
	/// The clips on go; the first plays by default.
	/// </summary>
	static GameObject Anim(this GameObject go, params exSpriteAnimClip[] clips)
	{
		// clips[0] becomes the default, so at least one clip must be passed. An empty call would
		// index past the end. Callers order their clips so that the intended default comes first.
		return go.With<exSpriteAnimation>(a => { a.animations.AddRange(clips); a.defaultAnimation = clips[0]; });
	}

	static exSpriteAnimClip[] PlayerClips()
	{
		// Each call makes six new clip objects in a fixed order, idle first as the default.
		// Upgrades depends on this order when it picks clips by index.
		return new[] { Ani("Player_Idle", 0.6f, true), Ani("Player_Walk", 0.6f, true), Ani("Player_Throw", 0.5f, false, true),
			Ani("Player_W4", 0.6f, false, true), Ani("Player_DBW12", 0.6f, false, true), Ani("Player_GameOver", 1.5f) };
	}

	/// <summary>
	/// Walk (the default), idle, an attack that throws, and death.
	/// </summary>
	static exSpriteAnimClip[] Acts(string who)
	{
		// Walk comes first so it plays by default, matching the Walk state that AiFoe starts its
		// Ai in.
		return new[] { Ani(who + "_Walk", 0.6f, true), Ani(who + "_Idle", 0.6f, true), Ani(who + "_Attack", 0.8f, false, true), Ani(who + "_Die", 0.5f) };
	}

	static GameObject Actor(string name, string tag, int health)
	{
		// The sprite name is the lowercased object name, so "WeakKid" uses "weakkid". health and
		// maxHealth start equal.
		return Go(name).Tag(tag).Box(1.5f, 3f, 1.5f, 1f).Spr(name.ToLower()).With<Health>(h => h.health = h.maxHealth = health)
			.With<Flash>(f => f.flashColor = Red).With<FadeSprite>();
	}

	// ---- prefabs ----

	static GameObject Balloon(string name, string tag, float size = 0.5f, bool falls = false)
	{
		// Only the plane's balloon passes falls = true and gets gravity; the other balloons fly
		// flat. All of them share the one "splash" clip from the Clip cache.
		return Go(name).Tag(tag).Box(size, size, size).Spr(name.ToLower()).Anim(Ani("WaterBalloon_Fly", 0.4f, true), Ani("WaterBalloon_Expl", 0.3f))
			.With<Rigidbody>(r => r.useGravity = falls).With<WaterBalloon>(w => w.audioToPlay = Clip("splash", 0.4f)).With<DestroyOnBecameInvisible>();
	}

	/// <summary>
	/// A container of water balloons that Attack throws apart: each spot is x, yaw, z.
	/// </summary>
	static GameObject Volley(string name, params Vector3[] spots)
	{
		// The container is tagged with its own name, so "W4" carries the tag "W4".
		GameObject go = Go(name).Tag(name);
		foreach (Vector3 s in spots)
		{
			// Each spot's y is a yaw in degrees, not a height; the balloons all sit at local y 0.
			// For example, (-0.5, -15, 0) in the triple volley puts a balloon 0.5 left, turned 15
			// degrees the other way. W4's spots differ only in z (0, -1, -2), so its balloons sit
			// in a straight line.
			Balloon("WaterBalloon", "PlayerWaterBalloon").Under(go, s.x, 0f, s.z).transform.localRotation = Quaternion.Euler(0f, s.y, 0f);
		}
		return Engine.Prefab(go);
	}

	static GameObject AiFoe(string name, Enemy.TypeEnemy type, int health, float speed, GameObject balloon, bool trapKills, params exSpriteAnimClip[] more)
	{
		List<exSpriteAnimClip> clips = new List<exSpriteAnimClip>(Acts(name));
		clips.AddRange(more);
		// The clips are Acts(name) followed by any extras, so walk stays the default.
		// DiffericultLevel gets health + 1 and the speed truncated plus 1. For example, Bully (2,
		// 1.5) gives hpIncrease 3 and speedIncrease 2, and Werewolf (3, 3) gives 4 and 4.
		GameObject go = Actor(name, "Enemy", health).Anim(clips.ToArray()).With<NavMeshAgent>(n => n.speed = speed).With<Freeze>()
			.With<Attack>(a => { a.projectileToUse = balloon; a.spawnPoint = new Vector3(0f, 1f, -1f); a.speed = 400f; a.audioToPlay = Clip("enemyThrow", 0.3f); })
			.With<Idle>(s => { s.animToPlay = name + "_Idle"; s.attackWaitTime = 2f; }).With<Walk>(s => s.animToPlay = name + "_Walk")
			.With<AttackAiState>(s => s.animToPlay = name + "_Attack").With<AttackForts>(s => s.animToPlay = name + "_Attack")
			.With<FreezeAiState>().With<Destory>(s => s.animToPlay = name + "_Die")
			.With<DiffericultLevel>(d => { d.hpIncrease = health + 1; d.speedIncrease = (int)speed + 1; d.waterballoonSpeed = 600f; });
		// Ai is added in a separate statement because its lambda reads go. A lambda can't read go
		// inside go's own initializer, and With runs the lambda at once. Walk was added above, so
		// GetComponent finds it and the Ai starts walking.
		return go.With<Ai>(a => { a.typeEnemy = type; a.footTrapDestoryInstantly = trapKills; a.destroyAudioToPlay = Clip("enemyDie", 0.5f);
			a.currentAiState = go.GetComponent<Walk>(); });
	}

	static exSpriteAnimClip[] ZombieClips()
	{
		// Walk comes first as the default; Zombie_Expl is the death clip that Destory plays.
		return new[] { Ani("Zombie_Walk", 0.6f, true), Ani("Zombie_Idle", 0.6f, true), Ani("Zombie_Expl", 0.5f) };
	}

	/// <summary>
	/// A boss's zombie helper on ZombieAi, moved by its CharacterController.
	/// </summary>
	static GameObject MiniBoss(string name)
	{
		// The CharacterController trigger has the same shape as the player's: centre at y 1,
		// radius 0.75, height 3. health is set to 1, but maxHealth is not set.
		GameObject go = Go(name).Tag("Zombie").With<CharacterController>(c => { c.center = new Vector3(0f, 1f, 0f); c.radius = 0.75f; c.height = 3f; c.isTrigger = true; })
			.Spr("zombie").Anim(ZombieClips()).With<Health>(h => h.health = 1).With<Flash>(f => f.flashColor = Red).With<FadeSprite>()
			.With<Freeze>().With<NavMeshAgent>().With<ZombieIdle>(s => s.animToPlay = "Zombie_Idle").With<FreezeAiState>()
			.With<Destory>(s => s.animToPlay = "Zombie_Expl");
		// ZombieWalk and ZombieAi are added after the chain for the same reason as in AiFoe: their
		// lambdas read go. ZombieAi comes last, so ZombieWalk already exists when currentAiState
		// is set.
		go.With<ZombieWalk>(s => { s.animToPlay = "Zombie_Walk"; s.speed = 3f; s.controller = go.GetComponent<CharacterController>(); });
		return go.With<ZombieAi>(z => { z.isMiniBoss = true; z.typeEnemy = Enemy.TypeEnemy.zombie; z.destroyAudioToPlay = Clip("zombieExpl", 0.5f);
			z.currentAiState = go.GetComponent<ZombieWalk>(); });
	}

	/// <summary>
	/// A fort piece (tag Fort) with its health and the trigger around it that sets enemies on it.
	/// </summary>
	static GameObject FortPiece(string name, string sprite, int health)
	{
		// The box is 1.5 tall with its centre at 0.75, so it rests on y 0. destroyedSprite is the
		// lowercased name plus "broken", so "TreeFort" gives "treefortbroken".
		GameObject go = Go(name).Tag("Fort").Box(2f, 1.5f, 1f, 0.75f).Spr(sprite).With<Health>(h => h.health = h.maxHealth = health).With<FadeSprite>()
			.With<Fort>(f => { f.destroyedSprite = name.ToLower() + "broken"; f.destroyAudioToPlay = Clip("fortBreak", 0.5f); });
		// No object uses the broken sprite yet, so Spr never adds it. Registering it here puts it
		// in the atlas for Fort to switch to by name. The three tombstone pieces share one name,
		// so it is added once.
		ArtIndex(name.ToLower() + "broken");
		// A 7 by 3 by 7 trigger at the piece's own origin, tagged so that enemies inside it are
		// set on this fort.
		Go("EnemyFortAttackTrigger", go).Tag("EnemyFortAttackTrigger").Box(7f, 3f, 7f, 1f).At(0f, 0f, 0f);
		return go;
	}

	/// <summary>
	/// A fort placed on the ground: a root tagged Fort (so show lists it) over a part with its own tag.
	/// </summary>
	static GameObject Trap(string name, string partTag, string sprite)
	{
		// The root has no collider or sprite. The child carries both, under the name and tag
		// partTag, and callers reach it as GetChild(0).
		GameObject go = Go(name).Tag("Fort");
		Go(partTag, go).Tag(partTag).Box(1.5f, 1f, 1.5f, 0.5f).Spr(sprite).With<FadeSprite>().At(0f, 0f, 0f);
		return go;
	}

	/// <summary>
	/// Fills every fort prefab field on the AddFortOnClick that Common passes in, each with its own
	/// health: tree 8, fence 4, dumpster 6, sand castle 5, snow tree 6, desk 6, tombstone pieces 3,
	/// catapult 4.
	/// </summary>
	static void Forts(AddFortOnClick a)
	{
		a.treeFort = Engine.Prefab(FortPiece("TreeFort", "NewTreeFort", 8));
		a.smallFence = Engine.Prefab(FortPiece("SmallFence", "fence", 4));
		a.dumpster = Engine.Prefab(FortPiece("Dumpster", "newimprovedumpster", 6));
		a.sandCastle = Engine.Prefab(FortPiece("SandCastle", "sandcastle1", 5));
		a.snowTree = Engine.Prefab(FortPiece("SnowTree", "SnowTree", 6));
		a.teacherDesk = Engine.Prefab(FortPiece("TeacherDesk", "TeachersDesk1", 6));
		GameObject tomb = Go("Tombstone");
		// i runs -1, 0, 1, putting three tombstone pieces at x -3, 0 and 3. Each piece has its own
		// Fort, health and attack trigger, while the Tombstone root has no tag.
		for (int i = -1; i <= 1; i++)
		{
			FortPiece("TombstoneFort", "tombstone", 3).Under(tomb, 3f * i);
		}
		a.tombstone = Engine.Prefab(tomb);
		// The catapult's root holds a 12 by 4 by 12 trigger with the Catapult and Attack scripts,
		// firing every 2 at speed 500. The visible piece is a child.
		GameObject cat = Go("Catapult").Box(12f, 4f, 12f, 1f).With<Catapult>(c => c.fireRate = 2f).With<Attack>(t => {
			t.projectileToUse = Engine.Prefab(Balloon("CatapultWaterBalloon", "CatapultWaterBalloon"));
			t.spawnPoint = new Vector3(0f, 2f, 1.2f); t.speed = 500f; t.audioToPlay = Clip("catapult", 0.3f); });
		// GetComponent on cat looks only at the root, so catapultTrigger is the root's 12-wide
		// box, not the child piece's own 2-wide one.
		FortPiece("Catapult", "catapult1", 4).Anim(Ani("Catapult_Idle", 1f, true)).Under(cat).GetComponent<Fort>().catapultTrigger = cat.GetComponent<BoxCollider>();
		a.catapult = Engine.Prefab(cat);
		GameObject trap = Trap("FootTrap", "FootTrap", "foottrap");
		// GetChild(0) is the part that Trap made, so FootTrap sits on the tagged child with the
		// collider.
		trap.transform.GetChild(0).gameObject.With<FootTrap>(f => f.audioToPlay = Clip("trap", 0.3f));
		a.footTrap = Engine.Prefab(trap);
		GameObject mine = Trap("Mine", "Mine", "Mine_Backyard");
		// The mine's part gets an idle clip as the default and reuses the balloon burst clip,
		// lengthened to 0.5.
		mine.transform.GetChild(0).gameObject.Anim(Ani("Mine_Idle", 1f, true), Ani("WaterBalloon_Expl", 0.5f)).With<Mine>();
		a.mine = Engine.Prefab(mine);
	}

	static GameObject Pickup(string name, PowerUpType type)
	{
		// Pickups drift along (0, 0, -1) at speed 2, toward the bottom of the screen, and are
		// removed once they leave it.
		return Engine.Prefab(Go(name).Tag("Powerup").Box(1.5f, 3f, 1.5f, 1f).Spr(name.ToLower()).With<DestroyOnBecameInvisible>()
			.With<PowerUp>(p => { p.type = type; p.moveDir = new Vector3(0f, 0f, -1f); p.speed = 2f; p.clip = Clip("pickUp", 0.3f); }));
	}

	/// <summary>
	/// A weather layer: a screen-sized trigger over three tiles tagged pieceTag, scrolled down it by the layer's script.
	/// </summary>
	static GameObject Weather(string name, string pieceTag)
	{
		// The root's 30 by 20 trigger matches the Ground box. The first child is the strip of
		// tiles that each layer's script is given as transformToUse.
		GameObject go = Go(name).Box(30f, 1f, 20f);
		GameObject strip = Go(name + "Pieces", go);
		for (int i = -1; i <= 1; i++)
		{
			// Tiles sit at z -10, 0 and 10, each scaled to 30 by 10, so together they span z -15
			// to 15 over the 20-deep ground. The sprite is the lowercased layer name, so
			// "RainThunder" uses "rainthunder".
			Go(name + "Piece", strip).At(0f, 0f, 10f * i).Tag(pieceTag).Spr(name.ToLower()).With<MeshRenderer>().With<BoxCollider>()
				.transform.localScale = new Vector3(30f, 1f, 10f);
		}
		return go;
	}

	// ---- what both scenes share ----

	/// <summary>
	/// Cameras, ground, background, the GUI (player labels and buttons, joystick, dpad, fort GUI) and the player rig.
	/// The GUI is built at the origin and moved far off the field last (call Done).
	/// </summary>
	static Rig Common()
	{
		// A new atlas on every build. It must come before every Spr call below, including the ones
		// in Forts and Volley.
		art = new exAtlas((string[])battleSprites.Clone());
		Rig r = new Rig();
		// Turned 90 degrees about x, the camera at y 20 looks straight down with +z as screen-up.
		// An orthographic size of 10 shows 20 units top to bottom, the ground's full depth.
		Go("Main Camera").At(0f, 20f, 0f).Tag("MainCamera").With<Camera>(c => { c.orthographic = true; c.orthographicSize = 10f; c.cullingMask = ~(1 << GuiLayer); })
			.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		// A solid box 1 tall centred at y -1 has its top face at -0.5, where Bg is placed.
		Go("Ground").At(0f, -1f, 0f).Tag("Ground").Box(30f, 1f, 20f, 0f, true).layer = GroundLayer;
		r.gui = Go("GUI");
		// Size 320 gives a view 640 units tall in GUI space. Sitting under gui, this camera moves
		// with the GUI when a scene shifts it off the field.
		Go("GUI Camera", r.gui).At(0f, 0f, -10f).With<Camera>(c => { c.orthographic = true; c.orthographicSize = 320f; c.cullingMask = 1 << GuiLayer; });
		r.stick = Go("Joystick", r.gui).With<GUITexture>(t => t.pixelInset = new Rect(0f, 0f, 64f, 64f)).With<Joystick>(j => j.enabled = false).GetComponent<Joystick>();
		r.stickTex = r.stick.GetComponent<GUITexture>();
		// At is given only x and y, so z stays 0. The layer is set next, because the GUI camera
		// draws only GuiLayer.
		r.dpad = Sprite("Dpad", "dpad", r.gui).gameObject.At(-380f, -220f).transform;
		r.dpad.gameObject.layer = GuiLayer;

		UILabel health = Label("HealthLabel", "x 3", r.gui), ammo = Label("AmmoLabel", "", r.gui), planeTimer = Label("PlaneTimerLabel", "", r.gui);
		// Ammo and the plane timer start hidden; Ammo and CallPlaneInput are handed these labels.
		ammo.enabled = planeTimer.enabled = false;
		r.attackBt = Button("AttackBtn", "attackBtn", null, r.gui);
		// Flash adds the disabled TweenColor that PlayerInputs gets as weaponTween.
		r.weaponBt = Button("WeaponBtn", "Defualt", null, r.gui).Flash();

		GameObject player = r.player = Go("Player").Tag("Player");
		// The clips and an Attack throwing forward at 750 sit on the sprite child, not on the
		// player root.
		Go("PlayerSprite", player).Spr("player").Anim(PlayerClips()).With<Attack>(a => { a.dir = Vector3.forward; a.speed = 750f; });
		Go("EnemyAttackRange", player).Tag("EnemyAttackRangeTrigger").Box(10f, 4f, 10f, 1f);
		// Forts are placed 2.5 ahead of the player, in +z toward the top of the screen.
		Transform fortSpawn = Go("FortSpawnPoint", player).At(0f, 0f, 2.5f).transform;

		r.fortGui = Go("FortGUI", r.gui);
		UILabel count = Label("FortCountLabel", "2X", r.fortGui);
		r.prevBt = Button("PrevFortBtn", "arrowLeft", null, r.fortGui);
		r.nextBt = Button("NextFortBtn", "arrowRight", null, r.fortGui);
		// prevBt and nextBt are already set when these lambdas run, since With calls them at once.
		// Forts(a) builds every fort prefab during this step.
		r.addFortBt = Button("AddFortBtn", "catapult1", null, r.fortGui)
			.With<AddFortOnClick>(a => { a.countLabel = count; a.spawnPoint = fortSpawn; a.audioClipToPlay = Clip("placeFort", 0.4f); Forts(a); })
			.With<SelectFort>(s => { s.prevGoBt = r.prevBt; s.nextGoBt = r.nextBt; });

		GameObject balloon = Engine.Prefab(Balloon("WaterBalloon", "PlayerWaterBalloon"));
		// The player shares the CharacterController shape of the zombie helpers. Base move speed
		// is 3.75, and GodMode runs 10 at speed 7. ApplyUpgrades is filled by Upgrades.
		player.With<CharacterController>(c => { c.center = new Vector3(0f, 1f, 0f); c.radius = 0.75f; c.height = 3f; c.isTrigger = true; })
			.With<Health>().With<Flash>(f => f.flashColor = Red).With<GodMode>(g => { g.time = 10f; g.speed = 7f; })
			.With<MoveController>(m => m.speed = 3.75f).With<Ammo>(a => a.ammoLabel = ammo)
			.With<SelectWeapon>(s => { s.weaponBt = r.weaponBt; s.weaponSprite = r.weaponBt.GetComponent<UISlicedSprite>(); })
			.With<ApplyUpgrades>(Upgrades)
			.With<CallPlaneInput>(c => { c.timer = 10f; c.timerLabel = planeTimer; })
			.With<TrippleWaterBalloon>(t => t.timer = 20f).With<ThrowGrenades>(t => t.timer = 20f)
			.With<PlayerInputs>(p => {
				// The weapon button's TweenColor comes from Flash on the button built above.
				p.attackBt = r.attackBt; p.joystick = r.stick; p.fortGUI = r.fortGui; p.weaponTween = r.weaponBt.GetComponent<TweenColor>();
				p.waterBalloon = balloon;
				p.freezeWaterBalloon = Engine.Prefab(Balloon("FreezeWaterBalloon", "FreezeWaterBalloon"));
				// The triple volley fans out at -15, 0 and 15 degrees. DBW12 fans six balloons
				// from -25 to 25 degrees in steps of 10, spaced 0.3 apart in x.
				p.trippleWaterBalloon = Volley("TrippleWaterBalloon", new Vector3(-0.5f, -15f, 0f), new Vector3(0f, 0f, 0f), new Vector3(0.5f, 15f, 0f));
				p.w4 = Volley("W4", new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, -1f), new Vector3(0f, 0f, -2f));
				p.dbw12 = Volley("DBW12", new Vector3(-0.75f, -25f, 0f), new Vector3(-0.45f, -15f, 0f), new Vector3(-0.15f, -5f, 0f),
					new Vector3(0.15f, 5f, 0f), new Vector3(0.45f, 15f, 0f), new Vector3(0.75f, 25f, 0f));
				p.grenade = Engine.Prefab(Balloon("Grenade", "Grenade"));
				p.waterBalloonAudioClipThrow = Clip("throw", 0.3f); p.shootAudioToPlay = Clip("shoot", 0.3f); })
			.With<global::Player>(p => { p.healthUILabel = health; p.joystick = r.stick;
				p.gameOverAudioToPlay = Clip("gameOver", 2f); p.hitAudioToPlay = Clip("hit", 0.3f); p.powerUpAudioToPlay = Clip("powerUp", 0.5f); });
		// Starts at z -6, toward the bottom of the camera's z -10 to 10 view.
		player.transform.position = new Vector3(0f, 0f, -6f);
		Go("Bg").At(0f, -0.5f, 0f).Spr("originalstage").With<FadeableSprite>();
		return r;
	}

	/// <summary>
	/// Each tier's clips under the names PlayerInputs plays, and its max health and speed.
	/// </summary>
	static void Upgrades(ApplyUpgrades u)
	{
		// Three separate calls give each tier its own clip objects. The names stay the same, so
		// PlayerInputs plays them by the same names whichever tier is active.
		exSpriteAnimClip[] g = PlayerClips(), b = PlayerClips(), o = PlayerClips();
		u.idleGreenUpgrade = g[0]; u.walkGreenUpgrade = g[1]; u.throwGreenUpgrade = g[2]; u.dBW12GreenUpgrade = g[3]; u.shotgunGreenUpgrade = g[4]; u.gameOverGreenUpgrade = g[5];
		u.idleBlueUpgrade = b[0]; u.walkBlueUpgrade = b[1]; u.throwBlueUpgrade = b[2]; u.m16BlueUpgrade = b[3]; u.shotgunBlueUpgrade = b[4]; u.gameOverBlueUpgrade = b[5];
		u.idleGoldUpgrade = o[0]; u.walkGoldUpgrade = o[1]; u.throwGoldUpgrade = o[2]; u.m16GoldUpgrade = o[3]; u.shotgunGoldUpgrade = o[4]; u.gameOverGoldUpgrade = o[5];
		// Max health rises in steps of 3. Speed rises in steps of 0.75 from the base 3.75 set in
		// Common: 4.5, 5.25, 6.
		u.upgrade1MaxHp = 6; u.upgrade2MaxHp = 9; u.upgrade3MaxHp = 12;
		u.upgrade1Speed = 4.5f; u.upgrade2Speed = 5.25f; u.upgrade3Speed = 6f;
	}

	// ---- the scenes ----

	static void Battle()
	{
		// Common runs first so the atlas, player and GUI exist before anything below refers to
		// them.
		Rig r = Common();
		GameObject gui = r.gui, battle = Go("Battle");
		UILabel battleLabel = Label("BattleLabel", "", gui), countDown = Label("CountDownLabel", "", gui);
		battleLabel.gameObject.With<TweenAlpha>(t => { t.enabled = false; t.from = 1f; t.to = 0f; t.duration = 2f; });
		battleLabel.enabled = countDown.enabled = false;
		// The count-down scales down from 2 when the script enables it, and on finishing sends
		// "UpdateTimer" to the Battle object.
		countDown.gameObject.With<TweenScale>(t => { t.enabled = false; t.from = new Vector3(2f, 2f, 2f); t.eventReceiver = battle; t.callWhenFinished = "UpdateTimer"; });

		GameObject pausePopup = Go("PausePopup", gui), pauseBt = Button("PauseBtn", "pauseBtn", null, gui).With<ShowGameObject>(s => s.gameObjectToShow = pausePopup);
		// The GUI colliders that the pause popup and the back key switch off while paused and
		// restore on resume.
		Collider[] guiColliders = { r.attackBt.collider, r.weaponBt.collider, pauseBt.collider, r.addFortBt.collider, r.prevBt.collider, r.nextBt.collider };
		Label("PauseLabel", "PAUSED", pausePopup);
		Button("ResumeBtn", "resumeBtn", "RESUME", pausePopup).With<HideGameobject>(h => h.gameObjectToHide = pausePopup);
		Button("QuitBtn", "quitBtn", "MENU", pausePopup).With<ShowInterstitalAds>().With<LoadScene>(l => l.levelToLoad = Level.MainMenu);
		// Everything is added before Off, so the popup starts inactive with its scripts already
		// wired.
		pausePopup.With<PauseUnpause>(p => { p.controller = r.player.GetComponent<CharacterController>(); p.joyStick = r.stick; })
			.With<EnableDisableColliders>(e => e.colliderToEnableDisable = guiColliders).With<BackButton>(b => b.level = Level.MainMenu).Off();
		Go("BackKey").With<PauseOnBackBt>().With<ToggleGameObjectOnBackBt>(t => t.gameObjectToUse = pausePopup)
			.With<ToggleCollidersOnBackBt>(t => t.collidersToToggle = guiColliders).With<RemoveAdsOnBackBt>();

		GameObject gameOver = Go("GameOverPopup", gui);
		Label("GameOverLabel", "GAME OVER", gameOver);
		Button("RetryBtn", "retryBtn", "RETRY", gameOver).With<LoadScene>(l => l.levelToLoad = Level.Battle);
		Button("MenuBtn", "menuBtn", "MENU", gameOver).With<ShowInterstitalAds>().With<LoadScene>(l => l.levelToLoad = Level.MainMenu);
		gameOver.Off();

		GameObject perk = Go("PerkPopup", gui);
		UILabel perkTitle = Label("PerkTitleLabel", "", perk), perkMessage = Label("PerkMessageLabel", "", perk), perkAmmo = Label("PerkAmmoLabel", "", perk);
		UISlicedSprite[] perkSprites = { Button("PerkSprite1", "", null, perk).GetComponent<UISlicedSprite>(),
			Button("PerkSprite2", "", null, perk).GetComponent<UISlicedSprite>(), Button("PerkSprite3", "", null, perk).GetComponent<UISlicedSprite>() };
		GameObject activate = Button("ActivateNowBtn", "activateBtn", "ACTIVATE NOW", perk);
		perk.Off();

		UILabel alertLabel = Label("AlertLabel", "", gui);
		GameObject skipAlert = Button("SkipAlertBtn", "skipBtn", "SKIP", gui);
		// Everything built under gui keeps its local position, so moving the root carries the
		// whole GUI, with its camera, to x 1000, away from the field. It must come after the last
		// GUI object is added.
		gui.transform.position = new Vector3(1000f, 0f, 0f);

		GameObject env = Go("Environment");
		GameObject[] envs = new GameObject[6];
		string[] stages = { "Backyard", "Cafeteria", "Street", "Desert", "Snow", "Graveyard" };
		// envs follows the order of stages, and SetEnvirment below relies on it: 0 backyard
		// through 5 graveyard. Each sprite is named like "backyardProps".
		for (int i = 0; i < envs.Length; i++)
		{
			envs[i] = Go(stages[i] + "Env", env).Spr(stages[i].ToLower() + "Props").Off();
		}

		// Rain and hail tag their tiles "Fog", like fog itself; only the sand storm uses its own
		// tag.
		GameObject fog = Weather("Fog", "Fog"), sand = Weather("SandStorm", "SandStorm"), rain = Weather("RainThunder", "Fog"), hail = Weather("Hail", "Fog");
		fog.With<Fog>(f => { f.dir = Down; f.speed = 2f; f.offset = 0f; f.transformToUse = fog.transform.GetChild(0); });
		rain.With<Fog>(f => { f.dir = Down; f.speed = 4f; f.offset = 0f; f.transformToUse = rain.transform.GetChild(0); });
		hail.With<Fog>(f => { f.dir = Down; f.speed = 6f; f.offset = 0f; f.transformToUse = hail.transform.GetChild(0); });
		// Iterating a Transform visits its children, here the three sand tiles, each getting
		// FadeableSprite.
		foreach (Transform piece in sand.transform.GetChild(0))
		{
			piece.gameObject.With<FadeableSprite>();
		}
		sand.With<SandStorm>(s => { s.dir = Down; s.offset = 0f; s.transformToUse = sand.transform.GetChild(0); });
		// Lightning strikes hang below two rain tiles and sweep the ground with them.
		Go("Lighting", rain.transform.GetChild(0).GetChild(0).gameObject).Tag("Lighting").Box(3f, 4f, 3f).At(-0.2f, -7f, 0f);
		Go("Lighting", rain.transform.GetChild(0).GetChild(2).gameObject).Tag("Lighting").Box(3f, 4f, 3f).At(0.2f, -7f, 0f);
		foreach (GameObject w in new[] { fog, sand, rain, hail })
		{
			// All four layers hover at y 8 and start inactive until SetWeather picks one.
			w.At(0f, 8f, 0f).Off();
		}

		// The plane flies in its rig's x-y plane, 5.5 above the ground; drop points on its path let balloons fall.
		GameObject rig = Go("PlaneRig");
		GameObject plane = Go("Plane", rig).Tag("Plane").Box(30f, 1f, 2f).Spr("plane");
		plane.With<PlaneScript>(p => { p.moveDir = Vector3.up; p.speed = 6f;
			p.trailRender1 = Go("Trail1", plane).With<TrailRenderer>().GetComponent<TrailRenderer>();
			p.trailRender2 = Go("Trail2", plane).With<TrailRenderer>().GetComponent<TrailRenderer>(); }).Off();
		// Turning the rig 90 degrees about x maps its local +y onto world +z.
		rig.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		GameObject planeBalloon = Engine.Prefab(Balloon("PlaneWaterBalloon", "PlayerWaterBalloon", 2f, true));
		planeBalloon.GetComponent<WaterBalloon>().isPlaneWaterBalloon = true;
		GameObject drops = Go("DropPoints");
		// Fifteen points on a 5 by 3 grid at height 5.5. x is -10 + 5·(i % 5) and z is -6 + 6·(i /
		// 5), so for example i = 7 gives (0, 5.5, 0).
		for (int i = 0; i < 15; i++)
		{
			Go("DropPoint", drops).At(-10f + 5f * (i % 5), 5.5f, -6f + 6f * (i / 5)).Box(1f, 1f, 1f).With<PlaneWaterBalloonDrop>(d => d.planeWaterBalloons = planeBalloon);
		}
		// The player's CallPlaneInput is wired only here, once the plane exists; HowToPlay leaves
		// it unset.
		r.player.GetComponent<CallPlaneInput>().planeGo = plane.GetComponent<PlaneScript>();
		r.player.GetComponent<CallPlaneInput>().planeTrigger = plane.collider;
		// The remover stands at x -20, past the ground's left edge at -15.
		Go("OldLadyRemover").At(-20f, 0f, 0f).Tag("OldLadyRemoveTrigger").Box(2f, 4f, 40f, 1f);

		GameObject balloon = Engine.Prefab(Balloon("EnemyWaterBalloon", "EnemyWaterBalloon").With<PlayerDamage>());
		// The boss's balloon is larger at 0.8 and deals 2 damage. The ordinary enemy balloon keeps
		// PlayerDamage's default.
		GameObject bossBalloon = Engine.Prefab(Balloon("BossWaterBalloon", "EnemyWaterBalloon", 0.8f).With<PlayerDamage>(d => d.damageAmount = 2));
		bossBalloon.GetComponent<WaterBalloon>().isBossWaterBalloon = true;
		GameObject boss = Go("Boss").With<UnChildFromParent>();
		// AiFoe runs while the name is still "Boss", so the sprite is "boss" and the clips are
		// Boss_*. Boss_Slap is added fifth, after the death clip, and the object is renamed only
		// afterwards.
		GameObject bossEnemy = AiFoe("Boss", Enemy.TypeEnemy.boss, 20, 1.5f, bossBalloon, false, Ani("Boss_Slap", 0.5f)).With<AiSlapState>().With<OnBossIsDefeated>().Under(boss);
		bossEnemy.name = "BossEnemy";
		// The two helpers flank the boss at x -4 and 4, under the same root.
		GameObject[] minis = { MiniBoss("MiniBoss1").Under(boss, -4f), MiniBoss("MiniBoss2").Under(boss, 4f) };
		bossEnemy.With<MiniBosses>(m => m.miniBosses = minis);
		Go("SlapZone", bossEnemy).Box(4f, 3f, 4f, 1f).At(0f, 0f, 0f).With<Slap>(s => s.ai = bossEnemy.GetComponent<Ai>());
		// The alien runs on Enemy rather than the Ai states, waiting 1 between attacks, and throws
		// the ordinary enemy balloon.
		GameObject alien = Actor("Alien", "Enemy", 2).Anim(Acts("Alien")).With<NavMeshAgent>(n => n.speed = 2f).With<Freeze>()
			.With<Attack>(a => { a.projectileToUse = balloon; a.spawnPoint = new Vector3(0f, 1f, -1f); a.speed = 400f; a.audioToPlay = Clip("enemyThrow", 0.3f); })
			.With<Enemy>(e => { e.typeEnemy = Enemy.TypeEnemy.alien; e.walkAniToPlay = "Alien_Walk"; e.attackAniToPlay = "Alien_Attack";
				e.dieAnimToPlay = "Alien_Die"; e.waitTime = 1f; e.destroyAudioToPlay = Clip("enemyDie", 0.5f); })
			.With<DiffericultLevel>(d => { d.hpIncrease = 3; d.speedIncrease = 3; d.waterballoonSpeed = 600f; });
		GameObject zombie = Actor("Zombie", "Zombie", 2).Anim(ZombieClips()).With<NavMeshAgent>(n => n.speed = 2.5f).With<Freeze>()
			.With<Zombie>(z => { z.hitAudioToPlay = Clip("hit", 0.3f); z.exploAudioToPlay = Clip("zombieExpl", 0.5f); })
			.With<DiffericultLevel>(d => { d.hpIncrease = 3; d.speedIncrease = 4; });
		GameObject truck = Go("ToyTruck").Tag("ToyTruck").Box(2f, 2f, 3f, 1f).Spr("toytruck").With<NavMeshObstacle>(o => o.enabled = false)
			.With<Freeze>().With<DestroyOnBecameInvisible>();
		// Both obstacles start disabled; ToyTruck is handed the child's.
		GameObject truckFort = Go("FortObstacle", truck).With<NavMeshObstacle>(o => o.enabled = false);
		truck.With<ToyTruck>(t => { t.speed = 4f; t.fortNavMeshObstacle = truckFort.GetComponent<NavMeshObstacle>(); });
		GameObject lady = Actor("OldLady", "OldLady", 1).Anim(Ani("OldLady_Walk", 0.6f, true), Ani("OldLady_Hit", 0.5f)).With<NavMeshAgent>(n => n.speed = 2f)
			.With<OldLady>(o => o.hitAudioToPlay = Clip("oldLadyHit", 0.5f));
		Label("AvoidLabel", "DON'T HIT THE OLD LADIES!", lady).gameObject.Off();

		BattleData[] data = new BattleData[50];
		// Battle n is stored at index n - 1, and each count is integer division. For example, n =
		// 1 gives 2 weak kids and nothing else, while n = 50 gives 7 weak kids, 6 bullies, 5
		// werewolves, 2 aliens, 3 trucks and 2 zombies.
		for (int n = 1; n <= 50; n++)
		{
			data[n - 1] = new BattleData { numOfWeakKid = 2 + n / 10, numOfBully = n / 8, numOfWerewolfs = n / 10, numOfAliens = n / 20,
				numOfToyTruck = n / 15, numOfZombie = n / 25 };
		}

		SelectFort selectFort = r.addFortBt.GetComponent<SelectFort>();
		// Inside Scenes the name Battle means the method, so global:: picks the Battle type.
		battle.With<global::Battle>(b => {
			b.buildFortBgMusic = Clip("buildFortsMusic", 60f); b.backyardBgMusic = Clip("backyardMusic", 60f); b.cafeteriaBgMusic = Clip("cafeteriaMusic", 60f);
			b.streetBgMusic = Clip("streetMusic", 60f); b.desertBgMusic = Clip("desertMusic", 60f); b.snowBgMusic = Clip("snowMusic", 60f);
			b.gaveyardBgMusic = Clip("graveyardMusic", 60f); b.bossDefeated = Clip("bossDefeated", 3f);
			b.uiLabel = battleLabel; b.uiLabelTween = battleLabel.GetComponent<TweenAlpha>(); b.countDownLabel = countDown;
			b.countDownTween = countDown.GetComponent<TweenScale>(); b.timer = 5f; b.rootFortGuiGo = r.fortGui; b.winLevelToLoad = Level.Congulations;
			b.joyStickGuiTex = r.stickTex; b.dpad = r.dpad; b.selectFort = selectFort; b.gameOverPopup = gameOver; b.joyStick = r.stick;
			b.addFortOnClick = r.addFortBt.GetComponent<AddFortOnClick>(); })
			.With<SceneFade>(f => f.time = 1f).With<SetStageBgSprite>()
			.With<SetEnvirment>(s => { s.backyaredEnv = envs[0]; s.cafeteiaEnv = envs[1]; s.streetEnv = envs[2]; s.desertEnv = envs[3]; s.snowEnv = envs[4];
				s.gravyardEnv = envs[5]; })
			.With<SetWeather>(s => { s.fog = fog; s.snadStore = sand; s.rainThunder = rain; s.hail = hail; })
			.With<Alert>(a => { a.timer = 3f; a.alertLabel = alertLabel; a.skipBt = skipAlert; })
			.With<ManagerEnemies>(m => {
				// The three AI kinds differ in health and speed: weak kid 1 and 2, bully 2 and
				// 1.5, werewolf 3 and 3. All three are destroyed at once by a foot trap.
				m.weakKid = Engine.Prefab(AiFoe("WeakKid", Enemy.TypeEnemy.weakKid, 1, 2f, balloon, true));
				m.bully = Engine.Prefab(AiFoe("Bully", Enemy.TypeEnemy.bullly, 2, 1.5f, balloon, true));
				m.werewolf = Engine.Prefab(AiFoe("Werewolf", Enemy.TypeEnemy.werewolf, 3, 3f, balloon, true));
				m.alien = Engine.Prefab(alien); m.zombie = Engine.Prefab(zombie); m.toyTruck = Engine.Prefab(truck); m.boss = Engine.Prefab(boss);
				m.battleData = data; })
			.With<ManagerPowerUps>(m => {
				// The min and max times here are 5 and 10 for power-ups, and 2 and 4 for old
				// ladies.
				m.minTime = 5f; m.maxTime = 10f;
				m.godMode = Pickup("GodMode", PowerUpType.GodMode); m.life = Pickup("Life", PowerUpType.Life);
				m.trippleWaterBalloons = Pickup("TrippleWaterBalloons", PowerUpType.TippleWaterBalloons);
				m.grenadeWaterBalloon = Pickup("GrenadeWaterBalloon", PowerUpType.GrenadeWaterBalloon); m.w4Ammo = Pickup("W4Ammo", PowerUpType.W4Ammo);
				m.DBW12Ammo = Pickup("DBW12Ammo", PowerUpType.DBW12Ammo); m.callPlane = Pickup("CallPlane", PowerUpType.CallPlane);
				m.freezeWaterBalloonAmmo = Pickup("FreezeWaterBalloonAmmo", PowerUpType.FreezeWaterBalloonAmmo); })
			.With<ManagerOldLadies>(m => { m.minTime = 2f; m.maxTime = 4f; m.oldLady = Engine.Prefab(lady); })
			.With<ManagerPerksPopup>(m => { m.perkPopup = perk; m.titleLabel = perkTitle; m.messageLabel = perkMessage; m.ammoLabel = perkAmmo;
				m.sprite1 = perkSprites[0]; m.sprite2 = perkSprites[1]; m.sprite3 = perkSprites[2]; m.activateNowBt = activate;
				m.audioToPlay = Clip("perkActivated", 1f); });
	}

	static void HowToPlay()
	{
		// Shares Common's build with Battle but adds only a tutorial label and a skip button.
		Rig r = Common();
		UILabel label = Label("TutorialLabel", "TOUCH AN ARROW TO PICK A FORT", r.gui);
		GameObject skip = Button("SkipBtn", "skipBtn", "SKIP", r.gui);
		// The fort button starts unclickable; HowToPlay gets this collider as colliderToEnable.
		r.addFortBt.collider.enabled = false;
		// Moved after the tutorial label and skip button are added, so they travel with the rest
		// of the GUI.
		r.gui.transform.position = new Vector3(1000f, 0f, 0f);
		// As in Battle, global:: picks the HowToPlay type over this method.
		Go("HowToPlay").With<SceneFade>(f => f.time = 1f).With<global::HowToPlay>(h => {
			h.skipBt = skip; h.addFortOnClick = r.addFortBt.GetComponent<AddFortOnClick>(); h.selectFort = r.addFortBt.GetComponent<SelectFort>();
			h.uiLabel = label; h.lArrow = r.prevBt; h.rArrow = r.nextBt; h.colliderToEnable = r.addFortBt.collider; h.addFortBt = r.addFortBt;
			h.dpad = r.dpad; h.joyStickGuiTex = r.stickTex; h.joyStick = r.stick; h.rootFortGUI = r.fortGui; });
	}
}
