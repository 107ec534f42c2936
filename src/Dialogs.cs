/// <summary>
/// Holds the game's scripted conversations as static DialogTree fields, each built from a name and
/// an ordered list of actions that run one after another. DialogActionText steps set a portrait on
/// the left or right and type out text, DialogPlaySound plays a clip and advances on its own, and
/// DialogActionClearSpeaker appears once. DialogTreeEntry is a separate plain pair of speaker and
/// text.
/// </summary>
public class DialogTreeEntry
{
    public string Text;
    public string Speaker;

    /// <summary>
    /// Arguments come speaker first, then text, which is the reverse of the field order above.
    /// </summary>
    public DialogTreeEntry(string speaker, string text)
    {
        Speaker = speaker;
        Text = text;
    }
}

/// <summary>
/// Each field is built once when the class is first used, so every reference to, for example,
/// Dialogs.BossDialog yields the same DialogTree object.
/// </summary>
public class Dialogs
{
    /// <summary>
    /// One of two trees given a non-empty name; the others pass string.Empty. Bracketed tags and \n
    /// breaks in the text are handed to DisplayText as written.
    /// </summary>
    public static DialogTree CrystalDialog01 = new DialogTree (
        "CrystalDialog01",
        new DialogActionText("Nate_portrait_1", "Whats this?", IconPos.LEFT, 0.02f),
        new DialogActionText("Tlob_portrait_1", "[00BFFF]Crystals[000000], Nate..", IconPos.RIGHT, 0.02f),
        new DialogActionText("Nate_portrait_5", "They're everywhere!", IconPos.LEFT, 0.02f)
    );

    public static DialogTree Door01WithKey = new DialogTree (
        string.Empty,
        new DialogActionText("Tlob_portrait_1", "I think we should put the\nkey in the keypanel", IconPos.LEFT, 0.02f)
    );


    /// <summary>
    /// A single-step tree; its delay of 0.02 is passed explicitly, equal to the constructor
    /// default.
    /// </summary>
    public static DialogTree Igor_TapIntro = new DialogTree(
        string.Empty,
        new DialogActionText("Igor_portrait_1", "[00940C]Great![000000]\nBe ready to click when the white\ncircle is [0000FF]inside the yellow circle", IconPos.RIGHT, 0.02f)
    );

    /// <summary>
    /// Four text steps, all with the same portrait on the right; the first two lines are repeated
    /// word for word in Igor_AvoidIntro.
    /// </summary>
    public static DialogTree Igor_AttackIntro = new DialogTree(
        string.Empty,
        new DialogActionText("Igor_portrait_1", "Hi! I'm Iggy, the creator of\nLight Apprentice\n\n(Click anywhere to continue)", IconPos.RIGHT, 0.02f),
        new DialogActionText("Igor_portrait_1", "In this game, your choices and\nactions will affect the story, so\nmake sure you make the right\ndecisions.", IconPos.RIGHT, 0.02f),
        new DialogActionText("Igor_portrait_1", "You chose to [0000FF]attack[000000], so I'm\nbriefly going to teach you how\nthat works!", IconPos.RIGHT, 0.02f),
        new DialogActionText("Igor_portrait_1", "To attack a creature, all you\nneed to do is press the [0000FF]Attack\n[000000]button, then click on the\ncreature", IconPos.RIGHT, 0.02f)
    );

    /// <summary>
    /// Shares its first two steps with Igor_AttackIntro and differs only in the third.
    /// </summary>
    public static DialogTree Igor_AvoidIntro = new DialogTree(
        string.Empty,
        new DialogActionText("Igor_portrait_1", "Hi! I'm Iggy, the creator of\nLight Apprentice\n\n(Click anywhere to continue)", IconPos.RIGHT, 0.02f),
        new DialogActionText("Igor_portrait_1", "In this game, your choices and\nactions will affect the story, so\nmake sure you make the right\ndecisions.", IconPos.RIGHT, 0.02f),
        new DialogActionText("Igor_portrait_1", "You chose to [0000FF]avoid[000000], so I'm briefly\ngoing to teach you how that works!", IconPos.RIGHT, 0.02f)  
    );

    public static DialogTree Igor_AvoidIntro2 = new DialogTree(
        string.Empty,
        new DialogActionText("Igor_portrait_1", "The best way to avoid a creature is by [0000FF]stunning[000000] it", IconPos.RIGHT, 0.02f),
        new DialogActionText("Igor_portrait_1", "To do that, press the defend button", IconPos.RIGHT, 0.02f) 
    );

