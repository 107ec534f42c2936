using System.Linq;
using Xunit;

// Job 8 played through the host: objects clicked through the adventure rooms' own cameras.
public class AdventureJobsTests
{
	static string Click(string room, string obj)
	{
		return "point Adventure01_Cave_" + room + "/" + obj + " Adventure01_Cave_" + room + "/Camera\ntap\n";
	}

	[Fact]
	public void KeypadDoorChestsPanAndAFightThatClearsItsTrigger()
	{
		// Leaving Page8_1 locks reading, as leaving Page11_3 does before the adventure; a door's message
		// then takes the comic to the middle room.
		var o = HostRunner.Play("wait 0.5\n" + string.Concat(Enumerable.Repeat("key Space\nwait 1.3\n", 15))
			+ "send Adventure01_Cave_Top/MidDoor Trigger\nwait 3\n"
			+ Click("Mid", "Keypad") + "wait 1\nshow DialogSystem/Text\ntap\nwait 0.5\n"
			+ Click("Mid", "BotDoor") + "wait 3\nshow Comic Input Handler\n"
			+ Click("Below", "KeyChest") + "wait 1.5\nshow DialogSystem/Text\ntap\nwait 1.5\ntap\nwait 0.5\n"
			+ Click("Below", "Chest") + "wait 1.5\nshow ItemPopup/Window/Label\n"
			// A right-drag pans the room's camera; the lizard is then elsewhere on the screen.
			+ "point Adventure01_Cave_Below/Lizard Adventure01_Cave_Below/Camera\nwait 0.1\nhold Mouse1\n"
			+ "point Adventure01_Cave_Below/Chest Adventure01_Cave_Below/Camera\nwait 0.1\nrelease Mouse1\n"
			+ Click("Below", "Lizard") + "wait 5\ntap\nwait 2\ntap\nwait 2\nshow Adventure01_Cave_Below/Camera\n"
			+ string.Concat(Enumerable.Repeat("click Buttons02/Attack02\npoint Lizard02 Camera02\ntap\nwait 1.5\ntap\nwait 6\n", 5))
			+ "show Adventure01_Cave_Below/Lizard");
		Assert.Contains("Triggering Door01_Keypad", o);
		Assert.Contains("text=\"I think we need a key for this\"", o);
		Assert.Contains("Triggering Adventure01_MidToBotDoor", o);
		Assert.Contains("CurrentWaypoint=Page12_AdventureBot, IsMoving=False, movementLockCount=1", o);
		Assert.Contains("text=\"Uh, Nate, that lizard is in our", o);
		Assert.Contains("text=\"Found item:[FFFF00]Healing Potion\"", o);
		var mice = o.Split('\n').Where(l => l.Contains("mouse at")).Select(l => l.Substring(l.IndexOf("mouse at"))).ToArray();
		Assert.NotEqual(mice[4], mice[6]);
		Assert.Contains("Triggering Adventure01_Bot_Lizard", o);
		Assert.Contains("Camera (inactive)", o);
		Assert.Contains("Finished Challenge02_Adventure01_Lizard", o);
		Assert.Contains("Lizard (inactive)", o);
	}
}
