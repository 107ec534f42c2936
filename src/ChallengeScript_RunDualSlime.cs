/*
 * Scripted tutorial fight. On a first start it blocks the menu, movement and combat GUI and runs
 * Nate and Tlob along their paths while the camera follows Nate. Once both arrive it plays an Igor
 * dialog chosen by TutorialScript.PickedFight, then reveals the GUI and sets the state to
 * INITIALIZING. hasShowntutorial is a step counter shared by ExecutingContext and NewTurn: the
 * fight path starts at 0 and goes 0→1→2, and the defend path starts at 5 and goes 5→6. A restart
 * skips the intro and only resets the camera and buttons.
 */
using System.Collections;
using UnityEngine;

public class ChallengeScript_RunDualSlime : DefaultChallengeScript
{
    public Transform NatePath01;
    public Transform TlobPath01;
    public Transform CameraPoint01;
    /// <summary>
    /// Set by the RunPath callbacks and polled by WaitForBothArrivals.
    /// </summary>
    public bool NateArrived;
    public bool TlobArrived;
    /// <summary>
    /// 0 and 1 are the fight path before and after the tap intro, 2 is after the stun/flee intro,
    /// and 5 and 6 are the defend path before and after its intro.
    /// </summary>
    public int hasShowntutorial;
    
    public override void ChallengeStarted(bool isRestart)
    {
        if (!isRestart)
        {
            hasShowntutorial = 0;
            //Disable menu
            MenuAnimationControl.Instance.CanBeOpened = false;
            NewComicInputHandler.Instance.LockMovement();
            //Disable combat gui
            GetChallenge<CombatChallenge>().Gui.gameObject.SetActive(false);
            //set combat gui
            GetChallenge<CombatChallenge>().InputEnabled = false;
            // PAUSED holds combat until a dialog callback sets INITIALIZING.
            GetChallenge<CombatChallenge>().State = CombatChallenge.CombatChallengeState.PAUSED;
            //Get my Entities
            CombatChallengeEntity nate = GetChallenge<CombatChallenge>().GetEntity("Nate");
            CombatChallengeEntity tlob = GetChallenge<CombatChallenge>().GetEntity("Tlob");
            //Start moving
            StartCoroutine(RunPath(nate, NatePath01, () => { NateArrived = true; }));
            StartCoroutine(RunPath(tlob, TlobPath01, () => { TlobArrived = true; }));
            //set camera to follow nate, set up position
            Challenge.Camera.GetComponent<ChallengeCameraPather>().FollowTarget(nate, new Vector3(0.7f, 0.35f, 0.0f), Quaternion.Euler(35, 275, 0));
            // After five seconds the camera moves to CameraPoint01, whether or not the entities
            // have arrived.
            StartCoroutine(SetCameraPosition());
            //check if both arrived in loop
            StartCoroutine(WaitForBothArrivals());
        }
        else
        {
            // A restart skips the run and dialogs and goes straight to the combat view with Attack
            // and Defend shown.
            Challenge.Camera.GetComponent<ChallengeCameraPather>().MoveToPoint(CameraPoint01);
            GetChallenge<CombatChallenge>().InputEnabled = true;
            Challenge.GetGUI<IpadChallengeGUI>().ButtonManager.HideAllButtons();
            Challenge.GetGUI<IpadChallengeGUI>().ButtonManager.AttackButton.PopIn(null, iTween.EaseType.easeOutElastic);
            Challenge.GetGUI<IpadChallengeGUI>().ButtonManager.DefendButton.PopIn(null, iTween.EaseType.easeOutElastic);
        }
    }

    private IEnumerator SetCameraPosition()
    {
        yield return new WaitForSeconds(5);
        Challenge.Camera.GetComponent<ChallengeCameraPather>().MoveToPoint(CameraPoint01);
    }

