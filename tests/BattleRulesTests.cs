/*
 * Checks battle rules with xUnit facts that either build lone fighters or load the host's fight
 * scene through Player and step it frame by frame. Each test silences Player.Out when constructed,
 * and Dispose restores it and fails the test if Player counted any new error. Scene tests begin
 * with Start, which sets the static tutorial flags before loading. They then drive turns with
 * EndTurn, ExecuteContext and fixed frame counts, and read the results off the entities and GUI.
 * The Engine collection keeps these tests from running in parallel with the other tests that share
 * Player's static state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The battle rules the fight jobs rest on. The formulas and buffs use bare fighters; the turn rules run in the
// host's scene, loaded in this process, with the frames stepped here.
[Collection("Engine")]
public class BattleRulesTests : IDisposable
{
	/// <summary>
	/// Field initialisers run before the constructor body, so these capture the writer and the
	/// error count in force before the constructor swaps in TextWriter.Null.
	/// </summary>
	readonly TextWriter output = Player.Out;
	readonly int errors = Player.ErrorCount;

	public BattleRulesTests()
	{
		Player.Out = TextWriter.Null;
	}

	public void Dispose()
	{
		// Loading a scene whose builder adds nothing replaces this test's fight scene before the
		// writer is restored.
		Player.SceneBuilder = () => { };
		Player.LoadScene();
		Player.Out = output;
		// An error counted at any point from construction through the reload above fails the test,
		// even when every assertion passed.
		Assert.Equal(errors, Player.ErrorCount);
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n; i++) Player.Step();
	}

	/// <summary>
	/// Builds a lone fighter outside any challenge: an Idle clip of length 1, the given stats and
	/// weapon, and full health, with Hitpoints equal to MaxHitpoints.
	/// </summary>
	static CombatChallengeEntity Fighter(int strength, int defense, int weapon, int hitpoints)
	{
		var go = new GameObject("Fighter");
		var e = go.AddComponent<CombatChallengeEntity>();
		e.Animation = go.AddComponent<Animation>();
		e.Animation.AddClip("Idle", 1);
		e.CombatStats = go.AddComponent<CombatChallengeEntityCombatData>();
		e.CombatStats.Stats = new CombatChallengeEntityStats { Strength = strength, Defense = defense };
		e.CombatStats.Weapon = new CombatChallengeEntityWeapon { WeaponDamage = weapon };
		e.CombatStats.Hitpoints = e.CombatStats.MaxHitpoints = hitpoints;
		return e;
	}

	// A fresh scene with the fight started; the first turn (Nate's) has begun.
	static CombatChallenge Start(string name, bool tutorial = false, bool fight = false)
	{
		// The flags are static, so each Start sets both rather than keeping those of an earlier
		// test.
		TutorialScript.UseTutorialAttack = tutorial;
		TutorialScript.PickedFight = fight;
		Player.SceneBuilder = Scene.Build;
		Player.LoadScene();
		Frames(2);
		var c = GameObject.Find(name).GetComponent<CombatChallenge>();
		// The adventure is set before StartChallenge; the loss test later reads its Camera through
		// this reference.
		c.StartedFromAdventure = Adventure.GetAdventureByName("Adventure01_Cave_Top");
		c.StartChallenge(true);
		Frames(2);
		return c;
	}

	// Waits for the tap circle and taps inside the hit window, 0.5 to 0.65 of the circle's one second.
	static void InnerTap()
	{
		while (!UnityEngine.Object.FindObjectOfType(typeof(NewTapCircle))) Frames(1);
		// The 34 frames and the one-frame press must fall inside the hit window, so this count
		// depends on the frame length Player steps with.
		Frames(34);
		Player.KeyDown(KeyCode.Mouse0);
		Frames(1);
		Player.KeyUp(KeyCode.Mouse0);
	}

	static AbilityContext Context(string id, CombatChallengeEntity caster, CombatChallengeEntity target)
	{
		var context = AbilityData.Instance.GetAbility(id).GetContext(caster);
		// The Unity-style bool test skips a null target, which the DEFEND contexts pass.
		if (target) context.AddTarget(target);
		return context;
	}

	[Fact]
	public void DamageIsTwiceStrengthPlusWeaponCutByDefenceAndStopsAtZero()
	{
		// Strength 5 and weapon 5 give 2 × 5 + 5 = 15; the dealer's defence takes no part in it.
		Assert.Equal(15, Fighter(5, 0, 5, 1).CombatStats.CalculateDamage());
		// Defence 10 cuts 0.3: 20 becomes 14, truncated.
		var target = Fighter(0, 10, 0, 100);
		target.TakeDamage(target, 20);
		Assert.Equal(86, target.CombatStats.Hitpoints);
		// 500 less 30 percent is 350, far above the 86 left, and the hitpoints stop at 0 instead
		// of going negative.
		target.TakeDamage(target, 500);
		Assert.Equal(0, target.CombatStats.Hitpoints);
		Assert.False(target.IsAlive);
		// Defence 40 would cut more than all of it: no damage, and no healing.
		var wall = Fighter(0, 40, 0, 100);
		wall.TakeDamage(wall, 20);
		Assert.Equal(100, wall.CombatStats.Hitpoints);
	}

	[Fact]
	public void ShieldHalvesAndCheerRaisesForThreeTurnsThenTheyAreUndone()
	{
		var tlob = Fighter(2, 0, 3, 30);
		var nate = Fighter(5, 10, 5, 100);
		bool applied;
		BaseBuff.ApplyBuff<TlobShieldBuff>(nate, tlob, out applied);
		BaseBuff.ApplyBuff<NateCheerBuff>(nate, nate, out applied);
		// applied now holds the cheer's result; the shield's result was overwritten unchecked.
		Assert.True(applied);
		// Cheer: strength +10, defence +5 (0.45 cut). Shield: 42 halves to 21, then 11 after defence.
		Assert.Equal(35, nate.CombatStats.CalculateDamage());
		nate.TakeDamage(tlob, 42);
		Assert.Equal(89, nate.CombatStats.Hitpoints);
		// A second cheer a turn later starts its three turns again without stacking: it outlasts the shield.
		Action turn = () => { nate.StartOfTurn(); Frames(1); };
		turn();
		BaseBuff.ApplyBuff<NateCheerBuff>(nate, nate, out applied);
		Assert.False(applied);
		turn();
		// Counting StartOfTurn calls, the shield, put on before the first, is still there after
		// the second and gone after the third.
		Assert.NotNull(nate.GetComponent<TlobShieldBuff>());
		turn();
		Assert.Null(nate.GetComponent<TlobShieldBuff>());
		// The cheer restarted after the first turn still holds after the third, so strength stays
		// at 5 + 10.
		Assert.Equal(15, nate.CombatStats.Stats.Strength);
		turn();
		// After the fourth turn the refreshed cheer has run its three turns, and the stats fall
		// back to 5 and 10.
		Assert.Equal(5, nate.CombatStats.Stats.Strength);
		Assert.Equal(10, nate.CombatStats.Stats.Defense);
		// With no shield and no cheer, 20 less 30 percent for defence 10 is 14, and 89 − 14 = 75.
		nate.TakeDamage(tlob, 20);
		Assert.Equal(75, nate.CombatStats.Hitpoints);
	}

	[Fact]
	public void StunnedFoesLoseTheirTurnAndFleeIsOfferedOnlyWhileAllAreStunned()
	{
		var c = Start("Challenge03_Adventure01_2Slimes");
		// Entities are ordered Nate, Tlob, then the two slimes, the order the turns pass in below.
		CombatChallengeEntity nate = c.Entities[0], tlob = c.Entities[1], a = c.Entities[2], b = c.Entities[3];
		var flee = c.GetGUI<IpadChallengeGUI>().ButtonManager.FleeButton.gameObject;
		Assert.Equal(nate, c.ActiveEntity);
		a.IsStunned = true;
		c.EndTurn(nate);
		Frames(2);
		Assert.Equal(tlob, c.ActiveEntity);
		// One of the two slimes stunned is not enough to show the flee button.
		Assert.False(flee.activeSelf);
		b.IsStunned = true;
		c.EndTurn(tlob);
		Frames(2);
		// Both slimes were passed over, their stun spent.
		Assert.Equal(nate, c.ActiveEntity);
		Assert.False(a.IsStunned || b.IsStunned || flee.activeSelf);
		// With both slimes stunned when Nate's turn ends, the flee button comes up, and fleeing
		// moves the challenge to FINISHING and marks it completed.
		a.IsStunned = b.IsStunned = true;
		c.EndTurn(nate);
		Frames(2);
		Assert.True(flee.activeSelf);
		c.TryFlee();
		Assert.Equal(CombatChallenge.CombatChallengeState.FINISHING, c.State);
		Assert.True(c.HasBeenCompleted);
	}

	[Fact]
	public void ALossOffersARestartThatStartsTheFightAgainWithEachScriptOnce()
	{
		var c = Start("Challenge00_Initial Slime", true);
		var nate = c.Entities[0];
		// Nate at 0 hitpoints makes this end of turn a loss; the 90 frames let the game-over
		// overlay reach full alpha.
		nate.CombatStats.Hitpoints = 0;
		c.EndTurn(nate);
		Frames(90);
		var restart = ComicCamera.Instance.RestartButton;
		Assert.True(c.GetComponent<DefaultChallengeScript>().GameOverOverlay.renderer.material.color.a >= 1);
		Assert.True(restart.gameObject.activeSelf);
		// SendMessage runs OnClick at once, so the restart's effects are checked with no frame
		// stepped in between.
		restart.SendMessage("OnClick");
		Assert.True(c.IsStarted);
		Assert.False(restart.gameObject.activeSelf);
		// The restart gives Nate back the 40 hitpoints he starts this fight with, and the fight's
		// scripts are not added a second time.
		Assert.Equal(40, nate.CombatStats.Hitpoints);
		Assert.Equal(2, c.ChallengeScripts.Count);
		// Starting hid every button; the restart shows the avoid branch's Defend again.
		Frames(2);
		Assert.True(c.GetGUI<IpadChallengeGUI>().ButtonManager.DefendButton.gameObject.activeSelf);
	}

	[Fact]
	public void ADefenderStunsTheFoeWithAnInnerTapAndTakesTwoThirdsWithout()
	{
		var c = Start("Challenge03_Adventure01_2Slimes");
		CombatChallengeEntity nate = c.Entities[0], slime = c.Entities[2];
		nate.IsDefending = true;
		// With Nate defending, the slime's attack brings up the tap circle; an inner tap stuns the
		// slime and spares Nate all damage.
		c.ExecuteContext(Context("ATTACK", slime, nate));
		InnerTap();
		Frames(240);
		Assert.True(slime.IsStunned);
		Assert.Equal(40, nate.CombatStats.Hitpoints);
		c.ExecuteContext(Context("ATTACK", slime, nate));
		// No tap this time: 10 × 2/3 = 6.67 truncates to 6, 6 × 0.88 = 5.28 truncates to 5, and 40
		// − 5 = 35.
		Frames(300);
		// The slime's 10 becomes 6; Nate's defence 4 cuts 0.12 of that.
		Assert.Equal(35, nate.CombatStats.Hitpoints);
	}

	[Fact]
	public void TheTutorialFightsHoldTheFirstActionBackUntilTheTapDialogCloses()
	{
		var c = Start("Challenge00_Initial Slime", true, true);
		CombatChallengeEntity nate = c.Entities[0], slime = c.Entities[1];
		var start = nate.transform.position;
		c.ExecuteContext(Context("ATTACK", nate, slime));
		Frames(30);
		var dialog = DialogSystem.Instance;
		// In the tutorial fight the attack waits behind the tap dialog: input is off, and Nate has
		// not left his place after 30 frames.
		Assert.True(dialog.IsShown);
		Assert.False(c.InputEnabled);
		Assert.Equal(start, nate.transform.position);
		// Closing the dialog releases the held attack, and Nate moves.
		dialog.DoNextAction();
		Frames(30);
		Assert.False(dialog.IsShown);
		Assert.NotEqual(start, nate.transform.position);

		c = Start("Challenge01_Run And Slime Battle", true);
		var dual = c.GetComponent<ChallengeScript_RunDualSlime>();
		var defend = Context("DEFEND", c.Entities[0], null);
		// At tutorial steps 0 and 5 alike, the first DEFEND is refused and shows a dialog, and the
		// repeated one goes ahead.
		foreach (int step in new[] { 0, 5 })
		{
			dual.hasShowntutorial = step;
			Assert.False(dual.ExecutingContext(defend));
			Assert.True(DialogSystem.Instance.IsShown);
			Assert.True(dual.ExecutingContext(defend));
		}
	}

	[Fact]
	public void TheAvoidBranchStillOffersFleeAtAStunnedTurnAfterTheFirstOfferIsDeclined()
	{
		var c = Start("Challenge00_Initial Slime", true);
		CombatChallengeEntity nate = c.Entities[0], slime = c.Entities[1];
		var flee = c.GetGUI<IpadChallengeGUI>().ButtonManager.FleeButton.gameObject;
		var dialog = DialogSystem.Instance;
		// close waits out 200 frames, then pages through the dialog, 30 frames a page, until it is
		// gone.
		Action close = () => { Frames(200); while (dialog.IsShown) { dialog.DoNextAction(); Frames(30); } };
		close();
		// As after the first defended hit: the slime stunned, its turn passed over, Nate's next turn brings the flee dialog.
		c.GetComponent<ChallengeScript_InitialSlime>().DefendTutorialState = ChallengeScript_InitialSlime.DefendTutorialStage.DEFENDING;
		slime.IsStunned = true;
		c.EndTurn(nate);
		close();
		Assert.True(flee.activeSelf);
		// Nate defends instead of fleeing; after the inner tap stuns the slime again and the turn
		// comes back to him, the flee button must still be offered.
		c.ExecuteContext(Context("DEFEND", nate, null));
		InnerTap();
		while (c.ActiveEntity != nate) Frames(1);
		Frames(2);
		Assert.True(slime.IsStunned && flee.activeSelf);
		c.TryFlee();
		Assert.Equal(CombatChallenge.CombatChallengeState.FINISHING, c.State);
	}

	[Fact]
	public void AnAdventureFightKeepsAFighterWithNoSavedCharacterAndTheMusicAndALossGivesTheMenuBack()
	{
		var c = Start("Challenge03_Adventure01_2Slimes");
		CombatChallengeEntity nate = c.Entities[0], tlob = c.Entities[1];
		// A helper who is not in the team, with no health bar of Tlob's.
		tlob.Name = "Igor";
		tlob.CombatStats.Hitpoints = 7;
		c.GetComponent<ChallengeScriptGUIDisplay>().ShowTlobHealth = false;
		// Restarting the challenge must keep this fighter's 7 hitpoints instead of refilling them
		// from a saved character.
		c.StartChallenge(true);
		Frames(2);
		Assert.Equal(7, tlob.CombatStats.Hitpoints);
		var music = SoundManager.Instance.GetManager("MUSIC");
		music.PlayClip("7. What's in here");
		// Both heroes at 0 make this end of turn a loss.
		nate.CombatStats.Hitpoints = tlob.CombatStats.Hitpoints = 0;
		c.EndTurn(c.ActiveEntity);
		Frames(90);
		// No song was swapped in at the start, so none is faded back to.
		Assert.Equal(1f, music.ActiveSource.volume);
		Assert.Null(music.fadeSource.clip);
		// After an adventure fight the restart button gives back the menu and the adventure's
		// camera instead of starting the fight again.
		ComicCamera.Instance.RestartButton.SendMessage("OnClick");
		Assert.True(MenuAnimationControl.Instance.CanBeOpened);
		Assert.True(c.StartedFromAdventure.Camera.gameObject.activeSelf);
	}

	[Fact]
	public void LevelUpStarsStopAtTheirCapacity()
	{
		var stars = new GameObject("Strength").AddComponent<UIStarLabelGained>();
		Func<List<UISprite>> row = () => Enumerable.Range(0, 2).Select(i => new GameObject("Star").AddComponent<UISprite>()).ToList();
		stars.Stars = row();
		stars.StarsGained = row();
		stars.StarBackgrounds = row();
		// Each star holds up to 5, so a value of 8 fills the first star and leaves 3 in the
		// second.
		stars.SetValue(8, 3);
		Assert.Equal(new[] { "star_5", "star_3" }, stars.Stars.Select(s => s.spriteName));
		Assert.Equal(new[] { "star_5", "star_5" }, stars.StarsGained.Select(s => s.spriteName));
	}

	[Fact]
	public void ACheerStillOnAtTheEndIsNotSavedToTheTeam()
	{
		var c = Start("Challenge03_Adventure01_2Slimes");
		var saved = PlayerTeam.Instance.GetCharacter("Nate").CombatChallengeData;
		int strength = saved.Strength, defense = saved.Defense;
		bool applied;
		// The cheer raises Nate's live stats; saving must write back his values without it.
		BaseBuff.ApplyBuff<NateCheerBuff>(c.Entities[0], c.Entities[0], out applied);
		c.SaveCharacterStats();
		Assert.Equal(strength, saved.Strength);
		Assert.Equal(defense, saved.Defense);
	}

	[Fact]
	public void AnItemHealsWithoutUsingTheTurnAndTheWonFightUsesItUpAndKeepsTheLevelUp()
	{
		var c = Start("Challenge03_Adventure01_2Slimes");
		var nate = c.Entities[0];
		var inventory = PlayerInventory.Instance;
		// Counts potions both in the bag and in the equipped slots, so a potion that is only
		// marked as used still counts.
		Func<int> potions = () => inventory.Items.Concat(inventory.EquippedItems).Count(i => i is HealingPotion);
		int before = potions();
		nate.CombatStats.MaxHitpoints = 100;
		nate.CombatStats.Hitpoints = 1;
		// Index 0 is the first equipped slot, as equippedItemsUsed[0] shows after the click on
		// Nate.
		c.SelectItemFromIndex(0);
		c.SendMessage("EntityClicked", nate);
		Frames(150);
		// 1 + 40 = 41: the potion heals 40 in a fight, and Nate keeps his turn.
		Assert.Equal(41, nate.CombatStats.Hitpoints);
		Assert.Equal(nate, c.ActiveEntity);
		Assert.Equal(CombatChallenge.CombatChallengeState.PLAYER_TURN_INIT, c.State);
		Assert.True(inventory.equippedItemsUsed[0]);
		Assert.Equal(before, potions());
		// Both slimes at 0 make ending the turn a win, and only the win takes the used potion out
		// of the inventory and clears its mark.
		c.Entities[2].CombatStats.Hitpoints = c.Entities[3].CombatStats.Hitpoints = 0;
		c.EndTurn(nate);
		Frames(2);
		Assert.Equal(before - 1, potions());
		Assert.False(inventory.equippedItemsUsed[0]);
		// 18 + 15 XP levels Nate up; saving the fight's stats must not undo the level's table values.
		foreach (var button in new[] { "SuccessContinueBtn", "LevelUpContinueBtn", "LevelUpContinueBtn" }) ChallengeSuccessHandler.Instance.SendMessage(button);
		// The success continue and then two level-up continues close the finished screens before
		// the saved character is read.
		var saved = PlayerTeam.Instance.GetCharacter("Nate");
		Assert.Equal(2, saved.Level);
		// The new maximum comes from the level table, index 1 for level 2, not from the fight's
		// copy of the stats.
		Assert.Equal(PlayerCharacterData.playerMaxHp[0][1], saved.MaxHitpoints);
	}
}
