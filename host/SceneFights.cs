/*
 * Builds every fight in code: shared prefabs and ability definitions first, then the party and
 * success screens, then each CombatChallenge with its fighters, camera, GUI, overlays and
 * challenge scripts. Build must keep this order because later steps read static fields set by
 * earlier ones: the abilities take the particle prefabs, and each fight's Overlays call takes the
 * win, loss and flee planes that its own Fight call just stored. Link runs once the comic camera
 * and sound manager exist, hanging the restart button and loading screen on that camera and
 * registering the sound clips.
 */
using System.Collections.Generic;
using UnityEngine;

// The fights: each CombatChallenge with its scripts, fighters, GUI and overlays; the abilities, the party,
// the success and level-up screens, the restart button and the prefabs the fights make.
static class SceneFights
{
	public static GameObject TapCircle;
	static GameObject DamageNumber, NewTapCircle, HitParticle, HealEffect, ShieldParticle, CheerParticle;
	static GameObject restartButton, loadingScreen;
	/// <summary>
	/// Overwritten by every Fight call, so they always hold the planes of the most recently built
	/// fight.
	/// </summary>
	static GameObject win, loss, flee;
	/// <summary>
	/// Each name becomes an AudioClip in Link; the sound data in Fighter names clips by these same
	/// strings, such as "sword_swing" and "hit_1".
	/// </summary>
	static readonly string[] clipNames = { "endturn5", "combo_1", "combo_2", "combo_3", "running", "sword_swing", "staff_swing", "slime_attack", "lizard_attack", "hit_1", "hit_2" };

	public static void Build()
	{
		// Prefabs comes first because Abilities hands out HitParticle, HealEffect, ShieldParticle
		// and CheerParticle.
		Prefabs();
		Abilities();
		Party();
		SuccessScreens();
		restartButton = SceneKit.Go("RestartChallengeButton");
		SceneKit.Box(restartButton, 0.3f, 0.1f, 0.01f);
		SceneKit.Add<ComicRestartChallengeButton>(restartButton);
		SceneKit.Sprite("Icon", restartButton, "button_restart");
		loadingScreen = SceneKit.Go("ChallengeLoadingScreen");
		SceneKit.Clips(loadingScreen, 2, "ChallengeAnimation");

		// Page 8: Nate alone against a slime, fight or avoid.
		var c = Fight("Challenge00_Initial Slime", "00", 0, "Slime");
		// Default must follow Fight, as it reads the overlays Fight just made.
		Default(c);
		SceneKit.Add<ChallengeScript_InitialSlime>(c.gameObject);

		// Page 8: Nate and Tlob run in against two slimes; Tlob heals Nate by himself.
		c = Fight("Challenge01_Run And Slime Battle", "01", 1, "Slime", "Slime");
		// Get resolves the fighters Fight named with this fight's tag, so it must run after Fight.
		var nate = SceneKit.Get("Nate01");
		var tlob = SceneKit.Get("Tlob01");
		// Both start farther left than Fight placed them; the two path points below sit on Fight's
		// spots, -1.5 and -0.681.
		nate.transform.localPosition = new Vector3(-9, 0, 0);
		tlob.transform.localPosition = new Vector3(-8, 0, 2.25f);
		// Fight left Tlob's IsAI false; an AI component is still attached here and assigned to the
		// entity.
		tlob.GetComponent<CombatChallengeEntity>().AI = SceneKit.Add<TlobAI>(tlob);
		var dual = SceneKit.Add<ChallengeScript_RunDualSlime>(c.gameObject);
		Overlays(dual);
		dual.NatePath01 = SceneKit.Go("NatePath01", c.gameObject, -1.5f, 0, 0).transform;
		dual.TlobPath01 = SceneKit.Go("TlobPath01", c.gameObject, -0.681f, 0, 2.25f).transform;
		dual.CameraPoint01 = SceneKit.Go("CameraPoint01", c.gameObject, 0, 1, -10).transform;

		// Page 10: Tlob shields Nate, then defends by himself; the items are introduced.
		c = Fight("Challenge01.5_Lizard", "15", 2, "Lizard");
		tlob = SceneKit.Get("Tlob15");
		tlob.GetComponent<CombatChallengeEntity>().AI = SceneKit.Add<DefensiveAI>(tlob);
		Default(c);
		SceneKit.Add<ChallengeScript_Lizard>(c.gameObject);

		// The adventures: Tlob is commanded by the player, Nate has learnt to cheer.
		c = Fight("Challenge02_Adventure01_Lizard", "02", 3, "Lizard");
		Overlays(SceneKit.Add<ChallengeScript_FirstAdventureBattle>(c.gameObject));
		var first = SceneKit.Add<ChallengeScript_FirstAdventureGUIDisplay>(c.gameObject);
		// This first adventure displays attack, defend and items; no spells or arrow are turned
		// on, unlike the later ones Adventure builds.
		first.DisplayAttack = first.DisplayDefend = first.DisplayItems = true;
		first.ShowNateHealth = first.ShowTlobHealth = true;
		first.MoveDefendToAttack = false;

		// The numbers are the fight index, which places the root and switches on the adventure
		// kits, then the experience reward: the boss fight is index 8 at x 5800 and gives 40.
		Adventure("Challenge03_Adventure01_2Slimes", "03", 4, 15, "Slime", "Slime");
		c = Adventure("Adventure01_Ext_First_Challenge", "E1", 5, 15, "Slime", "Slime");
		Openable(c.gameObject, "Doorway");
		c = Adventure("Adventure01_Ext_Second_Challenge", "E2", 6, 15, "Slime", "Slime");
		Openable(c.gameObject, "TechChest");
		Adventure("Adventure01_Ext_Third_Challenge", "E3", 7, 20, "Lizard", "Lizard");
		Adventure("Adventure01_Ext_Boss_Challenge", "EB", 8, 40, "Boss Slime", "Slime");

		// Deactivated only after all fights are built; it stays at the scene root until Link moves
		// it.
		restartButton.SetActive(false);
	}

