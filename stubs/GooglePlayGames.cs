// Stand-in for the Google Play Games plug-in and Unity's Social API (a sign-in service): sign-in
// succeeds, and each call prints what it was asked and answers success.
using System;

namespace GooglePlayGames.BasicApi {
	public class PlayGamesClientConfiguration {}
}

namespace GooglePlayGames {
	public class PlayGamesPlatform {
		public static PlayGamesPlatform Instance = new PlayGamesPlatform ();
		public static void Activate (){
			UnityEngine.Engine.print ("Google Play: activated");
		}
		public void ShowLeaderboardUI (string leaderboard_id){
			UnityEngine.Engine.print ("Google Play: leaderboard " + leaderboard_id);
		}
	}
}

namespace UnityEngine {
	public class LocalUser {
		public bool authenticated;
		public void Authenticate (Action<bool> callback){
			authenticated = true;
			Engine.print ("Google Play: signed in");
			callback (true);
		}
	}

	public static class Social {
		public static LocalUser localUser = new LocalUser ();
		public static void ReportProgress (string achievement_id, double progress, Action<bool> callback){
			Engine.print (string.Format ("Google Play: achievement {0} {1}%", achievement_id, progress));
			callback (true);
		}
		public static void ReportScore (long score, string board, Action<bool> callback){
			Engine.print (string.Format ("Google Play: score {0} to {1}", score, board));
			callback (true);
		}
	}
}
