// Stand-in for the phone's games sign-in service: it only records and logs each achievement unlocked.
using System.Collections.Generic;

public static class PlayGameServices {
	public static List<string> unlocked = new List<string>();

	public static void unlockAchievement(string id, bool showPopup) {
		unlocked.Add(id);
		System.Console.WriteLine("Achievement unlocked: " + id);
	}
}
