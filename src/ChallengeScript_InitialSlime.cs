/*
 * Drives a scripted tutorial combat that branches on TutorialScript.PickedFight: the fight branch
 * introduces the attack button, and the other branch introduces the defend button and later
 * fleeing. ChallengeStarted plays an intro dialog after a delay, and InitialDialogFinished then
 * shows Nate's health bar and the branch's button. ExecutingContext holds back the player's first
 * qualifying ability in each branch, turns input off and plays a dialog, and only runs that
 * ability once the dialog ends. In the defend branch, NewTurn waits for Nate's next turn and then
 * introduces fleeing.
 */
using System;
using UnityEngine;

public class ChallengeScript_InitialSlime : ChallengeScript
{
	public enum DefendTutorialStage
	{
		DISABLED,
		STARTED,
		SELECTED_DEFEND,
		DEFENDING,
		ENDED
	}

	/// <summary>
	/// Attack-branch progress: 0 until a fresh ChallengeStarted sets 1, then 2 once the first
	/// player ability has been held back, so the attack intro plays only once.
	/// </summary>
	private int AttackTutorialStage;

	[NonSerialized]
	public DefendTutorialStage DefendTutorialState = DefendTutorialStage.SELECTED_DEFEND;

	/// <summary>
	/// Returning false holds the ability back while the dialog plays, and the dialog's callback
	/// later executes the same context. Returning true leaves the ability unintercepted.
	/// </summary>
	public override bool ExecutingContext(AbilityContext context)
	{
		if (TutorialScript.PickedFight && AttackTutorialStage == 1 && !context.Caster.IsAI)
		{
			Challenge.InputEnabled = false;
			DialogSystem.Instance.StartDialogTree("Igor_TapIntro", delegate
			{
				DisplayAttackTapTutorial(context);
			});
			AttackTutorialStage = 2;
			return false;
		}
		if (!TutorialScript.PickedFight && !context.Caster.IsAI && DefendTutorialState == DefendTutorialStage.SELECTED_DEFEND)
		{
			DefendTutorialState = DefendTutorialStage.DEFENDING;
			Challenge.InputEnabled = false;
			DialogSystem.Instance.StartDialogTree("Igor_TapIntro", delegate
			{
				DisplayAttackTapTutorial(context);
			});
			return false;
		}
		return true;
	}

	private void DisplayAttackTapTutorial(AbilityContext context)
	{
		// Runs the held-back ability directly on the combat challenge, then restores the input
		// that was turned off when it was intercepted.
		GetChallenge<CombatChallenge>().ExecuteContext(context);
		Challenge.InputEnabled = true;
	}

	public override void AbilitySelected(AbilityContext context)
	{
		if (TutorialSystem.Instance != null)
		{
		}
	}

	public override void NewTurn(CombatChallengeEntity activeEntity)
	{
		// Fires once, on the first turn of the entity named Nate after the defend intercept. One
		// second later input is turned off for the flee dialog, and the end of that dialog enables
		// fleeing.
		if (!TutorialScript.PickedFight && activeEntity.Name == "Nate" && DefendTutorialState == DefendTutorialStage.DEFENDING)
		{
			DefendTutorialState = DefendTutorialStage.ENDED;
			1f.ExecuteIn(delegate
			{
				Challenge.InputEnabled = false;
				DialogSystem.Instance.StartDialogTree("Igor_StunFleeIntro", FleeIntroductionFinished);
			});
		}
	}

	public override void ChallengeStarted(bool isRestart)
	{
		base.ChallengeStarted(isRestart);
		// A restart skips the intro dialogs and keeps the current tutorial stages, but shows the
		// branch's button again, since starting hides them all.
		if (isRestart)
		{
			InitialDialogFinished();
			return;
		}
		// Fleeing stays off until FleeIntroductionFinished turns it on in the defend branch.
		Challenge.CanFlee = false;
		Challenge.InputEnabled = false;
		if (TutorialScript.PickedFight)
		{
			AttackTutorialStage = 1;
			3f.ExecuteIn(delegate
			{
				DialogSystem.Instance.StartDialogTree("Igor_AttackIntro", InitialDialogFinished);
			});
		}
		else
		{
			3f.ExecuteIn(delegate
			{
				DialogSystem.Instance.StartDialogTree("Igor_AvoidIntro", InitialDialogFinished);
			});
		}
	}

	private void InitialDialogFinished()
	{
		if (TutorialScript.PickedFight)
		{
			Challenge.InputEnabled = true;
			// Input returns at once, but the health bar and attack button only appear one second
			// later.
			1f.ExecuteIn(delegate
			{
				Challenge.GetGUI<IpadChallengeGUI>().HealthBarManager.InitializeHealthBar(0, GetChallenge<CombatChallenge>().GetEntity("Nate"));
				Challenge.GetGUI<IpadChallengeGUI>().ButtonManager.AttackButton.PopIn(null);
			});
		}
		else
		{
			Challenge.GetGUI<IpadChallengeGUI>().HealthBarManager.InitializeHealthBar(0, GetChallenge<CombatChallenge>().GetEntity("Nate"));
			Challenge.GetGUI<IpadChallengeGUI>().ButtonManager.DefendButton.PopIn(null);
		}
	}

	private void DefendDialogFinished()
	{
		Challenge.GetGUI<NGUICombatGUI>().UnGreyOutButton("Defend");
		Challenge.InputEnabled = false;
	}

	private void FleeIntroductionFinished()
	{
		Challenge.GetGUI<IpadChallengeGUI>().ButtonManager.FleeButton.PopIn();
		Challenge.InputEnabled = true;
		Challenge.CanFlee = true;
	}

	private void OnTutorialClosed()
	{
		0.5f.ExecuteIn(delegate
		{
			Challenge.InputEnabled = true;
		});
	}
}
