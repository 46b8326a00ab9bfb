/*
 * Checks the game's work with outside services through the stubs, which keep what they receive:
 * scheduled notifications, the Play Games record and the debug log. Engine.Focus stands for the
 * app losing or regaining focus, which schedules or clears notifications based on the saved state
 * written by Game.Start. The perk bonus tests run frames and then read the shared UI and the saved
 * values through DAO and PlayerPrefs.
 */
using System;
using System.Linq;
using Area730.Notifications;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class ServicesTests {

	/// <summary>
	/// Ids are sorted so the checks do not depend on the order of scheduling.
	/// </summary>
	static int[] Scheduled () {
		return AndroidNotifications.scheduled.Select(notification => notification.id).OrderBy(id => id).ToArray();
	}

	[Fact]
	public void NotificationsAreClearedAtWakeAndFocusInAndANewUserGetsHers () {
		// This notification is scheduled before Game.Start, so its absence afterwards shows that
		// starting the game clears the earlier schedule.
		AndroidNotifications.scheduleNotification(new NotificationBuilder(9, "title", "old").build());
		Game.Start();
		Assert.Empty(Scheduled());
		Engine.Focus(false);
		// With empty saved state, losing focus schedules ids 1, 4 and 5, and regaining focus
		// clears them again.
		Assert.Equal(new[] { 1, 4, 5 }, Scheduled());
		Engine.Focus(true);
		Assert.Empty(Scheduled());
	}

	[Fact]
	public void FocusOutSchedulesWhatTheSavedStateCallsFor () {
		DateTime lastGift = DateTime.Now.AddHours(-2);
		Game.Start(GameManager.GameState.MENU, null, "UserType=1", "PurchasedPlayers=0|1|2", "Player1=40|0|0|0|0|0|0|NONE|0|NONE|0|NONE|0",
			"Player2=55|20|0|0|0|0|0|NONE|0|NONE|0|NONE|0", "DailyGiftsLast=" + lastGift);
		// The free gift timer is set three hours ahead before focus is lost.
		LocalNotifications.timers["time_to_claim_free_gift"] = DateTime.Now.AddHours(3);
		Engine.Focus(false);
		Assert.Equal(new[] { 2, 3, 4, 5, 6, 20 }, Scheduled());
		Notification tired = AndroidNotifications.scheduled.Single(notification => notification.id == 2);
		Assert.StartsWith("Leo is back", tired.text);
		// Its due time falls between 36 and 38 minutes from now for the saved players shown.
		Assert.InRange(tired.due, DateTime.Now.AddMinutes(36), DateTime.Now.AddMinutes(38));
		// Both sides are compared as text because the last gift time went through a saved string,
		// so finer parts of a second are lost; the due time is that time plus 20 hours.
		Assert.Equal(lastGift.AddHours(20).ToString(), AndroidNotifications.scheduled.Single(notification => notification.id == 6).due.ToString());
	}

	[Fact]
	public void OnlyTheDailyGiftWhileAnAdPlaysAndNoneWhenNotificationsAreOff () {
		Game.Start(GameManager.GameState.MENU, null, "DailyGiftsLast=" + DateTime.Now);
		HeyzapWrapper.isPlayingAd = true;
		Engine.Focus(false);
		// While an ad plays only the daily gift, id 6, is scheduled.
		Assert.Equal(new[] { 6 }, Scheduled());
		Game.Start(GameManager.GameState.MENU, null, "DailyGiftsLast=" + DateTime.Now, "NotificationsEnabled=0");
		Engine.Focus(false);
		// With NotificationsEnabled saved as 0 nothing is scheduled at all.
		Assert.Empty(Scheduled());
	}

	[Fact]
	public void NativeSocialSignsInReportsAndShowsTheUIs () {
		Game.Start();
		NativeSocial._.ReportAchievment("first_cup");
		NativeSocial._.PostScore(1200);
		NativeSocial._.ShowAchievmentsUI();
		NativeSocial._.ShowLeaderboardUI();
		Assert.True(NativeSocial.IsLoggedIn);
		// The record shows sign-in comes first, the achievement is reported at progress 100, and
		// the score and leaderboard UI use the same fixed board id.
		Assert.Equal(new[] { "signed in", "achievement first_cup 100", "score 1200 on YOUR_LEADERBOARD_ID", "achievements UI", "leaderboard UI YOUR_LEADERBOARD_ID" },
			PlayGamesPlatform.Instance.record);
	}

	/// <summary>
	/// Two owned players whose saved entries carry perks as name and level pairs after the seventh
	/// field.
	/// </summary>
	static readonly string[] PerkPlayers = { "PurchasedPlayers=1|2", "Player1=100|0|0|0|0|0|0|MANAGER|2|GAMBLER|3|NONE|0", "Player2=100|0|0|0|0|0|0|NONE|0|NONE|0|MANAGER|1" };

	/// <summary>
	/// The next bonus is due at 1:00 tomorrow, written as the same string DAO keeps.
	/// </summary>
	static string NextBonusTime () {
		DateTime tomorrow = DateTime.Now.AddDays(1);
		return new DateTime(tomorrow.Year, tomorrow.Month, tomorrow.Day, 1, 0, 0).ToString();
	}

	[Fact]
	public void DueBonusIsShownAndItsClaimAddsAndSavesTheCoinsAndGiftCards () {
		// The bonus time is an hour past, so one frame shows the message, and the next time is set
		// before the claim.
		Game.Start(GameManager.GameState.MENU, null, PerkPlayers.Append("PerksBonusTime=" + DateTime.Now.AddHours(-1)).ToArray());
		Engine.Frame(0.25f);
		CrossSceneUIHandler ui = CrossSceneUIHandler.Instance;
		Assert.True(ui.genericMessagePanel.activeSelf);
		Assert.Contains("a 300 bonus coins", ui.genericMessageText.text);
		Assert.Contains("a 3 bonus scratch cards", ui.genericMessageText.text);
		Assert.Equal(NextBonusTime(), DAO.PerksBonusTime);
		ui.positiveButton.onClick.Invoke();
		Assert.False(ui.genericMessagePanel.activeSelf);
		Assert.Equal("300", ui.coinsAmountText.text);
		// Reloading from the file shows the coins, the gift cards and the next time were saved,
		// not only held in memory.
		PlayerPrefs.Load();
		Assert.Equal((300, 3f, NextBonusTime()), (DAO.TotalCoinsCollected, DAO.TotalGiftCardsCollected, DAO.PerksBonusTime));
	}

	[Fact]
	public void NoBonusBeforeItsTimeOrWhileARunIsOn () {
		Game.Start(GameManager.GameState.MENU, null, PerkPlayers);
		// With no bonus time saved, nothing is shown and the next time is set to tomorrow.
		Engine.Run(30, 0.5f);
		Assert.False(CrossSceneUIHandler.Instance.genericMessagePanel.activeSelf);
		Assert.Equal(NextBonusTime(), DAO.PerksBonusTime);
		DAO.PerksBonusTime = DateTime.Now.AddHours(-1).ToString();
		// A time set into the past while the game runs is picked up without a restart.
		Engine.Run(31, 0.5f);
		Assert.True(CrossSceneUIHandler.Instance.genericMessagePanel.activeSelf);

		string due = DateTime.Now.AddHours(-1).ToString();
		Game.Start(GameManager.GameState.TUTORIAL_RUN, null, PerkPlayers.Append("PerksBonusTime=" + due).ToArray());
		Engine.Frame(0.25f);
		Assert.False(CrossSceneUIHandler.Instance.genericMessagePanel.activeSelf);
		// During a tutorial run a due bonus stays hidden and its time is left as it was.
		Assert.Equal(due, DAO.PerksBonusTime);
	}

	[Fact]
	public void SpecialEffectsCameraIsPlacedFromThePlayerWhenEnabled () {
		Game.Start();
		GameObject player = new GameObject("Player");
		player.transform.position = new Vector3(1, 2, 3);
		GameObject camera = new GameObject("SpecialEffectsCamera");
		// The camera stays inactive while the component is added, so player is set before enabling
		// places the camera.
		camera.SetActive(false);
		camera.AddComponent<SpecialEffectsCamera>().player = player;
		camera.SetActive(true);
		// The camera goes 200 above and 2 ahead on z of the player: (1, 2, 3) gives (1, 202, 5).
		Game.Near(new Vector3(1, 202, 5), camera.transform.position);
		Engine.Frame(0.25f);
		camera.SetActive(false);
		player.transform.position = new Vector3(5, 0, 0);
		camera.SetActive(true);
		// Enabling it again places it from the player's new spot, (5, 0, 0) giving (5, 200, 2).
		Game.Near(new Vector3(5, 200, 2), camera.transform.position);
	}
}
