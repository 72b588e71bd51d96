// Stand-in for the Game Center plugin, a sign-in service: nobody is signed in unless a test calls SetSignedIn(true).
using System;

public enum GameCenterLeaderboardTimeScope { Today, Week, AllTime }

public static class GameCenterBinding
{
	static bool signedIn;
	// What was last shown, e.g. "achievements" or "leaderboard AllTime"; null if nothing yet.
	public static string lastShown;
	public static void SetSignedIn(bool value) => signedIn = value;
	public static bool isGameCenterAvailable() => signedIn;
	public static bool isPlayerAuthenticated() => signedIn;
	public static void showAchievements() => Show("achievements");
	public static void showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope timeScope) => Show("leaderboard " + timeScope);
	static void Show(string what) { lastShown = what; Console.WriteLine("Game Center: " + what + " shown"); }
}
