// The menu's part of the scene: pause menu and its screens, inventory, the comic camera's finished and level-up screens, the survey page.
using System.Collections.Generic;
using UnityEngine;

static class SceneMenu
{
	/// <summary>
	/// Set in Build and read in Link, so Link must come after Build; Link also needs Page8_3 and
	/// Comic Camera to exist.
	/// </summary>
	static MenuAnimationControl menu;
	static GameObject finished, levelUp;

	public static void Build()
	{
		BuildMenu();
		BuildAftermath();
		BuildSurvey();
		var inventory = SceneKit.Add<PlayerInventory>(SceneKit.Go("PlayerInventory"));
		// The inventory starts with one team heal potion and one revive potion.
		inventory.Items.Add(new TeamHealPotion());
		inventory.Items.Add(new RevivePotion());
	}

	public static void Link()
	{
		menu.ActivateMenuPoint = SceneKit.Get("Page8_3").GetComponent<ComicWaypoint>();
		var cam = SceneKit.Get("Comic Camera").transform;
		finished.transform.parent = cam;
		levelUp.transform.parent = cam;
	}

	static T Click<T>(string name, GameObject parent, float x = 0, float y = 0) where T : Component
	{
		var go = SceneKit.Go(name, parent, x, y);
		// Every clickable gets a 0.2 by 0.1 collider, one unit deep, since a click needs an
		// enabled collider.
		SceneKit.Box(go, 0.2f, 0.1f);
		return SceneKit.Add<T>(go);
	}

	static List<UISprite> Sprites(string prefix, GameObject parent, int n, string spriteName)
	{
		var list = new List<UISprite>();
		for (int i = 0; i < n; i++) list.Add(SceneKit.Sprite(prefix + i, parent, spriteName));
		return list;
	}

	static void BuildMenu()
	{
		var root = SceneKit.Go("Menu", null, 0, -0.6f, 1);
		root.tag = "Menu";
		menu = SceneKit.Add<MenuAnimationControl>(root);
		// All seven menu animations are half-second clips on the menu root.
		SceneKit.Clips(root, 0.5f, "SelectStatus", "SelectEquip", "SelectInventory", "ButtonsPopUp", "EnterBackGround", "EnterCharacters", "PopButtonAppears");
		var popUp = Click<MenuAppearButton>("PopUpCollider", SceneKit.Go("MenuButton", root, 0.6f, 0));
		SceneKit.Add<Renderer>(popUp.gameObject);
		// The pop-up button starts in its popped-up state and has a Renderer besides its collider.
		popUp.PoppedUp = true;
		var strip = SceneKit.Go("Buttons", root, 0.6f, 0.15f);
		// The three menu buttons stack upward 0.12 apart, and each sets only its own flag.
		Click<MenuAppearButton>("StatusMenuButton", strip, 0, 0).Status = true;
		Click<MenuAppearButton>("EquipMenuButton", strip, 0, 0.12f).Equip = true;
		Click<MenuAppearButton>("InventoryMenuButton", strip, 0, 0.24f).Inventory = true;

		var chars = SceneKit.Go("Characters", root, -0.6f, 0);
		var hp = new UILabel[2];
		var updaters = new StatusUpdater[2];
		string[] names = { "Nate", "Tlob" };
		for (int i = 0; i < 2; i++)
		{
			// Nate's button is at y 0 and Tlob's 0.3 lower; Nate's becomes the menu's initial
			// character.
			var select = Click<CharacterMenuSelect>(names[i] + "Button", chars, 0, -0.3f * i);
			var button = select.gameObject;
			select.characterToChoose = names[i];
			var sprite = SceneKit.Add<UISprite>(button);
			sprite.spriteName = "portrait_" + names[i].ToLower();
			sprite.color = Color.grey;
			if (i == 0) menu.initCharacter = select;
			hp[i] = SceneKit.Label("HP", button);
			updaters[i] = SceneKit.Add<StatusUpdater>(button);
			// Char picks the character by index: 0 for Nate, 1 for Tlob.
			updaters[i].Char = i;
			updaters[i].starsSTR = Sprites("STR", SceneKit.Go("StarsSTR", button), 5, "star_5").ToArray();
			updaters[i].starsSPD = Sprites("SPD", SceneKit.Go("StarsSPD", button), 5, "star_5").ToArray();
			updaters[i].starsINT = Sprites("INT", SceneKit.Go("StarsINT", button), 5, "star_5").ToArray();
		}
		// Assigned after the loop, once both labels exist: every updater gets the same two-label
		// array, not just its own label.
		foreach (var u in updaters) u.HitPoints = hp;

		BuildStatus(root);
		BuildEquip(root);
		BuildInventory(root);
	}

