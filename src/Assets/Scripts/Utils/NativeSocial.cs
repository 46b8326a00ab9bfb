/*
 * Sets up Google Play Games as Unity's Social platform on Awake and starts sign-in. It wraps
 * achievement, score and leaderboard calls behind a check of the local user's authentication. The
 * static _ points to the most recently awakened instance.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class NativeSocial : MonoBehaviour{

	public static NativeSocial _ = null;
	/// <summary>
	/// Set only by a successful Authenticate callback; nothing here sets it back to false.
	/// </summary>
	public static bool IsLoggedIn = false;

	const string LeaderboardMostTotalPoints = "YOUR_LEADERBOARD_ID";

	void Awake(){
		_ = this;
		if(Amazon.UnityInitializer.Instance!=null)
			Amazon.UnityInitializer.Instance.addToMonitorLog("NativeSocial awake start");
		// Activate comes after InitializeInstance so that the Social calls below go to Play Games.
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.Activate();
		Loggin ();
		if(Amazon.UnityInitializer.Instance!=null)
			Amazon.UnityInitializer.Instance.addToMonitorLog("NativeSocial awake end");
	}
	
	public static void Log(string msg)
	{
		if (AppSettings._ == null)
			return;
		if (!AppSettings._.DEBUG)
			return;
		Debug.Log("Native Social | "+msg);
	}

	public void Loggin(){
		if (!Social.localUser.authenticated){
			Social.localUser.Authenticate((bool success) => {
				if(success){
					NativeSocial.Log ("Successfully Loged in");
					IsLoggedIn = true;
				}else{
					NativeSocial.Log ("Login Failed!");
				}
			});
		}
	}

	public void ReportAchievment(string achievment){
		if (Social.localUser.authenticated){
			Social.ReportProgress(achievment, 100.0f, (bool success) => {
				if(success){
				}else{
				}
			});
		}
	}

	public void PostScore(int score){
		if (Social.localUser.authenticated){
			Social.ReportScore(score, LeaderboardMostTotalPoints, (bool success) => {
				if(success){
				}else{
				}
			});
		}
	}

	public void ShowAchievmentsUI(){
		if (Social.localUser.authenticated){
			Social.ShowAchievementsUI();
		}
	}

	/// <summary>
	/// Authentication finishes later, in its callback, so the leaderboard call runs without waiting
	/// for sign-in to complete.
	/// </summary>
	public void ShowLeaderboardUI(){
		if (!Social.localUser.authenticated){
			Loggin();
		}
		PlayGamesPlatform.Instance.ShowLeaderboardUI (LeaderboardMostTotalPoints);
	}
}
