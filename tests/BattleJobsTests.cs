using System.Linq;
using Xunit;

// Jobs 4, 5 and 6 played through the host: read to Page8_2, answer the page-8 question, fight the first slime.
public class BattleJobsTests
{
	static string Keys(int n, string wait)
	{
		return string.Concat(Enumerable.Repeat("key Space\nwait " + wait + "\n", n));
	}

	// The intro dialog (4 lines to fight, 3 to avoid) is clicked through with Space.
	static string ToTheSlime(string choice, int lines)
	{
		return Keys(20, "2") + "click Page_08/Question/Question Panel/" + choice + "Button\nwait 1.5\nkey Space\nwait 4\n" + Keys(2 * lines, "0.3") + "wait 1\n";
	}

	// Attack, point at the slime, close the tap dialog that holds the first attack back, tap the paused circle.
	static string Attack(bool first)
	{
		return "click Attack00\npoint Slime00 Camera00\ntap\nwait 0.5\n" + (first ? Keys(2, "0.3") : "wait 0.6\n") + "wait 3\ntap\nwait 3\n";
	}

	static string Line(string output, params string[] parts)
	{
		return output.Split('\n').Last(l => parts.All(l.Contains));
	}

	[Fact]
	public void AnInnerTapDoublesTheDamageAndTheTurnsGoRoundToAWin()
	{
		var o = HostRunner.Play(ToTheSlime("Fight", 4) + Attack(true) + "wait 5\n" + Attack(false) + "show Challenge00_Initial Slime");
		int first = o.IndexOf("Took 28 damage - reduced from 30"), foe = o.IndexOf("Took 8 damage - reduced from 10");
		Assert.True(first > 0 && foe > first && o.LastIndexOf("Took 28 damage - reduced from 30") > foe);
		Assert.Contains("IsAlive=False", Line(o, "[CombatChallengeEntity]", "Name=\"Slime\""));
		Assert.Contains("HasBeenCompleted=True", Line(o, "[CombatChallenge]"));
	}

	[Fact]
	public void AvoidingHoldsBackTheDefendStunsTheSlimeAndFlees()
	{
		var o = HostRunner.Play(ToTheSlime("Avoid", 3) + "click Defend00\nwait 0.5\n" + Keys(2, "0.3") + "wait 5\ntap\nwait 1\nshow Slime00\n"
			+ "wait 3\n" + Keys(8, "0.3") + "wait 1\nclick Flee00\nshow Challenge00_Initial Slime");
		// The defend runs only after the tap dialog's line, on its second execution.
		int held = o.IndexOf("Executing DEFEND"), dialog = o.IndexOf("Executing action text", held);
		Assert.True(held > 0 && dialog > held && o.IndexOf("Executing DEFEND", dialog) > dialog);
		Assert.Contains("Tapped in Inner", o);
		Assert.Contains("IsStunned=True", Line(o, "[CombatChallengeEntity]", "Name=\"Slime\""));
		Assert.Contains("State=FINISHING", Line(o, "[CombatChallenge]"));
		Assert.Contains("HasBeenCompleted=True", Line(o, "[CombatChallenge]"));
	}

	[Fact]
	public void AWinGivesXpSavesTheHeroesAndHandsTheComicBack()
	{
		var o = HostRunner.Play(ToTheSlime("Fight", 4) + Attack(true) + "wait 5\n" + Attack(false) + "wait 1\nshow ChallengeSuccessHandler/SuccessScreen\n"
			+ "click ChallengeSuccessHandler/SuccessScreen/Continue\nwait 2\nshow PlayerTeam\nshow Comic Input Handler\nshow Menu");
		Assert.Contains("text=\"[00FF00]15[FFD000] Experience Gained!\"", o);
		Assert.Contains("fillAmount=0.5,", Line(o, "[UIFilledSprite]", "xp_bar"));
		// Nate keeps the 8 hitpoints the slime took, and half of level 1's 30 XP.
		var nate = Line(o, "[PlayerCharacter]", "Name=\"Nate\"");
		Assert.Contains("Hitpoints=32, MaxHitpoints=40", nate);
		Assert.Contains("CurrentXp=15,", nate);
		Assert.Contains("movementLockCount=0", Line(o, "[NewComicInputHandler]"));
		Assert.Contains("CanBeOpened=True", Line(o, "[MenuAnimationControl]"));
	}
}
