/*
 * Schedules Android local notifications while the app is out of focus and cancels them all when it
 * regains focus. Awake resets the shared static timers map and clears anything pending. Losing
 * focus cancels everything and then rebuilds the set from saved game state, with a fixed id for
 * each kind of message. Other code can put future times into the public timers map, which is read
 * here under the free gift key, and can call the static SheduleNotification directly.
 */
using System;
using Area730.Notifications;
using UnityEngine;
using System.Collections.Generic;

public class LocalNotifications : MonoBehaviour {

	/// <summary>
	/// Shared across all instances. Awake replaces it with an empty map, so anything written before
	/// a component wakes is lost. Only the free gift key is read here.
	/// </summary>
	public static Dictionary<string, DateTime> timers;

	static void Log(string msg)
	{
		if (AppSettings._ == null)
			return;
		if (!AppSettings._.DEBUG)
			return;
		Debug.Log("Local Notifications | "+msg);
	}

	void Awake()
	{
		timers = new Dictionary<string, DateTime>();
		if(Amazon.UnityInitializer.Instance!=null)
			Amazon.UnityInitializer.Instance.addToMonitorLog("LocalNotifications awake start");
		ClearNotifications();
		if(Amazon.UnityInitializer.Instance!=null)
			Amazon.UnityInitializer.Instance.addToMonitorLog("LocalNotifications awake end");
	}
	
	void OnApplicationFocus(bool focusStatus) {
		if (!focusStatus)
			OnFocusOut();
		else
		   OnFocusOn();
	}
	
	void OnFocusOn()
	{
		ClearNotifications();
	}
	/// <summary>
	/// Cancelling first keeps notifications scheduled at an earlier focus-out from building up
	/// alongside the new ones.
	/// </summary>
	void OnFocusOut()
	{
		ClearNotifications();
		SheduleAllNotifications();
		print("FOCUS OUT");            
	}
	
	void ClearNotifications()
	{
		AndroidNotifications.cancelAll();
	}
	/// <summary>
	/// The delay is measured from the moment of the call, so a date ten minutes ahead fires about
	/// ten minutes after scheduling.
	/// </summary>
	public static void SheduleNotification(int id, String msg, DateTime date)
	{
		NotificationBuilder notification = new NotificationBuilder (id, "VELDANIA - Endless Football", msg); 
		notification.setDelay (date - DateTime.Now);
		notification.setTicker("VELDANIA - Endless Football");
		notification.setLargeIcon("fcb_icon");  //fcb_icon
		notification.setSound ("levelup"); //levelup
		AndroidNotifications.scheduleNotification (notification.build());
		Log ("Notification Sheduled! ## Message: " + msg + " ## To date: " + date);
	}

	/// <summary>
	/// Among purchased players whose fitness is at or below half their cap (DefaultMaxFitness plus
	/// the second data field), picks the one with the highest fitness and estimates when it
	/// refills. Example: a cap of 100 + 20 = 120 gives a half of 60, so fitness 50 qualifies; 70 is
	/// missing, and at 2 per minute that is 35 minutes from now. Returns an empty result when no
	/// player qualifies.
	/// </summary>
	PlayerForNotification GetPlayerForNotification()
	{
		PlayerForNotification fullFitness = new PlayerForNotification();
		// Seeds data with player 0's record, but data is only compared after a first candidate has
		// replaced it.
		string[] data = DAO.GetPlayerData(0).Split(new char[]{'|'}, StringSplitOptions.RemoveEmptyEntries);
		int playerId = -1;
		string[] playerIds = DAO.PurchasedPlayers.Split(new char[]{'|'}, StringSplitOptions.RemoveEmptyEntries);
		foreach(string id in playerIds)
		{
			string[] subdata = DAO.GetPlayerData(int.Parse(id)).Split(new char[]{'|'}, StringSplitOptions.RemoveEmptyEntries);
			int fitness = int.Parse(subdata[0]);
			if(fitness > (DAO.Settings.DefaultMaxFitness + int.Parse(subdata[1])) / 2)
				continue;
			if(playerId > -1) {
				if(fitness > int.Parse(data[0])) {
					data = subdata;
					playerId = int.Parse(id);
				}
			} else {
				data = subdata;
				playerId = int.Parse(id);
			}
		}
		if(playerId < 0)
			return new PlayerForNotification();
		int missingFitness = DAO.Settings.DefaultMaxFitness + int.Parse(data[1]) - int.Parse(data[0]);
		float minutesToFullFitness = missingFitness / DAO.Settings.FitnessPerMinute;
		// The player id doubles as an index into PrefabManager.PlayerStructures.
		return new PlayerForNotification(PrefabManager.instanse.PlayerStructures[playerId].PlayerName, DateTime.Now.AddMinutes(Mathf.Round(minutesToFullFitness)));
	}
	void SheduleAllNotifications()
	{
		if(!DAO.IsNotificationsEnabled) return;
		string text;
		// While an ad is playing, only the daily gift reminder below is scheduled.
		if(!HeyzapWrapper.isPlayingAd)
		{
			if (UserData.Instance.userType == UserData.UserType.NEW_USER)
			{
				text = DAO.Language.GetString ("ln-fn");
				SheduleNotification(1, text, DateTime.Now.AddHours (2));
			}

			PlayerForNotification playerForNotification = GetPlayerForNotification();
			if(!playerForNotification.IsEmpty){
				text = DAO.Language.GetString ("ln-btfe").Replace ("%PLAYERNAME%",playerForNotification.PlayerName);
				SheduleNotification(2, text, playerForNotification.FullFitnessDate.AddMinutes (5));
			}
		
			if(DAO.NumOfCompletedCups == 0 && DAO.ActiveRunID == -1 && UserData.Instance.userType != UserData.UserType.NEW_USER)
			{
				text = DAO.Language.GetString("ln-nqs");
				SheduleNotification(3 , text , DateTime.Now.AddHours(23));
			}

			text = DAO.Language.GetString ("ln-bd7");
			SheduleNotification(4, text, DateTime.Now.AddDays (7));

			text = DAO.Language.GetString ("ln-bd2");
			SheduleNotification(5, text, DateTime.Now.AddDays (2));

			if(timers.ContainsKey("time_to_claim_free_gift") && timers["time_to_claim_free_gift"] > DateTime.Now) {
				text = DAO.Language.GetString ("text_for_claim_free_gift");
				SheduleNotification(20, text, timers["time_to_claim_free_gift"]);
			}

		}
		text = DAO.Language.GetString ("dg-reminder");
		if (!DAO.IsFreePlayerClaimed) {
			// A default DateTime means no gift time has been recorded, so there is no base time to
			// add 20 hours to.
			if(DAO.DailyGiftsLast != default(DateTime))
			SheduleNotification(6, text, DAO.DailyGiftsLast.AddHours (20));
		}
	}
	
	public class PlayerForNotification
	{
		public bool IsEmpty;
		public string PlayerName;
		public DateTime FullFitnessDate;

		public PlayerForNotification()
		{
			IsEmpty = true;
		}
		public PlayerForNotification(string name, DateTime fullFitnessDate)
		{
			IsEmpty = false;
			PlayerName = name;
			FullFitnessDate = fullFitnessDate;
		}
	}
}
