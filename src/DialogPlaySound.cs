/// <summary>
/// Dialog step that plays a clip at a volume on a sound manager fetched by name, then at once asks
/// the DialogSystem to run its next action.
/// </summary>
public class DialogPlaySound : DialogAction
{
    public string Manager { get; set; }
    public string Clip { get; set; }
    public float Volume { get; set; }

    public DialogPlaySound(string manager, string clip, float volume = 1.0f)
    {
        Manager = manager;
        Clip = clip;
        Volume = volume;

    }

    public override void Execute(DialogSystem currentsystem)
    {
        SoundManager.Instance.GetManager(Manager).PlayClip(Clip, Volume);
        currentsystem.DoNextAction();
    }
}
