// Stand-in for Google Play Games (the sign-in service): its local user signs in; the achievements
// and scores reported to it and the UIs it is asked to show are kept in record and logged.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi {

	public class PlayGamesClientConfiguration {

		public class Builder {
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
		}
	}
}

namespace GooglePlayGames {

	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		public static PlayGamesPlatform Instance;
		public List<string> record = new List<string>();
		bool signedIn;

		public static void InitializeInstance(PlayGamesClientConfiguration configuration) { Instance = new PlayGamesPlatform(); }

		public static PlayGamesPlatform Activate() {
			Social.Active = Instance;
			return Instance;
		}

		void Note(string entry) {
			record.Add(entry);
			Debug.Log("Play Games | " + entry);
		}

		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get { return signedIn; } }

		public void Authenticate(Action<bool> callback) {
			signedIn = true;
			Note("signed in");
			callback(true);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			Note("achievement " + achievementID + " " + progress);
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback) {
			Note("score " + score + " on " + board);
			callback(true);
		}

		public void ShowAchievementsUI() { Note("achievements UI"); }
		public void ShowLeaderboardUI(string board) { Note("leaderboard UI " + board); }
	}
}