	public static void Link()
	{
		// Get throws if the comic camera or SoundManager is missing, so Link must run after those
		// objects exist.
		var comicCamera = SceneKit.Get("Comic Camera").GetComponent<ComicCamera>();
		// Both sit in front of the comic camera.
		restartButton.transform.parent = loadingScreen.transform.parent = comicCamera.transform;
		restartButton.transform.localPosition = new Vector3(0, -0.3f, 2);
		loadingScreen.transform.localPosition = new Vector3(0, 0, 1.5f);
		comicCamera.RestartButton = restartButton.GetComponent<ComicRestartChallengeButton>();
		comicCamera.CombatChallengeLoadingScreen = loadingScreen;
		var sounds = SceneKit.Get("SoundManager").GetComponent<SoundManager>();
		foreach (var n in clipNames) sounds.Clips.Add(SceneKit.Sound(n));
	}

	static void Prefabs()
	{
		DamageNumber = SceneKit.Prefab("DamageNumber");
		SceneKit.Add<UILabel>(DamageNumber);
		SceneKit.Add<FloatingText>(DamageNumber).floatSpeed = 0.2f;

		TapCircle = SceneKit.Prefab("TapCircle");
		var circle = SceneKit.Add<TapCircle>(TapCircle);
		circle.whiteRing = SceneKit.Sprite("WhiteRing", TapCircle, "tap_ring").gameObject;
		circle.colorZones = new GameObject[3];
		string[] zones = { "Inner", "Middle", "Outer" };
		for (int i = 0; i < 3; i++)
		{
			var zone = SceneKit.Sprite(zones[i], TapCircle, "tap_zone_" + i);
			zone.alpha = 0.8f;
			// The rings grow outward: Inner 0.35, Middle 0.55 and Outer 0.75 of the prefab's
			// scale, each at 0.8 alpha.
			zone.transform.localScale = Vector3.one * (0.35f + 0.2f * i);
			circle.colorZones[i] = zone.gameObject;
		}

		NewTapCircle = SceneKit.Prefab("NewTapCircle");
		var newCircle = SceneKit.Add<NewTapCircle>(NewTapCircle);
		newCircle.whiteRing = SceneKit.Sprite("WhiteRing", NewTapCircle, "tap_ring").gameObject;
		newCircle.Zone = SceneKit.Sprite("Zone", NewTapCircle, "tap_zone").gameObject;
		newCircle.CenterLabel = SceneKit.Label("CenterLabel", NewTapCircle);

		HitParticle = SceneKit.Prefab("HitParticle");
		HealEffect = SceneKit.Prefab("HealEffect");
		// The swirl starts fully opaque, unlike the overlays, which Fight makes at alpha 0.
		SceneKit.Add<HealEffect>(HealEffect).Swirl = Faded(SceneKit.Go("Swirl", HealEffect), 1);
		ShieldParticle = SceneKit.Prefab("ShieldParticle");
		CheerParticle = SceneKit.Prefab("CheerParticle");
	}