    /// <summary>
    /// Four steps about stunning, each with the same portrait on the right.
    /// </summary>
    public static DialogTree Igor_StunFleeIntro = new DialogTree(
        string.Empty,
        new DialogActionText("Igor_portrait_1", "Nice! You [0000FF]stunned[000000] the enemy!", IconPos.RIGHT, 0.02f),
        new DialogActionText("Igor_portrait_1", "When an enemy is stunned, he\nwont be able to act on his next\nturn.", IconPos.RIGHT, 0.02f),
        new DialogActionText("Igor_portrait_1", "Oh! And because you've stunned\nall your opponents, you can flee\nand still gain the same rewards as\nfighting!", IconPos.RIGHT, 0.02f),
        new DialogActionText("Igor_portrait_1", "But remember, these are the\ndecisions that shape the story!", IconPos.RIGHT, 0.02f)
    );


    /// <summary>
    /// Its last two steps repeat the text of Igor_AvoidIntro2 with different line breaks, placed
    /// after a line about fleeing.
    /// </summary>
    public static DialogTree Igor_IfAttack = new DialogTree (
        string.Empty,
        new DialogActionText("Igor_portrait_1", "You can also try avoiding your\nenemies by fleeing", IconPos.RIGHT, 0.02f),
        new DialogActionText("Igor_portrait_1", "The best way to avoid a creature\nis by [0000FF]stunning[000000] it", IconPos.RIGHT, 0.02f),
        new DialogActionText("Igor_portrait_1", "To do that, press the defend\nbutton", IconPos.RIGHT, 0.02f)
    );

    /// <summary>
    /// A single step describing the attack option.
    /// </summary>
    public static DialogTree Igor_IfDefend = new DialogTree(
        string.Empty,
        new DialogActionText("Igor_portrait_1", "Another open you have is to attack\nyour enemies. For that, all you\nto do is clicking the\nattack button.", IconPos.RIGHT, 0.02f)   
    );

    public static DialogTree Igor_Items = new DialogTree(
        string.Empty,
        new DialogActionText("Igor_portrait_1", "If you get into trouble, you can\nalso use items.", IconPos.RIGHT, 0.02f),
        new DialogActionText("Igor_portrait_1", "You can use as many items as you\nwish without ending your turn", IconPos.RIGHT, 0.02f),
        new DialogActionText("Igor_portrait_1", "But you can only bring 3 items\ninto battle!\n", IconPos.RIGHT, 0.02f),
        new DialogActionText("Igor_portrait_1", "Items can be equipped before a\nchallenge from the inventory\nmenu", IconPos.RIGHT, 0.02f)   
    );


    public static DialogTree Igor_SpellIntroduction = new DialogTree (
        string.Empty,
        new DialogActionText("Igor_portrait_1", "Now Tlob is available for you\nto command as well.", IconPos.RIGHT, 0.02f),
        new DialogActionText("Igor_portrait_1", "You can also use [0000FF]Skills\nby clicking the skills button", IconPos.RIGHT, 0.02f)
    );


    /// <summary>
    /// The only tree that mixes action types: the sound step advances by itself, so the next text
    /// follows it directly, and the clear-speaker step comes before Igor appears. Tlob is on the
    /// left and Nate on the right here, the opposite of CrystalDialog01.
    /// </summary>
    public static DialogTree Igor_AdventureIntro = new DialogTree (
        string.Empty,
        new DialogActionText("Tlob_portrait_1", "Look, Nate! That door will\nprobably lead us to the exit!", IconPos.LEFT, 0.02f),
        new DialogPlaySound("UI", "choice_wrong"),
        new DialogActionText("Nate_portrait_3", "But its locked!", IconPos.RIGHT, 0.02f),
        new DialogActionText("Tlob_portrait_1", "Then lets find the key.\nMaybe up through that\narchway?", IconPos.LEFT, 0.02f),
        new DialogActionClearSpeaker(true, true),
        new DialogActionText("Igor_portrait_1", "Welcome to the adventure mode!\nYou can click to interact with\ncertain objects", IconPos.RIGHT, 0.02f)     
    );

    /// <summary>
    /// Passes string.Empty as the speaker icon, so SetSpeaker receives an empty name for this line.
    /// </summary>
    public static DialogTree ComputerDialog = new DialogTree (
        string.Empty,
        new DialogActionText(string.Empty, "[FF0000]System Failure!", IconPos.LEFT, 0.02f)
    );

    /// <summary>
    /// Omits the delay argument, so each step uses the constructor default of 0.02. All three
    /// portraits sit on the left, and two of the texts keep a leading space.
    /// </summary>
    public static DialogTree BossDialog = new DialogTree(
        "BossDialog",
        new DialogActionText("Nate_portrait_2", "Whoa, that's a big one!", IconPos.LEFT),
        new DialogActionText("Tlob_portrait_3", " Do you think we can get past\nit?", IconPos.LEFT),
        new DialogActionText("Nate_portrait_3", " We'll have to try!", IconPos.LEFT)
    );
}
