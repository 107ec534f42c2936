/*
 * Base component for a challenge in the scene that runs a start/finish lifecycle and passes it to
 * its ChallengeScript components and to event subscribers. StartChallenge either starts at once or
 * runs a coroutine that plays the loading animation and waits two seconds. Both paths call the
 * virtual InternalStartChallenge, initialise and register each attached ChallengeScript, notify
 * them and raise OnStarted. EndChallenge marks completion unless the player lost, clears
 * IsStarted, notifies the scripts and raises OnFinished. The child ChallengeGUI supplies both
 * cameras and is looked up when Gui is unset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A reusable challenge (combat, puzzle, etc)
/// </summary>
public class Challenge : MonoBehaviour
{
    public event ChallengeFinishedDelegate OnFinished;
    public event ChallengeDelegate OnStarted;

    public bool CanFlee;
    /// <summary>
    /// Set by EndChallenge for any outcome except PLAYER_LOSS and never cleared in this class.
    /// </summary>
    public bool HasBeenCompleted;
    public bool IsStarted;
    /// <summary>
    /// Passed by the challenge scripts to ChallengeSuccessHandler.GiveExperience after a win or
    /// flee.
    /// </summary>
    public int ExperienceReward = 15;
    public bool InputEnabled = true;

    [HideInInspector]
    public Adventure StartedFromAdventure;
    [HideInInspector]
    public ChallengeGUI Gui;
    [HideInInspector]
    public List<ChallengeScript> ChallengeScripts;

    /// <summary>
    /// The camera used to render the challenge
    /// </summary>
    public Camera Camera
    {
        get
        {
            // The lookup here lets the camera be read even before Start has assigned Gui.
            if(!Gui) Gui = GetComponentInChildren<ChallengeGUI>();
            return Gui.ChallengeCamera;
        }
    }

    /// <summary>
    /// The camera used to validate input raycasts on the challenge GUI
    /// </summary>
    public Camera ViewportCamera
    {
        get
        {
            if (!Gui) Gui = GetComponentInChildren<ChallengeGUI>();
            return Gui.ViewportCamera;
        }
    }

    private void InvokeOnFinished(ChallengeOutcome outcome)
    {
        if (OnFinished != null) OnFinished(this, outcome);
    }

    private void InvokeOnStarted()
    {
        if (OnStarted != null) OnStarted(this);
    }

    private void Start()
    {
        if (Gui == null) Gui = GetComponentInChildren<ChallengeGUI>();
        // The challenge camera stays off until a start path or a script's ChallengeStarted turns
        // it on.
        SetCameraEnabled(false);
    }
     
    /// <summary>
    /// Start a combat challenge
    /// </summary>
    public void StartChallenge(bool instant, System.Action<Challenge> midLoadingScreenCallback = null, bool isRestart = false)
    {
        // Runs on every start, including a restart after a loss.
        PlayerInventory.Instance.ResetEquippedItems();
        
        if (!instant)
        {
            IsStarted = true;
            // IsStarted is set before the two-second wait, so the challenge already counts as
            // started while the loading animation plays.
            StartCoroutine(LoadingChallenge(midLoadingScreenCallback, isRestart));
        }
        else
        {
            IsStarted = true;
            InternalStartChallenge(isRestart);
            // A restart finds the scripts already listed, so each gets every callback once.
            foreach (var cs in GetComponents<ChallengeScript>())
            {
                cs.Initialize(this);
                if (!ChallengeScripts.Contains(cs)) ChallengeScripts.Add(cs);
            }
            // Scripts are notified only after all of them are initialised and registered.
            ChallengeScripts.ForEach(x => x.ChallengeStarted(isRestart));
            IsStarted = true;
            SetCameraEnabled(true);
            InvokeOnStarted();
        }
    }

    private IEnumerator LoadingChallenge(System.Action<Challenge> midLoadingScreenCallback, bool isRestart)
    {
        ComicCamera.Instance.CombatChallengeLoadingScreen.GetComponent<Animation>().Play("ChallengeAnimation");
        yield return new WaitForSeconds(2);
        InternalStartChallenge(isRestart);
        foreach (var cs in GetComponents<ChallengeScript>())
        {
            cs.Initialize(this);
            if (!ChallengeScripts.Contains(cs)) ChallengeScripts.Add(cs);
        }
        ChallengeScripts.ForEach(x => x.ChallengeStarted(isRestart));
        IsStarted = true;
        InvokeOnStarted();
        // The callback runs last, after the scripts have been notified and OnStarted has been
        // raised.
        if (midLoadingScreenCallback != null)
        {
            midLoadingScreenCallback(this);
        }
    }

    /// <summary>
    /// Internally start the combat challenge
    /// </summary>
    protected virtual void InternalStartChallenge(bool isRestart)
    {
    }



    /// <summary>
    /// Occurs when a challenge is completed
    /// </summary>
    public virtual void EndChallenge(ChallengeOutcome outcome)
    {
        if (outcome != ChallengeOutcome.PLAYER_LOSS) HasBeenCompleted = true;
        IsStarted = false;
        // Scripts get ChallengeFinished before OnFinished subscribers are called.
        ChallengeScripts.ForEach(x => x.ChallengeFinished(outcome));
        InvokeOnFinished(outcome);
    }

    /// <summary>
    /// Get the combat challenge associated with the given name
    /// </summary>
    public static Challenge GetChallengeByName(string name)
    {
        // Stays null when no active object has the name or the object has no Challenge component.
        Challenge c = null;
        var obj = GameObject.Find(name);
        if (obj != null)
        {
            c = obj.GetComponent<Challenge>();
        }
        return c;
    }
    
    public NewTapCircle CreateAttackTapCircle(CombatChallengeEntity target, float critChance, string id, TapCircleTapped onTap, int soundNum = 1)
    {
        var pos = ViewportCamera.WorldToViewportPoint(target.transform.position);
        // Viewport coordinates 0..1 are mapped to -1..1 around the centre. A target at viewport
        // (0.75, 0.5) gives (0.5, 0), and depth is dropped.
        pos.x = (pos.x - 0.5f) * 2;
        pos.y = (pos.y - 0.5f) * 2;
        pos.z = 0;
        return GetComponentInChildren<TapCircleCreator>().StartNewTapFeature(1f, pos, id, onTap, soundNum);
    }

    public virtual void TryFlee()
    {
    }

    /// <summary>
    /// Get the GUI for the challenge
    /// </summary>
    public T GetGUI<T>() where T : ChallengeGUI
    {
        // Returns null when Gui is null and throws InvalidCastException when Gui is not a T.
        return (T)Gui;
    }

    public void SetCameraEnabled(bool b)
    {
        Camera.enabled = b;
        // The UICamera is toggled with the camera so input follows what is rendered.
        Camera.GetComponent<UICamera>().enabled = b;
    }
}
