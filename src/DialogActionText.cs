/*
 * A dialog step that, when executed, sets the speaker portrait on the given side and then has the
 * DialogSystem display its text at the given per-character delay.
 */
using UnityEngine;

public class DialogActionText : DialogAction 
{
    public float DelayPerCharacters;
    public string Text;
    public string SpeakerIcon;
    public IconPos Position;

    public DialogActionText (string speakerIcon, string text, IconPos position, float delayPerCharacters = 0.02f)
    {
        DelayPerCharacters = delayPerCharacters;
        Text = text;
        SpeakerIcon = speakerIcon;
        Position = position;
    }

    public override void Execute(DialogSystem currentsystem)
    {
        Debug.Log("Executing action text");
        currentsystem.SetSpeaker(this.Position, this.SpeakerIcon); 
        // Unlike DialogPlaySound, this step does not call DoNextAction itself.
        currentsystem.DisplayText(this.Text, DelayPerCharacters);
    }
}