	// A plane whose material colour the overlays' fades change.
	static GameObject Faded(GameObject go, float alpha)
	{
		// The colour is black; alpha alone sets how much it covers.
		SceneKit.Add<Renderer>(go).material = new Material { color = new Color(0, 0, 0, alpha) };
		return go;
	}

	static void Abilities()
	{
		// All abilities are components on one AbilityData object, told apart by ID; the ability
		// lists in Fight name these IDs.
		var data = SceneKit.Go("AbilityData");
		SceneKit.Add<AbilityData>(data);
		// The shared ATTACK ability is the EnemyAttackAbility type and carries the hit particle,
		// as does the hidden TUT_ATTACK.
		var attack = Ability<EnemyAttackAbility>(data, "ATTACK", AbilityGroup.ATTACK, "Attack", "button_attack");
		attack.HitParticle = HitParticle;
		Ability<DefendAbility>(data, "DEFEND", AbilityGroup.ATTACK, "Defend", "button_defend");
		Ability<ItemAbility>(data, "ITEM", AbilityGroup.ITEMS, "Item", "button_item").ParticleEffects = new List<GameObject> { HealEffect };
		Ability<TutorialAttackAbility>(data, "TUT_ATTACK", AbilityGroup.HIDDEN, "Attack", "button_attack").HitParticle = HitParticle;
		var heal = Ability<HealAbility>(data, "TLOB_HEAL", AbilityGroup.SPELLS, "Heal", "skill_heal");
		heal.Description = "Heals a friend for 55 hitpoints";
		heal.HealParticles = HealEffect;
		var shield = Ability<ShieldAbility>(data, "TLOB_SHIELD", AbilityGroup.SPELLS, "Shield", "skill_shield");
		shield.Description = "Halves the damage a friend takes for 3 turns";
		shield.ShieldParticle = ShieldParticle;
		var cheer = Ability<CheerAbility>(data, "NATE_CHEER", AbilityGroup.SPELLS, "Cheer", "skill_cheer");
		cheer.Description = "Raises a friend's strength and defence for 3 turns";
		cheer.CheerReceiveParticles = CheerParticle;
	}

	static T Ability<T>(GameObject data, string id, AbilityGroup group, string spellName, string icon) where T : Ability
	{
		// Adds T to the shared object and fills the fields every ability has; callers set the
		// type's own fields on the returned component.
		var a = SceneKit.Add<T>(data);
		a.ID = id;
		a.Group = group;
		a.SpellName = spellName;
		a.IconName = icon;
		return a;
	}

