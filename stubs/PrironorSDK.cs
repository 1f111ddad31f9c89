// Stand-in for the Google Play games and exit-dialog plugin (PrironorSDK): no Google service here.
// Sign-in and sign-out switch the connected state and answer the object named MainManager, as the
// native plugin does; the other calls log what they were asked.
using UnityEngine;

public static class PrironorSDK
{
	static bool connected;

	public static bool GetGooglePlayIsConnected () { return connected; }

	public static void GooglePlaySignIn ()
	{
		connected = true;
		Answer ("GooglePlaySignInsSuccess");
	}

	public static void GooglePlaySignOut ()
	{
		connected = false;
		Answer ("GooglePlaySignOutSuccess");
	}

	static void Answer (string method)
	{
		var receiver = GameObject.Find ("MainManager");
		if (receiver != null) receiver.SendMessage (method);
	}

	public static void CommitScoreLeaderBoard (int score) { Log ("CommitScoreLeaderBoard " + score); }
	public static void UnlockAchievements (string id) { Log ("UnlockAchievements " + id); }
	public static void UnlockAchievementsSteps (string id, int steps) { Log ("UnlockAchievementsSteps " + id + " " + steps); }
	public static void ShowLeaderBoard () { Log ("ShowLeaderBoard"); }
	public static void ShowAchievements () { Log ("ShowAchievements"); }
	public static void ShowGameExit () { Log ("ShowGameExit"); }

	static void Log (string call) { Debug.Log ("PrironorSDK: " + call); }
}