	static void BuildStatus(GameObject root)
	{
		var go = SceneKit.Go("StatusScreen", root);
		var s = SceneKit.Add<StatusScreen>(go);
		s.playerPortrait = SceneKit.Sprite("Portrait", go);
		s.playerName = SceneKit.Label("Name", go);
		s.playerDescription = SceneKit.Label("Description", go);
		s.playerLevel = SceneKit.Label("Level", go);
		s.xpToNext = SceneKit.Label("XpToNext", go);

		var tabs = SceneKit.Go("Tabs", go, 0, 0.4f);
		var stats = SceneKit.Go("StatsPage", go);
		var traits = SceneKit.Go("TraitsPage", go);
		s.initialTab = Click<StatusTab>("StatsTab", tabs);
		s.initialTab.myTab = stats;
		Click<StatusTab>("TraitsTab", tabs, 0.3f).myTab = traits;

		UIStarLabel[] stars = new UIStarLabel[4];
		string[] starNames = { "Strength", "Speed", "Intelligence", "Armor" };
		for (int i = 0; i < 4; i++)
		{
			var row = SceneKit.Go(starNames[i] + "Stars", stats, 0, -0.1f * i);
			stars[i] = SceneKit.Add<UIStarLabel>(row);
			// Each stat row holds five stars, rows 0.1 apart from Strength down to Armor.
			stars[i].Stars = Sprites("Star", row, 5, "empty");
		}
		s.StrengthStars = stars[0]; s.SpeedStars = stars[1]; s.IntelligenceStars = stars[2]; s.ArmorStars = stars[3];

		s.ptName = SceneKit.Label("TraitName", traits);
		s.ptTrait = new UILabel[3];
		s.ptTraitValue = new UILabel[3];
		for (int i = 0; i < 3; i++)
		{
			// Trait rows start 0.1 below the trait name, so row 0 is at -0.1 and row 2 at -0.3.
			var row = SceneKit.Go("Trait" + i, traits, 0, -0.1f * (i + 1));
			s.ptTrait[i] = SceneKit.Label("Trait", row);
			s.ptTraitValue[i] = SceneKit.Label("Value", row);
			Click<RaiseTraitButton>("Raise", row, 0.3f).myTrait = s.ptTrait[i];
		}
		stats.SetActive(false);
		traits.SetActive(false);
	}

	static void BuildEquip(GameObject root)
	{
		var go = SceneKit.Go("EquipScreen", root);
		var e = SceneKit.Add<EquipScreen>(go);
		e.equipmentDescription = SceneKit.Label("Description", go);
		var tabs = SceneKit.Go("Tabs", go, 0, 0.4f);
		string[] names = { "Weapon", "Armor", "Accessory" };
		for (int i = 0; i < 3; i++)
		{
			var page = SceneKit.Go(names[i] + "Page", go);
			var tab = Click<EquipTab>(names[i] + "Tab", tabs, 0.3f * i);
			tab.myTab = page;
			// The Weapon tab is the initial one, and every page starts inactive.
			if (i == 0) e.initialTab = tab;
			page.SetActive(false);
		}
	}

	static void BuildInventory(GameObject root)
	{
		var go = SceneKit.Go("InventoryScreen", root);
		var inv = SceneKit.Add<InventoryScreen>(go);
		inv.itemDescription = SceneKit.Label("Description", go);
		var items = SceneKit.Go("Items", go);
		inv.itemPool = new GameObject[6];
		for (int i = 0; i < inv.itemPool.Length; i++)
		{
			// Six tiles in rows of three: tile 4 sits in column 1, row 1, at 0.15 and -0.15.
			var tile = Click<InventoryItemChoose>("Item" + i, items, 0.15f * (i % 3), -0.15f * (i / 3)).gameObject;
			SceneKit.Clips(tile, 0.2f, "InventoryItemClick");
			SceneKit.Sprite("Background", tile, "item_selected").gameObject.SetActive(false);
			SceneKit.Sprite("ItemIcon", tile);
			SceneKit.Label("Count", tile);
			inv.itemPool[i] = tile;
		}
		var button = Click<InventoryButton>("UseButton", go, 0.5f, -0.3f);
		button.ButtonID = "Use";
		inv.useButton = button.gameObject;
		button = Click<InventoryButton>("DiscardButton", go, 0.5f, -0.4f);
		button.ButtonID = "Discard";
		inv.discardButton = button.gameObject;
		inv.equipButton = new InventoryEquipButton[3];
		for (int i = 0; i < 3; i++)
		{
			var slot = Click<InventoryEquipButton>("EquipSlot" + i, go, 0.15f * i, 0.3f);
			slot.ButtonID = "Equip" + i;
			slot.myIcon = SceneKit.Sprite("Icon", slot.gameObject);
			inv.equipButton[i] = slot;
		}
		// Only Discard starts hidden; Use stays active.
		inv.discardButton.SetActive(false);
	}