	static void Party()
	{
		var team = SceneKit.Go("PlayerTeam");
		SceneKit.Add<PlayerTeam>(team);
		foreach (var name in new[] { "Nate", "Tlob" })
		{
			// Both characters are PlayerCharacter components on the one PlayerTeam object, Nate
			// first, then Tlob.
			var pc = SceneKit.Add<PlayerCharacter>(team);
			pc.Name = name;
			// At its starting level, so Awake's LevelUp sets the stats without recording them as a gain.
			pc.Level = pc.StartingLevel;
			// Only defence differs, Nate 4 and Tlob 3; both get 0.1 crit and 0.05 evade chance.
			pc.CombatChallengeData = new CombatChallengeEntityStats { Defense = name == "Nate" ? 4 : 3, BaseCritChance = 0.1f, BaseEvadeChance = 0.05f };
		}
	}

	static void SuccessScreens()
	{
		// The handler sits 3 units along z; both Continue buttons send their message to it rather
		// than to their own screens.
		var h = SceneKit.Go("ChallengeSuccessHandler", null, 0, 0, 3);
		var handler = SceneKit.Add<ChallengeSuccessHandler>(h);
		var s = SceneKit.Go("SuccessScreen", h);
		var screen = handler.SuccessScreen = SceneKit.Add<ChallengeSuccessScreen>(s);
		screen.ExperienceGainedLabel = SceneKit.Label("ExperienceGained", s);
		screen.Nate = XpBar(s, "Nate");
		screen.Tlob = XpBar(s, "Tlob");
		SceneKit.Button("Continue", s, h, "SuccessContinueBtn");

		var l = SceneKit.Go("ChallengeLevelUpScreen", h);
		var level = handler.LevelUpScreen = SceneKit.Add<ChallengeLevelUpScreen>(l);
		level.NameLabel = SceneKit.Label("Name", l);
		level.LevelLabel = SceneKit.Label("Level", l);
		level.Strength = Stars(l, "Strength");
		level.Speed = Stars(l, "Speed");
		level.Intelligence = Stars(l, "Intelligence");
		SceneKit.Button("Continue", l, h, "LevelUpContinueBtn");
	}

	static ChallengeSuccessCharacter XpBar(GameObject parent, string hero)
	{
		var go = SceneKit.Go(hero, parent);
		// Each bar is a filled sprite named Bar under a child named after the hero, whose name
		// label shows the hero's name.
		var bar = SceneKit.Add<UIFilledSprite>(SceneKit.Go("Bar", go));
		bar.spriteName = "xp_bar";
		return new ChallengeSuccessCharacter { NameLabel = SceneKit.Label("Name", go, hero), Bar = bar };
	}

	static UIStarLabelGained Stars(GameObject parent, string stat)
	{
		var go = SceneKit.Go(stat, parent);
		var stars = SceneKit.Add<UIStarLabelGained>(go);
		stars.Stars = new List<UISprite>();
		stars.StarsGained = new List<UISprite>();
		stars.StarBackgrounds = new List<UISprite>();
		// Four slots per stat kept as three parallel lists, so index i of each refers to the same
		// slot.
		for (int i = 0; i < 4; i++)
		{
			stars.StarBackgrounds.Add(SceneKit.Sprite("Background" + i, go));
			stars.StarsGained.Add(SceneKit.Sprite("Gained" + i, go));
			stars.Stars.Add(SceneKit.Sprite("Star" + i, go));
		}
		return stars;
	}

