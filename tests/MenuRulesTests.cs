/*
 * Exercises menu, inventory, level-up and survey rules in two ways: whole scripted host runs
 * through HostRunner.Play, whose log text is searched, and small scenes built in this process by
 * Fresh, whose objects are then driven directly. Fresh installs a builder, loads it and steps one
 * frame before the test touches anything. The builder lambdas hand the objects they create out
 * through captured locals. The Engine collection runs these tests in series with the others that
 * share Player's static state.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The rules under the menu, the heroes' growth and the survey.
[Collection("Engine")]
public class MenuRulesTests
{
	static void Fresh(Action build)
	{
		Player.SceneBuilder = build;
		Player.LoadScene();
		Player.Step();
	}

	static PlayerCharacter[] Team()
	{
		var team = new GameObject("PlayerTeam");
		team.AddComponent<PlayerTeam>();
		// Both heroes live on one PlayerTeam object and come back as Nate then Tlob, the order the
		// tests index by; each starts with empty combat stats.
		return Array.ConvertAll(new[] { "Nate", "Tlob" }, n =>
		{
			var hero = team.AddComponent<PlayerCharacter>();
			hero.Name = n;
			hero.CombatChallengeData = new CombatChallengeEntityStats();
			return hero;
		});
	}

	static T Child<T>(GameObject parent, string name) where T : Component
	{
		return SceneKit.Add<T>(SceneKit.Go(name, parent));
	}

	static UILabel[] Labels(GameObject parent, int n)
	{
		var labels = new UILabel[n];
		for (int i = 0; i < n; i++) labels[i] = Child<UILabel>(parent, "Label" + i);
		return labels;
	}

	[Fact]
	public void MenuFlagsFollowThePopUpButtonAndTheOpenSwitch()
	{
		var o = HostRunner.Play(@"wait 0.1
click Menu/MenuButton/PopUpCollider
click StatusMenuButton
click Menu/MenuButton/PopUpCollider
show Menu
show Comic Input Handler
click Menu/MenuButton/PopUpCollider
click InventoryMenuButton
key X
show Menu
click Menu/MenuButton/PopUpCollider
key X
click Menu/MenuButton/PopUpCollider
show Menu
send Menu CloseMenu
click Menu/MenuButton/PopUpCollider
wait 26
show Menu");
		// flags[0] to flags[3] are read as the four show Menu snapshots, in script order.
		var flags = MenuJobsTests.Lines(o, "MenuAnimationControl");
		// The expected text stops at PoppedUp=, so each check appends whether the button row is
		// up.
		const string closed = "MenuActive=False, Delay=False, DelayTime=0, Status=False, Equip=False, Inventory=False, Index=False, PoppedUp=";
		// The menu button closes an open screen together with the buttons, and gives movement back.
		Assert.Contains("CanBeOpened=True", flags[0]);
		Assert.Contains(closed + "False", flags[0]);
		// The input handler's lock count being back at 0 shows that movement was returned when the
		// status screen closed.
		Assert.Contains("movementLockCount=0", MenuJobsTests.Lines(o, "NewComicInputHandler")[0]);
		// Switched off, the menu closes, and its button hides and refuses clicks until switched on.
		Assert.Contains("CanBeOpened=False", flags[1]);
		Assert.Contains(closed + "False", flags[1]);
		Assert.Contains("enabled=False", MenuJobsTests.Lines(o, "Renderer")[1]);
		Assert.Contains("click refused: Menu/MenuButton/PopUpCollider", o);
		// After the second key X and a click, the row is up again while every screen stays closed.
		Assert.Contains(closed + "True", flags[2]);
		// The close timer leaves buttons already put away by hand as they are.
		Assert.Contains(closed + "False", flags[3]);
	}

	[Fact]
	public void EquipFillsTheFirstFreeSlotWhicheverSlotIsPressed()
	{
		var o = HostRunner.Play(@"wait 0.1
click Menu/MenuButton/PopUpCollider
click InventoryMenuButton
click InventoryScreen/EquipSlot0
click Item1
click EquipSlot0
show PlayerInventory
show InventoryScreen/EquipSlot0/Icon
show InventoryScreen/EquipSlot2/Icon");
		Assert.Contains("Items=[TeamHealPotion HealingPotion HealingPotion], EquippedItems=[HealingPotion HealingPotion RevivePotion]", o);
		var icons = MenuJobsTests.Lines(o, "UISprite");
		// The icons in slots 0 and 2 follow their items: the healing potion's sprite and the
		// revive potion's.
		Assert.Contains("spriteName=\"Health Potion\"", icons[0]);
		Assert.Contains("spriteName=\"Revive Potion\"", icons[1]);
	}

	[Fact]
	public void EachPotionKeepsItsOwnRuleWhenUsedFromTheMenu()
	{
		PlayerCharacter[] heroes = null;
		Fresh(() =>
		{
			heroes = Team();
			new GameObject("PlayerInventory").AddComponent<PlayerInventory>();
		});
		PlayerCharacter nate = heroes[0], tlob = heroes[1];
		var items = PlayerInventory.Instance.Items;
		Item heal = new HealingPotion(), revive = new RevivePotion(), all = new TeamHealPotion();
		items.AddRange(new[] { heal, revive, all });

		// Healing: refused at full health and kept, else +15 and used up.
		Assert.False(heal.PassiveCast(nate));
		Assert.Contains(heal, items);
		// 10 + 15 = 25.
		nate.Hitpoints = 10;
		Assert.True(heal.PassiveCast(nate));
		Assert.Equal(25, nate.Hitpoints);

		// Revive: only for the fallen, who come back with a quarter of their maximum.
		Assert.False(revive.PassiveCast(tlob));
		tlob.Hitpoints = 0;
		Assert.True(revive.PassiveCast(tlob));
		// The expected value goes through the same quarter and rounding, so it holds whatever
		// Tlob's maximum is.
		Assert.Equal(Mathf.RoundToInt(0.25f * tlob.MaxHitpoints), tlob.Hitpoints);

		// Team heal: +15 to each living wounded hero, none to the fallen; always used up.
		nate.Hitpoints = nate.MaxHitpoints - 3;
		tlob.Hitpoints = 0;
		// The cast targets the fallen Tlob yet succeeds and brings Nate up to his cap, so the team
		// heal reaches every living hero whatever its target and stops at the maximum.
		Assert.True(all.PassiveCast(tlob));
		Assert.Equal(nate.MaxHitpoints, nate.Hitpoints);
		Assert.Equal(0, tlob.Hitpoints);
		// The refused heal was kept and used later, so by now all three potions are gone.
		Assert.Empty(items);
	}

	[Fact]
	public void FinishedScreenHandsTheRecordedGainsToTheLevelUpScreenHeroByHero()
	{
		PlayerCharacter[] heroes = null;
		ComicCamera cam = null;
		ChallengeFinishedScreen finished = null;
		LevelUpScreen levelUp = null;
		Fresh(() =>
		{
			heroes = Team();
			cam = new GameObject("Comic Camera").AddComponent<ComicCamera>();
			finished = Child<ChallengeFinishedScreen>(cam.gameObject, "Finished");
			finished.gameObject.AddComponent<Animation>().AddClip("ChallengeFinished", 0.5f);
			finished.xpAmount = Child<UILabel>(finished.gameObject, "Xp");
			finished.characterName = Labels(finished.gameObject, 4);
			finished.characterObj = Array.ConvertAll(finished.characterName, l => l.gameObject);
			finished.levelUpIndicator = Array.ConvertAll(finished.characterName, l => Child<UISprite>(l.gameObject, "LevelUp"));
			finished.xpMeter = Array.ConvertAll(finished.characterName, l => Child<UISprite>(l.gameObject, "Meter"));
			levelUp = finished.levelUpScreen = new GameObject("LevelUp").AddComponent<LevelUpScreen>();
			levelUp.gameObject.AddComponent<Animation>().AddClip("LevelUpScreen", 0.5f);
			levelUp.topName = Child<UILabel>(levelUp.gameObject, "Top");
			levelUp.levelShow = Child<UILabel>(levelUp.gameObject, "Level");
			levelUp.upgradeDif = Labels(levelUp.gameObject, 6);
		});
		bool done = false;

		// Nothing recorded: Continue ends at once.
		LevelUpScreen.levelUpDifferences.Clear();
		cam.EnterChallengeFinish(1f, () => done = true);
		finished.ContinuePressed();
		Assert.True(done);

		done = false;
		// xpEarned feeds the finished screen's XP label; the heroes' own XP is raised separately
		// by hand.
		ChallengeFinishedScreen.xpEarned = 40;
		heroes[0].CurrentXp += 40;
		heroes[1].CurrentXp += 30;
		cam.EnterChallengeFinish(1.5f, () => done = true);
		Assert.Equal(3f, finished.transform.localPosition.y);
		Assert.Equal("40 XP", finished.xpAmount.text);
		// The screen takes xpEarned and resets it to 0, so a later finish does not show it again.
		Assert.Equal(0, ChallengeFinishedScreen.xpEarned);
		Assert.True(finished.levelUpIndicator[1].gameObject.activeSelf);
		// Only two heroes exist, so the third and fourth of the four slots stay hidden.
		Assert.False(finished.characterObj[2].activeSelf);
		// The last argument is xUnit's precision, three decimal places, for comparing the float
		// scale.
		Assert.Equal(10f / PlayerCharacterData.playerNextXp[1], finished.xpMeter[0].transform.localScale.x, 3);

		// With gains recorded, Continue hands the callback on; it runs after the last hero's screen.
		finished.ContinuePressed();
		Assert.Equal("Nate Level Up!", levelUp.topName.text);
		levelUp.ContinuePressed();
		Assert.False(done);
		// Two gains are recorded, so the first level-up press moves to the next hero, and only the
		// second runs the callback and empties the record.
		levelUp.ContinuePressed();
		Assert.True(done);
		Assert.Empty(LevelUpScreen.levelUpDifferences);
	}

	/// <summary>
	/// An unchecked box reads (-); Number is the index in SelectedFormats that it writes its Format
	/// to, and Price carries the flag a price box sets.
	/// </summary>
	static CheckBoxScript Box(GameObject form, string format, int number, bool onlyOne)
	{
		var box = Child<CheckBoxScript>(form, format);
		box.gameObject.AddComponent<UILabel>().text = "(-)";
		box.Format = format;
		box.None = "";
		box.Number = number;
		box.OnlyOne = onlyOne;
		box.Price = new bool[5];
		box.PriceChosen = new bool[5];
		return box;
	}

	[Fact]
	public void SingleChoiceBoxesClearTheirPartnersAndMultiChoiceBoxesToggle()
	{
		SendEmailScript send = null;
		CheckBoxScript yes = null, no = null, cheap = null, dear = null, windows = null;
		Fresh(() =>
		{
			var form = new GameObject("Form");
			send = Child<SendEmailScript>(form, "SubmitButton");
			send.Price = new bool[5];
			send.SelectedFormats = new string[11];
			windows = Box(form, "Windows", 6, false);
			yes = Box(form, "Yes", 8, true);
			// Yes and No share index 8 and are both single-choice, so checking one clears the
			// other.
			yes.YesNo = yes.Yes = true;
			no = Box(form, "No", 8, true);
			no.YesNo = no.No = true;
			cheap = Box(form, "1$", 10, true);
			cheap.Price[1] = true;
			dear = Box(form, "5$", 10, true);
			dear.Price[3] = true;
		});
		Func<CheckBoxScript, string> text = b => b.GetComponent<UILabel>().text;

		yes.OnClick();
		Player.Step();
		Assert.True(yes.Checked && send.ChoseYes);
		Assert.Equal("(-)", text(no));
		no.OnClick();
		// A second click on No leaves it checked: a single-choice box does not toggle off.
		no.OnClick();
		Player.Step();
		Assert.Equal(new[] { "(-)", "(X )" }, new[] { text(yes), text(no) });
		Assert.Equal("No", send.SelectedFormats[8]);

		cheap.OnClick();
		Player.Step();
		dear.OnClick();
		Player.Step();
		Assert.Equal(new[] { "(-)", "(X )" }, new[] { text(cheap), text(dear) });
		// The form's Price takes the flags of the last chosen box, so only index 3, from the 5$
		// box, is set.
		Assert.Equal(new[] { false, false, false, true, false }, send.Price);
		Assert.Equal("5$", send.SelectedFormats[10]);

		windows.OnClick();
		// SelectedFormats changes on the click itself, before any frame is stepped.
		Assert.Equal("Windows", send.SelectedFormats[6]);
		windows.OnClick();
		Player.Step();
		// A second click on a multi-choice box unchecks it and blanks its slot.
		Assert.Equal("", send.SelectedFormats[6]);
		Assert.Equal("(-)", text(windows));
	}

	[Fact]
	public void TheQuerySendsEveryFieldEscaped()
	{
		var was = Player.Out;
		var output = new StringWriter();
		Fresh(() =>
		{
			var handler = new GameObject("Comic Input Handler").AddComponent<NewComicInputHandler>();
			handler.ComicCamera = new GameObject("Cam").AddComponent<Camera>();
			handler.CurrentWaypoint = new GameObject("Point").AddComponent<ComicWaypoint>();
		});
		// The feedback goes to a survey server started in this process.
		FeedbackHandler.Address = SurveyServer.Start();
		// The finally block puts Player.Out back even if sending throws.
		try
		{
			// Synchronized lets lines written from other threads reach the StringWriter without
			// corrupting it.
			Player.Out = TextWriter.Synchronized(output);
			FeedbackHandler.SendFeedback("4", "iPad Air & Pro", null, "Windows,", "Yes", "5$", "fun=yes?#1");
			// Steps frames 5 ms apart until the server's line arrives or ten seconds pass, so a
			// lost request fails the assertion instead of hanging the test.
			for (var end = DateTime.Now.AddSeconds(10); !output.ToString().Contains("survey") && DateTime.Now < end; System.Threading.Thread.Sleep(5))
				Player.Step();
		}
		finally { Player.Out = was; }
		// The server receives every field as sent, with &, ?, # and the comma intact, and the null
		// phone as an empty value.
		Assert.Contains("survey server received rating=4 tablet=iPad Air & Pro phone= desktop=Windows, steam=Yes price=5$ comment=fun=yes?#1", output.ToString());
	}
}
