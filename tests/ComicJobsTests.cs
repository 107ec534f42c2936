using System.Linq;
using Xunit;

// Jobs 1, 2, 3 and 7 played through the host: reading the comic, the index wheel, the story's events, the dialogs.
public class ComicJobsTests
{
	// Space through the comic from the cover, one waypoint a press.
	static string Read(int waypoints)
	{
		return "wait 0.5\n" + string.Concat(Enumerable.Repeat("key Space\nwait 1.3\n", waypoints));
	}

	[Fact]
	public void ReadsForwardWithSpaceButtonAndSwipeAndBackWithAnUpwardSwipe()
	{
		var o = HostRunner.Play(Read(1) + @"click ComicControlButtons/BACKWARDS
click ComicControlButtons/FORWARD
wait 1.3
point Page_01
drag 0 -60
wait 1.3
show Comic Input Handler
point Page_02
drag 0 60
wait 1.3
show Comic Input Handler
point Page_01
show Page_01/Bubble/Text");
		var moves = MenuJobsTests.Lines(o, "NewComicInputHandler");
		Assert.Contains("Page=3, ComicCamera=Comic Camera, CurrentWaypoint=Page2_1", moves[0]);
		Assert.Contains("Page=2, ComicCamera=Comic Camera, CurrentWaypoint=Page1_2", moves[1]);
		// The camera sits 3.5 above each waypoint reached: at Page1_2 page 1's middle is 1.5 units above the view's centre.
		var mouse = o.Split('\n').Where(l => l.Contains("mouse at")).Select(l => l.Substring(l.IndexOf("at ") + 3));
		Assert.Equal(new[] { "512,484", "512,284", "512,484" }, mouse);
		// TutorialScript hides the BACKWARDS button half a second in.
		Assert.Contains("click refused: ComicControlButtons/BACKWARDS", o);
		Assert.Contains("sound MUSIC: 7. What's in here", o);
		Assert.Equal(27, o.Split('\n').Count(l => l.Contains("sound Comic Camera: speech_blip")));
		Assert.Contains("text=\"Nate! Wake up, we're late!\"", o);
	}

	[Fact]
	public void TheWheelJumpsToAReachedIssueOnly()
	{
		var o = HostRunner.Play(Read(5) + @"click Menu/MenuButton/PopUpCollider
click IndexButton
wait 0.2
click IssueWheel/Issue04
point IssueWheel UICamera
drag -400 0
show IssueWheel
point IssueWheel/Issue02 UICamera
hold Mouse0
wait 0.1
click IssueWheel/Issue02
release Mouse0
wait 0.2
show Comic Input Handler
click IndexButton
wait 0.5
key Space
wait 1.3
show Comic Input Handler
point Page_02");
		Assert.Contains("click refused: IssueWheel/Issue04", o);
		// The drag stops with issue 3, the furthest reached, in the middle: issue 2 two units (133 px) left of it.
		Assert.Contains("mouse at 512,584", o);
		Assert.Contains("mouse at 378,585", o);
		// The fast drag leaves the wheel moving at its top speed.
		var v = MenuJobsTests.Lines(o, "Rigidbody")[0].Split('(', ')')[1].Split(", ").Select(n => float.Parse(n, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
		Assert.InRange(System.Math.Sqrt(v[0] * v[0] + v[1] * v[1]), 9.9, 10.1);
		// A press held still on an issue is no swipe, so it jumps there, and reading goes on from there.
		var moves = MenuJobsTests.Lines(o, "NewComicInputHandler");
		Assert.Contains("Page=3, ComicCamera=Comic Camera, CurrentWaypoint=Page2_1", moves[0]);
		Assert.Contains("Page=4, ComicCamera=Comic Camera, CurrentWaypoint=Page2_2", moves[1]);
		Assert.Contains("mouse at 512,484", o);
	}

	static string Repeat(string command, int times)
	{
		return string.Concat(Enumerable.Repeat(command + "\n", times));
	}

	[Fact]
	public void PageEightAsksThenStartsTheFightOnlyUntilItIsDone()
	{
		// Avoid, then the fight's defend, stun and flee (its dialogs read with Space and taps), then back past Page8_2.
		var o = HostRunner.Play(Read(17) + @"show Comic Input Handler
click Page_08/Question/Question Panel/AvoidButton
wait 1.5
show Comic Input Handler
show Page_08/Question/Question Panel
key Space
wait 3.5
" + Repeat("key Space\nwait 0.2", 6) + "wait 2\nclick Defend00\nwait 0.5\n" + Repeat("key Space\nwait 0.3", 3)
			+ Repeat("tap\nwait 0.3", 30) + @"click Flee00
wait 4
click SuccessScreen/Continue
wait 3
point Page_08
drag 0 60
wait 1.5
key Space
wait 1.5
show Comic Input Handler
show Page_08/Question/Avoid Panel/Bubble/Text");
		var locks = MenuJobsTests.Lines(o, "NewComicInputHandler");
		Assert.Contains("Page=16, ComicCamera=Comic Camera, CurrentWaypoint=Page8_2, IsMoving=False, movementLockCount=1", locks[0]);
		Assert.Contains("movementLockCount=0", locks[1]);
		Assert.Contains("FightButton (inactive)", o);
		Assert.Contains("AvoidButton (inactive)", o);
		Assert.Contains("text=\"Let's sneak past it...\"", o);
		Assert.Contains("PLAYER FLEE", o);
		// Leaving Page8_2 twice turns the battle music on twice, but the finished fight starts only once.
		Assert.Equal(2, o.Split('\n').Count(l => l.Contains("sound MUSIC: 4. Stuff gets serious (battle theme 2)")));
		Assert.Single(o.Split('\n'), l => l.Contains("Initializing gui"));
		Assert.Contains("CurrentWaypoint=Page8_3, IsMoving=False, movementLockCount=0", locks[2]);
	}

	[Fact]
	public void TheBossDialogHoldsTriggersUntilItEndsAndOnlyTheFirstTime()
	{
		const string up = "send Adventure01_Ext_Third/LadderUp Trigger\nwait 3\n", down = "send Adventure01_Ext_Boss/Ladder Trigger\nwait 3\nshow Comic Input Handler\n";
		var o = HostRunner.Play("wait 0.5\n" + up + down + Repeat("key Space\nwait 1", 5) + down + up + down);
		var at = MenuJobsTests.Lines(o, "NewComicInputHandler");
		Assert.Contains("CurrentWaypoint=Page12_Adventure_Computer_Boss", at[0]);
		Assert.Contains("CurrentWaypoint=Page12_Adventure_Computer_Third", at[1]);
		// Back at the boss the used dialog stays shut and the ladder answers at once.
		Assert.Single(o.Split('\n'), l => l.Contains("Nate_portrait_2"));
		Assert.Contains("CurrentWaypoint=Page12_Adventure_Computer_Third", at[2]);
	}

	[Fact]
	public void DialogTypesThenCompletesAndAdvancesOnSpaceAndClick()
	{
		var o = HostRunner.Play(Read(17) + @"click Page_08/Question/Question Panel/FightButton
wait 1.5
key Space
wait 3
key Space
wait 0.1
show DialogSystem/Text
key Space
wait 0.1
show DialogSystem/Text
tap
wait 0.1
show DialogSystem/TalkerRight
show DialogSystem/Text");
		var text = MenuJobsTests.Lines(o, "UILabel");
		Assert.Contains("text=\"Hi! \"", text[0]);
		Assert.Contains("text=\"Hi! I'm Iggy, the creator of", text[1]);
		Assert.Contains("(Click anywhere to continue)\"", o);
		Assert.Contains("spriteName=\"Igor_portrait_1\"", o);
		Assert.Contains("text=\"In \"", text[2]);
	}
}
