/*
 * Plays a scripted opening before combat starts. Movement is locked, the combat GUI is hidden,
 * input is off and the challenge is paused while the entity Tlob casts TLOB_SHIELD on Nate. Three
 * seconds later an item dialog plays, and when it ends startGame restores the GUI and input,
 * resumes the challenge and pops in the attack, defend and item buttons.
 */
using System.Collections;
using UnityEngine;

public class ChallengeScript_Lizard : ChallengeScript
{
	public override void ChallengeStarted(bool isRestart)
	{
		NewComicInputHandler.Instance.LockMovement();
		GetChallenge<CombatChallenge>().Gui.gameObject.SetActive(false);
		GetChallenge<CombatChallenge>().InputEnabled = false;
		GetChallenge<CombatChallenge>().State = CombatChallenge.CombatChallengeState.PAUSED;
		// The coroutine casts the shield and then waits while the challenge stays paused.
		StartCoroutine(CastShield());
	}

	private IEnumerator CastShield()
	{
		CombatChallengeEntity entity = GetChallenge<CombatChallenge>().GetEntity("Tlob");
		AbilityContext context = AbilityData.Instance.GetAbility("TLOB_SHIELD").GetContext(entity);
		context.AddTarget(GetChallenge<CombatChallenge>().GetEntity("Nate"));
		// The context gets this challenge before Execute runs.
		context.Challenge = Challenge;
		context.Execute();
		yield return new WaitForSeconds(3f);
		DialogSystem.Instance.StartDialogTree(Dialogs.Igor_Items, startGame);
	}

	private void startGame()
	{
		GetChallenge<CombatChallenge>().Gui.gameObject.SetActive(true);
		GetChallenge<CombatChallenge>().InputEnabled = true;
		Challenge.GetGUI<IpadChallengeGUI>().HealthBarManager.InitializeHealthBar(0, GetChallenge<CombatChallenge>().GetEntity("Nate"));
		// Moves the challenge out of the PAUSED state that ChallengeStarted set.
		GetChallenge<CombatChallenge>().State = CombatChallenge.CombatChallengeState.INITIALIZING;
		GetChallenge<CombatChallenge>().GetGUI<IpadChallengeGUI>().ButtonManager.AttackButton.PopIn();
		GetChallenge<CombatChallenge>().GetGUI<IpadChallengeGUI>().ButtonManager.DefendButton.PopIn();
		GetChallenge<CombatChallenge>().GetGUI<IpadChallengeGUI>().ButtonManager.ItemButton.PopIn();
	}
}
