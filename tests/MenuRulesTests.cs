using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

// The rules under the menu, the heroes' growth and the survey, on objects made in the test process.
[Collection("Engine")]
public class MenuRulesTests
{
	static void Fresh(Action build)
	{
		Player.SceneBuilder = build;
		Player.LoadScene();
		Player.Step();
	}

	static PlayerCharacter Hero(GameObject team, string name)
	{
		var hero = team.AddComponent<PlayerCharacter>();
		hero.Name = name;
		hero.CombatChallengeData = new CombatChallengeEntityStats();
		return hero;
	}

	static T Child<T>(GameObject parent, string name) where T : Component
	{
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go.AddComponent<T>();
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
show Menu/MenuButton
show Menu
show Comic Input Handler
click Menu/MenuButton/PopUpCollider
click InventoryMenuButton
key X
show Menu
click Menu/MenuButton/PopUpCollider
key X
click Menu/MenuButton/PopUpCollider
show Menu/MenuButton
show Menu");
		var flags = MenuJobsTests.Lines(o, "MenuAnimationControl");
		// The menu button closes an open screen together with the buttons, and gives movement back.
		Assert.Contains("CanBeOpened=True, ActivateMenuPoint=Page8_3, initCharacter=NateButton, MenuActive=False, Delay=False, DelayTime=0, Status=False, Equip=False, Inventory=False, Index=False, PoppedUp=False", flags[0]);
		Assert.Contains("movementLockCount=0", MenuJobsTests.Lines(o, "NewComicInputHandler")[0]);
		// Switching the menu off closes what was open and hides and disables the button until it is on again.
		Assert.Contains("CanBeOpened=False, ActivateMenuPoint=Page8_3, initCharacter=NateButton, MenuActive=False, Delay=False, DelayTime=0, Status=False, Equip=False, Inventory=False, Index=False, PoppedUp=False", flags[1]);
		Assert.Contains("click refused: Menu/MenuButton/PopUpCollider", o);
		Assert.Contains("CanBeOpened=True, ActivateMenuPoint=Page8_3, initCharacter=NateButton, MenuActive=False, Delay=False, DelayTime=0, Status=False, Equip=False, Inventory=False, Index=False, PoppedUp=True", flags[2]);
		var renderers = MenuJobsTests.Lines(o, "Renderer");
		Assert.Contains("enabled=False", renderers[2]);
		Assert.Contains("enabled=True", renderers[renderers.Length - 1]);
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
		Assert.Contains("spriteName=\"Health Potion\"", icons[0]);
		Assert.Contains("spriteName=\"Revive Potion\"", icons[1]);
	}

	[Fact]
	public void EachPotionKeepsItsOwnRuleWhenUsedFromTheMenu()
	{
		PlayerCharacter nate = null, tlob = null;
		Fresh(() =>
		{
			var team = new GameObject("PlayerTeam");
			team.AddComponent<PlayerTeam>();
			nate = Hero(team, "Nate");
			tlob = Hero(team, "Tlob");
			new GameObject("PlayerInventory").AddComponent<PlayerInventory>();
		});
		var items = PlayerInventory.Instance.Items;
		Item heal = new HealingPotion(), revive = new RevivePotion(), all = new TeamHealPotion();
		items.AddRange(new[] { heal, revive, all });

		// Healing: refused at full health and kept; +15 up to the maximum, then used up.
		Assert.False(heal.PassiveCast(nate));
		Assert.Contains(heal, items);
		nate.Hitpoints = 10;
		Assert.True(heal.PassiveCast(nate));
		Assert.Equal(25, nate.Hitpoints);
		Assert.DoesNotContain(heal, items);

		// Revive: only for the fallen, who come back with a quarter of their maximum.
		Assert.False(revive.PassiveCast(tlob));
		tlob.Hitpoints = 0;
		Assert.True(revive.PassiveCast(tlob));
		Assert.Equal(Mathf.RoundToInt(0.25f * tlob.MaxHitpoints), tlob.Hitpoints);
		Assert.DoesNotContain(revive, items);

		// Team heal: every living wounded hero gets +15, the fallen none; used up whoever the target.
		nate.Hitpoints = nate.MaxHitpoints - 3;
		tlob.Hitpoints = 0;
		Assert.True(all.PassiveCast(tlob));
		Assert.Equal(nate.MaxHitpoints, nate.Hitpoints);
		Assert.Equal(0, tlob.Hitpoints);
		Assert.Empty(items);
	}