	static void BuildAftermath()
	{
		finished = SceneKit.Go("ChallengeFinishedScreen", null, 0, -2, 1);
		var f = SceneKit.Add<ChallengeFinishedScreen>(finished);
		SceneKit.Clips(finished, 0.5f, "ChallengeFinished");
		f.xpAmount = SceneKit.Label("XpAmount", finished);
		// Four character slots, 0.2 apart downward, each with a name, a level-up sprite and an xp
		// meter.
		f.characterObj = new GameObject[4];
		f.characterName = new UILabel[4];
		f.levelUpIndicator = new UISprite[4];
		f.xpMeter = new UISprite[4];
		for (int i = 0; i < 4; i++)
		{
			var c = f.characterObj[i] = SceneKit.Go("Character" + i, finished, 0, -0.2f * i);
			f.characterName[i] = SceneKit.Label("Name", c);
			f.levelUpIndicator[i] = SceneKit.Sprite("LevelUp", c, "level_up");
			f.xpMeter[i] = SceneKit.Sprite("XpMeter", c, "xp_bar");
		}
		// Each Continue button is given its own screen as continueObject.
		Click<ContinueButton>("FinishedContinue", finished, 0, -0.9f).continueObject = finished;

		levelUp = SceneKit.Go("LevelUpScreen", null, 0, -2, 1);
		var l = f.levelUpScreen = SceneKit.Add<LevelUpScreen>(levelUp);
		SceneKit.Clips(levelUp, 0.5f, "LevelUpScreen");
		l.topName = SceneKit.Label("TopName", levelUp);
		l.levelShow = SceneKit.Label("LevelShow", levelUp);
		// The number of gain labels comes from the length LevelUpScreen itself gives upgradeDif.
		for (int i = 0; i < l.upgradeDif.Length; i++) l.upgradeDif[i] = SceneKit.Label("Gain" + i, levelUp);
		Click<ContinueButton>("LevelUpContinue", levelUp, 0, -0.9f).continueObject = levelUp;
	}

	static void BuildSurvey()
	{
		var form = SceneKit.Go("SurveyForm", null, 0, 0, 0);
		var send = Click<SendEmailScript>("SubmitButton", form, 0, -0.5f);
		SceneKit.Clips(send.gameObject, 0.5f, "Submit");
		send.Comment = SceneKit.Label("CommentInput", form);
		send.TabletModels = SceneKit.Label("TabletInput", form);
		send.PhoneModels = SceneKit.Label("PhoneInput", form);
		send.Price = new bool[5];
		send.SelectedFormats = new string[11];
		// Every one of the eleven format slots is set, so none is null.
		for (int i = 0; i < send.SelectedFormats.Length; i++) send.SelectedFormats[i] = string.Empty;

		string[] multi = { "iPad", "AndroidTablet", "OtherTablet", "iPhone", "AndroidPhone", "OtherPhone", "Windows", "Mac" };
		// The eight device boxes take numbers 0 to 7; the Steam boxes share 8 and the price boxes
		// share 10.
		for (int i = 0; i < multi.Length; i++) Check("Check_" + multi[i], form, multi[i], i);
		Check("Check_SteamYes", form, "Yes", 8).Yes = true;
		Check("Check_SteamNo", form, "No", 8).No = true;
		string[] prices = { "Free", "1$", "3$", "5$", "10$" };
		// Each price box marks its own index in its Price array: "3$" is index 2, so its Price[2]
		// is true.
		for (int i = 0; i < prices.Length; i++) Check("Check_Price" + i, form, prices[i], 10).Price[i] = true;

		for (int i = 1; i <= 5; i++)
		{
			// Star i has Rating i and sits at x 0.1 times i, so the five stars run from 0.1 to
			// 0.5.
			var star = Click<StarScript>("RateStar" + i, form, 0.1f * i, 0.4f);
			star.Rating = i;
			SceneKit.Add<UISprite>(star.gameObject).spriteName = "star_empty";
		}
		SceneKit.Add<OpenSurveyScript>(SceneKit.Go("OpenSurvey", form));
	}

	static CheckBoxScript Check(string name, GameObject form, string format, int number)
	{
		var box = Click<CheckBoxScript>(name, form);
		SceneKit.Add<UILabel>(box.gameObject).text = "(-)";
		box.Format = format;
		box.None = string.Empty;
		box.Number = number;
		box.Price = new bool[5];
		box.PriceChosen = new bool[5];
		// Number 8 sets YesNo, 8 and above set OnlyOne, and 10 sets priceObject, so the device
		// boxes 0 to 7 set none of them.
		box.YesNo = number == 8;
		box.OnlyOne = number >= 8;
		box.priceObject = number == 10;
		return box;
	}
}