	// A fight far from the comic, the heroes on the left, the foes on the right, seen by its own camera
	// that carries the GUI. Names below the root end in the fight's tag, so each can be pointed at alone.
	static CombatChallenge Fight(string name, string tag, int n, params string[] foes)
	{
		// Roots step 100 units along x per index: fight 0 at 5000, fight 8 at 5800, all at y
		// -5000.
		var root = SceneKit.Go(name, null, 5000 + 100 * n, -5000, 0);
		var c = SceneKit.Add<CombatChallenge>(root);
		c.ChallengeScripts = new List<ChallengeScript>();
		c.CanFlee = true;
		// Index 3 and above are adventures: Nate gains NATE_CHEER and Tlob attacks and defends
		// besides his two spells. Index 0 has no Tlob at all.
		bool adventure = n >= 3;
		Fighter(root, "Nate", tag, -1.5f, 0, false, adventure ? new List<string> { "ATTACK", "DEFEND", "NATE_CHEER" } : new List<string> { "ATTACK", "DEFEND" });
		if (n >= 1) Fighter(root, "Tlob", tag, -0.681f, 2.25f, false, adventure ? new List<string> { "ATTACK", "DEFEND", "TLOB_HEAL", "TLOB_SHIELD" } : new List<string> { "TLOB_HEAL", "TLOB_SHIELD" });
		for (int i = 0; i < foes.Length; i++)
		{
			// Several foes get a letter after the tag, a lone foe the bare tag: the two slimes of
			// fight 03 are "Slime03A" and "Slime03B", the lizard of fight 02 is "Lizard02". Each
			// next foe stands 1.5 further right and back.
			var foe = Fighter(root, foes[i], foes.Length > 1 ? tag + (char)('A' + i) : tag, 2 + 1.5f * i, 1.5f * i, true, new List<string> { "ATTACK" });
			foe.AI = SceneKit.Add<AttackAI>(foe.gameObject);
			foe.MinimumStunLevel = MinimumStunLevel.ANY;
		}
		var marker = SceneKit.Go("ActiveEntityMarker" + tag, root);
		c.ActiveEntityMarker = SceneKit.Add<ActiveEntityMarker>(marker);
		SceneKit.Sprite("Arrow", marker, "marker_arrow");
		marker.SetActive(false);

		var cam = SceneKit.Cam("Camera" + tag, root, 0, 1, -10);
		cam.fieldOfView = 30;
		SceneKit.Add<UICamera>(cam.gameObject);
		SceneKit.Add<ChallengeCameraPather>(cam.gameObject);
		// The three overlays hang half a unit in front of the fight camera, invisible at alpha 0,
		// and stay in the static fields for the Overlays call that follows.
		win = Faded(SceneKit.Go("WinOverlay" + tag, cam.gameObject, 0, 0, 0.5f), 0);
		loss = Faded(SceneKit.Go("GameOverOverlay" + tag, cam.gameObject, 0, 0, 0.5f), 0);
		flee = Faded(SceneKit.Go("FleeOverlay" + tag, cam.gameObject, 0, 0, 0.5f), 0);
		Gui(cam, tag);
		return c;
	}

	static CombatChallenge Adventure(string name, string tag, int n, int xp, params string[] foes)
	{
		var c = Fight(name, tag, n, foes);
		c.ExperienceReward = xp;
		// Adventure fights use the adventure script and a display with attack, items, spells and
		// arrow on, in place of DefaultChallengeScript.
		Overlays(SceneKit.Add<DefaultAdventureChallengeScript>(c.gameObject));
		var display = SceneKit.Add<ChallengeScriptGUIDisplay>(c.gameObject);
		display.DisplayAttack = display.DisplayItems = display.DisplaySpells = display.DisplayArrow = true;
		display.ShowNateHealth = display.ShowTlobHealth = true;
		return c;
	}

	static void Default(CombatChallenge c)
	{
		Overlays(SceneKit.Add<DefaultChallengeScript>(c.gameObject));
	}

	static void Overlays(DefaultChallengeScript s)
	{
		s.WinOverlay = win;
		s.GameOverOverlay = loss;
		s.FleeOverlay = flee;
	}

	static void Overlays(DefaultAdventureChallengeScript s)
	{
		s.WinOverlay = win;
		s.GameOverOverlay = loss;
		s.FadeToSong = string.Empty;
	}