	[Fact]
	public void FinishedScreenHandsTheRecordedGainsToTheLevelUpScreenHeroByHero()
	{
		PlayerCharacter nate = null, tlob = null;
		ComicCamera cam = null;
		ChallengeFinishedScreen finished = null;
		LevelUpScreen levelUp = null;
		Fresh(() =>
		{
			var team = new GameObject("PlayerTeam");
			team.AddComponent<PlayerTeam>();
			nate = Hero(team, "Nate");
			tlob = Hero(team, "Tlob");
			cam = new GameObject("Comic Camera").AddComponent<ComicCamera>();
			finished = Child<ChallengeFinishedScreen>(cam.gameObject, "Finished");
			finished.gameObject.AddComponent<Animation>().AddClip("ChallengeFinished", 0.5f);
			finished.xpAmount = Child<UILabel>(finished.gameObject, "Xp");
			finished.characterObj = new GameObject[4];
			finished.levelUpIndicator = new UISprite[4];
			finished.xpMeter = new UISprite[4];
			for (int i = 0; i < 4; i++)
			{
				finished.characterObj[i] = new GameObject("Character" + i);
				finished.levelUpIndicator[i] = Child<UISprite>(finished.characterObj[i], "LevelUp");
				finished.xpMeter[i] = Child<UISprite>(finished.characterObj[i], "Meter");
			}
			finished.characterName = Labels(finished.gameObject, 4);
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
		ChallengeFinishedScreen.xpEarned = 40;
		nate.CurrentXp += 40;
		tlob.CurrentXp += 30;
		cam.EnterChallengeFinish(1.5f, () => done = true);
		Assert.Equal(3f, finished.transform.localPosition.y);
		Assert.Equal("40 XP", finished.xpAmount.text);
		Assert.Equal(0, ChallengeFinishedScreen.xpEarned);
		Assert.Equal(new[] { "Nate", "Tlob" }, new[] { finished.characterName[0].text, finished.characterName[1].text });
		Assert.True(finished.levelUpIndicator[1].gameObject.activeSelf);
		Assert.False(finished.characterObj[2].activeSelf);
		Assert.Equal(10f / PlayerCharacterData.playerNextXp[1], finished.xpMeter[0].transform.localScale.x, 3);
		Assert.True(finished.animation.IsPlaying("ChallengeFinished"));

		finished.ContinuePressed();
		Assert.Equal("Nate Level Up!", levelUp.topName.text);
		Assert.Equal("Level 2", levelUp.levelShow.text);
		Assert.Equal("HP +" + (PlayerCharacterData.playerMaxHp[0][1] - PlayerCharacterData.playerMaxHp[0][0]), levelUp.upgradeDif[0].text);
		Assert.Equal("TP +1", levelUp.upgradeDif[4].text);
		Assert.False(levelUp.upgradeDif[5].gameObject.activeSelf);
		levelUp.ContinuePressed();
		Assert.Equal("Tlob Level Up!", levelUp.topName.text);
		Assert.False(done);
		levelUp.ContinuePressed();
		Assert.True(done);
		Assert.Empty(LevelUpScreen.levelUpDifferences);
	}

	[Fact]
	public void LevelUpStarsSplitTheOldValueFromTheGain()
	{
		ChallengeLevelUpScreen screen = null;
		Fresh(() =>
		{
			screen = new GameObject("LevelUp").AddComponent<ChallengeLevelUpScreen>();
			screen.NameLabel = Child<UILabel>(screen.gameObject, "Name");
			screen.LevelLabel = Child<UILabel>(screen.gameObject, "Level");
			screen.Strength = Child<UIStarLabelGained>(screen.gameObject, "Str");
			screen.Speed = Child<UIStarLabelGained>(screen.gameObject, "Spd");
			screen.Intelligence = Child<UIStarLabelGained>(screen.gameObject, "Int");
			foreach (var stars in new[] { screen.Strength, screen.Speed, screen.Intelligence })
			{
				stars.Stars = new System.Collections.Generic.List<UISprite>();
				stars.StarsGained = new System.Collections.Generic.List<UISprite>();
				stars.StarBackgrounds = new System.Collections.Generic.List<UISprite>();
				for (int i = 0; i < 5; i++)
				{
					stars.Stars.Add(Child<UISprite>(stars.gameObject, "Star"));
					stars.StarsGained.Add(Child<UISprite>(stars.gameObject, "Gained"));
					stars.StarBackgrounds.Add(Child<UISprite>(stars.gameObject, "Back"));
				}
			}
		});
		screen.DisplayLevelUp("Nate", 3, 7, 3, 5, 0, 2, 1);
		Assert.Equal("Nate Level Up!", screen.NameLabel.text);
		Assert.Equal("Level 3", screen.LevelLabel.text);
		Assert.Equal(new[] { "star_4", "empty" }, new[] { screen.Strength.Stars[0].spriteName, screen.Strength.Stars[1].spriteName });
		Assert.Equal(new[] { "star_5", "star_2", "empty" }, new[] { screen.Strength.StarsGained[0].spriteName, screen.Strength.StarsGained[1].spriteName, screen.Strength.StarsGained[2].spriteName });
		Assert.Equal(new[] { "star_empty", "star_empty", "empty" }, new[] { screen.Strength.StarBackgrounds[0].spriteName, screen.Strength.StarBackgrounds[1].spriteName, screen.Strength.StarBackgrounds[2].spriteName });
		Assert.Equal("star_5", screen.Speed.Stars[0].spriteName);
		Assert.Equal("star_5", screen.Speed.StarsGained[0].spriteName);
	}

	static CheckBoxScript Box(GameObject form, string format, int number, bool onlyOne)
	{
		var box = Child<CheckBoxScript>(form, format);
		box.gameObject.AddComponent<UILabel>().text = "(-)";
		box.Format = format;
		box.None = string.Empty;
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
		Assert.False(no.Checked);
		Assert.Equal("(-)", text(no));
		no.OnClick();
		no.OnClick();
		Player.Step();
		Assert.Equal(new[] { "(-)", "(X )" }, new[] { text(yes), text(no) });
		Assert.Equal("No", send.SelectedFormats[8]);

		cheap.OnClick();
		Player.Step();
		dear.OnClick();
		Player.Step();
		Assert.False(cheap.Checked);
		Assert.True(dear.Checked);
		Assert.Equal(new[] { false, false, false, true, false }, send.Price);
		Assert.Equal("5$", send.SelectedFormats[10]);

		windows.OnClick();
		Assert.Equal("Windows", send.SelectedFormats[6]);
		windows.OnClick();
		Player.Step();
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
		FeedbackHandler.Address = SurveyServer.Start();
		try
		{
			Player.Out = TextWriter.Synchronized(output);
			FeedbackHandler.SendFeedback("4", "iPad Air & Pro", null, "Windows,", "Yes", "5$", "fun=yes?#1");
			var clock = Stopwatch.StartNew();
			while (!output.ToString().Contains("survey server received") && clock.ElapsedMilliseconds < 10000)
			{
				Player.Step();
				System.Threading.Thread.Sleep(5);
			}
		}
		finally { Player.Out = was; }
		Assert.Contains("survey server received rating=4 tablet=iPad Air & Pro phone= desktop=Windows, steam=Yes price=5$ comment=fun=yes?#1", output.ToString());
	}
}