    private IEnumerator WaitForBothArrivals()
    {
        while (true)
        {
            // Polled every half second with no timeout, so the dialog starts up to 0.5 s after the
            // later arrival.
            yield return new WaitForSeconds(0.5f);
            if (NateArrived && TlobArrived)
                break;
        }

        // Fleeing stays off until NewTurn enables it in a later step.
        Challenge.CanFlee = false;
        Challenge.InputEnabled = false;

        if (TutorialScript.PickedFight)
        {
            DialogSystem.Instance.StartDialogTree(Dialogs.Igor_IfAttack, () =>
            {
                hasShowntutorial = 0;
                Challenge.GetGUI<IpadChallengeGUI>().HealthBarManager.InitializeHealthBar(0, GetChallenge<CombatChallenge>().GetEntity("Nate"));
                GetChallenge<CombatChallenge>().Gui.gameObject.SetActive(true);
                // The fight path pops in only the Defend button here, and the defend path pops in
                // only Attack.
                Challenge.GetGUI<IpadChallengeGUI>().ButtonManager.DefendButton.PopIn(null, iTween.EaseType.easeOutElastic);
                GetChallenge<CombatChallenge>().State = CombatChallenge.CombatChallengeState.INITIALIZING;
                Challenge.InputEnabled = true;
            });
        }
        else
        {

            DialogSystem.Instance.StartDialogTree(Dialogs.Igor_IfDefend, () =>
            {
                hasShowntutorial = 5;

                GetChallenge<CombatChallenge>().Gui.gameObject.SetActive(true);
                Challenge.GetGUI<IpadChallengeGUI>().HealthBarManager.InitializeHealthBar(0, GetChallenge<CombatChallenge>().GetEntity("Nate"));
                Challenge.GetGUI<IpadChallengeGUI>().ButtonManager.AttackButton.PopIn(null, iTween.EaseType.easeOutElastic);
                GetChallenge<CombatChallenge>().State = CombatChallenge.CombatChallengeState.INITIALIZING;
                Challenge.InputEnabled = true;
            });
        }
    }

    private IEnumerator RunPath(CombatChallengeEntity entity, Transform target, System.Action onArrival)
    {
        // Moves at speed 2 while facing the target. IsAtTarget below is checked every 0.1 s.
        entity.MoveToPoint(target.position, 2);
        entity.LookAtPoint(target.position);

        entity.Animation.Play("Run");

        while (!entity.IsAtTarget)
        {
            yield return new WaitForSeconds(0.1f);
        }

        if (onArrival != null) onArrival(); // Mark that this entity has arrived
        entity.PlayIdleAnimation(false, 0.1f);
    }

    public override void AbilitySelected(AbilityContext context)
    {
    }

    /// <summary>
    /// Returning false holds the ability back while the tap-intro dialog plays. The callback
    /// executes the same context again, and because the step has already moved on to 1 or 6, a
    /// later call falls through to true.
    /// </summary>
    public override bool ExecutingContext(AbilityContext context)
    {
        if (hasShowntutorial == 0)
        {
            hasShowntutorial = 1;
            Challenge.InputEnabled = false;
            DialogSystem.Instance.StartDialogTree("Igor_TapIntro", () =>
            {
                GetChallenge<CombatChallenge>().ExecuteContext(context);
                Challenge.InputEnabled = true;
            });
            return false;
        }
        if (hasShowntutorial == 5)
        {

            // Step 5 is also consumed by NewTurn. If any turn starts before the first ability,
            // this intro is skipped.
            hasShowntutorial = 6;
            Challenge.InputEnabled = false;
            DialogSystem.Instance.StartDialogTree("Igor_TapIntro", () =>
            {
                GetChallenge<CombatChallenge>().ExecuteContext(context);
                Challenge.InputEnabled = true;
            });
            return false;
        }
        return true;
    }
    public override void NewTurn(CombatChallengeEntity activeEntity)
    {
        // Runs once, on Nate's first turn after the fight path's tap intro, because the step then
        // moves to 2.
        if (hasShowntutorial == 1 && activeEntity.Name == "Nate")
        {
            Challenge.InputEnabled = false;
            hasShowntutorial = 2;
            
            DialogSystem.Instance.StartDialogTree(Dialogs.Igor_StunFleeIntro, () =>
            {
                Challenge.GetGUI<IpadChallengeGUI>().ButtonManager.FleeButton.PopIn(null, iTween.EaseType.easeOutElastic);
                // Attack and input return two seconds after the Flee button appears.
                LAHelpers.ExecuteIn(2f, () => { 
                    Challenge.GetGUI<IpadChallengeGUI>().ButtonManager.AttackButton.PopIn(null, iTween.EaseType.easeOutElastic);
                    Challenge.InputEnabled = true;
                    Challenge.CanFlee = true;
                });
            });
        }
        // Any entity's turn advances 5 to 6 without showing a dialog.
        if (hasShowntutorial == 5)
        {
            hasShowntutorial = 6;
        }
        else if (hasShowntutorial == 6 && activeEntity.Name == "Nate")
        {
            // On every one of Nate's turns at step 6, fleeing is allowed and Defend is popped in
            // again.
            Challenge.CanFlee = true;
            Challenge.GetGUI<IpadChallengeGUI>().ButtonManager.DefendButton.PopIn(null, iTween.EaseType.easeOutElastic);
        }
    }
}