	static void Openable(GameObject root, string name)
	{
		// The door or chest stands 4 units along z from the fight's root, with one 1-second Open
		// clip that TechDoorOpenable is told to play.
		var go = SceneKit.Go(name, root, 0, 0, 4);
		var open = SceneKit.Add<TechDoorOpenable>(go);
		open.AnimationToPlay = "Open";
		open.PlayAnimationOn = SceneKit.Clips(go, 1, "Open");
	}

	static CombatChallengeEntity Fighter(GameObject root, string name, string tag, float x, float z, bool ai, List<string> abilities)
	{
		// Spaces are removed before the tag is added, so the boss of fight EB becomes
		// "BossSlimeEBA".
		var go = SceneKit.Go(name.Replace(" ", "") + tag, root, x, 0, z);
		// The 1 by 2 by 1 box gives each fighter the collider that Program's point command aims
		// at.
		SceneKit.Box(go, 1, 2, 1);
		var e = SceneKit.Add<CombatChallengeEntity>(go);
		e.Name = name;
		e.IsAI = ai;
		e.Level = 1;
		e.Abilities = abilities;
		// All twelve clips are one second long, and heroes and foes get the same set.
		e.Animation = SceneKit.Clips(go, 1, "Idle", "DefensiveStance", "LightHit", "Death", "Run", "Attack1", "AttackToIdle1", "IdleToWithdraw", "Withdraw", "SpellCure", "SpellBurst", "SpellCheer");
		var data = SceneKit.Add<CombatChallengeEntityCombatData>(go);
		// The heroes' stats and hitpoints come from the party at each start; the foes keep these.
		int str = ai ? (name == "Boss Slime" ? 7 : name == "Lizard" ? 5 : 3) : 0;
		// For foes: a slime gets strength 3, defence 2, 40 hitpoints and weapon damage 4; a lizard
		// 5, 4, 60 and 6; the boss 7, 6, 100 and 8.
		data.Hitpoints = data.MaxHitpoints = name == "Boss Slime" ? 100 : name == "Lizard" ? 60 : ai ? 40 : 0;
		data.Stats = new CombatChallengeEntityStats { Strength = str, Defense = ai ? str - 1 : 0, Agility = ai ? 3 : 0, Intellect = ai ? 1 : 0, BaseCritChance = 0.1f, BaseEvadeChance = 0.05f };
		// Weapon damage is the one combat value heroes get here: Nate 5, Tlob 3.
		data.Weapon = new CombatChallengeEntityWeapon { WeaponDamage = name == "Nate" ? 5 : name == "Tlob" ? 3 : str + 1 };
		SceneKit.Add<CombatChallengeEntityAnimationData>(go).AttackDelays = new List<float> { 0.5f };
		var sound = SceneKit.Add<CombatChallengeEntitySoundData>(go);
		sound.RunningSound = "running";
		// The attack sound is chosen by name: "Boss Slime" contains Slime, so it uses
		// slime_attack.
		sound.AttackSounds = new List<string> { name == "Nate" ? "sword_swing" : name == "Tlob" ? "staff_swing" : name.Contains("Slime") ? "slime_attack" : "lizard_attack" };
		sound.HitSounds = new List<string> { "hit_1", "hit_2" };
		return e;
	}

	// The GUI rides on the fight's camera: buttons along the lower edge, health bars, damage numbers and tap circles.
	static void Gui(Camera cam, string tag)
	{
		var g = SceneKit.Go("GUI" + tag, cam.gameObject, 0, 0, 1);
		var gui = SceneKit.Add<IpadChallengeGUI>(g);
		var b = SceneKit.Go("Buttons" + tag, g);
		var bm = SceneKit.Add<IpadChallengeGUIButtonManager>(b);
		// The large buttons share the lower edge at y -0.24, ordered by x from Attack at -0.32 to
		// Item at -0.14, with Flee alone on the right at 0.32.
		bm.AttackButton = Big(b, "Attack" + tag, -0.32f, "button_attack");
		bm.DefendButton = Big(b, "Defend" + tag, -0.26f, "button_defend");
		bm.ArrowLeft = Big(b, "ArrowLeft" + tag, -0.29f, "arrow_left");
		bm.ArrowRight = Big(b, "ArrowRight" + tag, -0.23f, "arrow_right");
		bm.SpellButton = Big(b, "Spell" + tag, -0.2f, "button_skills");
		bm.ItemButton = Big(b, "Item" + tag, -0.14f, "button_items");
		bm.FleeButton = Big(b, "Flee" + tag, 0.32f, "button_flee");
		// The glow starts over the Attack button's position.
		var glow = SceneKit.Go("ButtonGlow" + tag, b, -0.32f, -0.24f, 0.01f);
		bm.ButtonGlow = SceneKit.Add<IpadChallengeGUIGlowButton>(glow);
		SceneKit.Sprite("Glow", glow, "button_glow");
		bm.SpellButtons = new List<IpadChallengeGUISmallButton>();
		bm.ItemButtons = new List<IpadChallengeGUISmallButton>();
		// Four spell slots and three item slots, all placed at the Spell button's spot.
		for (int i = 0; i < 4; i++) bm.SpellButtons.Add(Small(b, "SpellButton" + tag + i));
		for (int i = 0; i < 3; i++) bm.ItemButtons.Add(Small(b, "ItemButton" + tag + i));

		var h = SceneKit.Go("HealthBars" + tag, g, 0, 0.2f, 0);
		var hm = SceneKit.Add<IpadChallengeGUIHealthBarsManager>(h);
		// The list order is Nate then Tlob, matching the bars' names.
		hm.HealthBars = new List<IpadChallengeGUIHealthBar> { HealthBar(h, "NateHealth" + tag, -0.25f), HealthBar(h, "TlobHealth" + tag, -0.1f) };

		SceneKit.Add<DamageNumbers>(SceneKit.Go("DamageNumbers" + tag, g)).damageNumber = DamageNumber;
		var taps = SceneKit.Add<TapCircleCreator>(SceneKit.Go("TapCircles" + tag, g));
		taps.circlePrefab = TapCircle;
		taps.newCirclePrefab = NewTapCircle;

		// One camera both runs the fight and serves as the viewport, and the GUI and its button
		// manager point at each other.
		gui.ChallengeCamera = gui.ViewportCamera = cam;
		gui.ButtonManager = bm;
		gui.HealthBarManager = hm;
		bm.ChallengeGui = gui;
	}

	static IpadChallengeGUIButton Big(GameObject parent, string name, float x, string sprite)
	{
		var go = SceneKit.Go(name, parent, x, -0.24f, 0);
		SceneKit.Box(go, 0.04f, 0.04f, 0.01f);
		SceneKit.Sprite("Icon", go, sprite);
		return SceneKit.Add<IpadChallengeGUIButton>(go);
	}

	static IpadChallengeGUISmallButton Small(GameObject parent, string name)
	{
		var go = SceneKit.Go(name, parent, -0.2f, -0.24f, 0);
		SceneKit.Box(go, 0.025f, 0.025f, 0.01f);
		SceneKit.Sprite("Icon", go);
		return SceneKit.Add<IpadChallengeGUISmallButton>(go);
	}

	static IpadChallengeGUIHealthBar HealthBar(GameObject parent, string name, float x)
	{
		var go = SceneKit.Go(name, parent, x, 0, 0);
		var bar = SceneKit.Add<IpadChallengeGUIHealthBar>(go);
		bar.Scale = SceneKit.Go("Scale", go);
		bar.BarSprite = SceneKit.Add<UIFilledSprite>(SceneKit.Go("Bar", bar.Scale));
		bar.BarSprite.spriteName = "health_bar";
		bar.NameLabel = SceneKit.Label("Name", bar.Scale);
		bar.CurHealth = SceneKit.Label("Current", bar.Scale);
		bar.MaxHealth = SceneKit.Label("Max", bar.Scale);
		return bar;
	}
}
