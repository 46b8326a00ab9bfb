// Plays the engine's part: builds the scenes, runs their frames, sends focus out and back in,
// clicks a shown message's button, and prints what happened.
// Usage: dotnet run --project example -- [cup ID [FAILS] | tutorial | test]
using System;
using System.Linq;
using Area730.Notifications;
using UnityEngine;

static class Program {

	static void Main (string[] args) {
		// Builds the first scene before the mode is read, so DAO, UserData and the UI handler
		// already have their instances when anything below uses them.
		Scenes.First();
		string mode = args.Length > 0 ? args[0] : "menu";
		if (mode == "cup") {
			int fails = args.Length > 2 ? int.Parse(args[2]) : 0;
			GameManager.curentGameState = GameManager.GameState.CUP_RUN;
			// The run string is the cup ID, a flag that is 1 only when FAILS is above zero, a 0,
			// and FAILS; "cup 3 2" gives "3|1|0|2".
			GameManager.CurrentRun = new RunAbstract(args[1] + "|" + (fails > 0 ? 1 : 0) + "|0|" + fails);
		} else if (mode == "tutorial") {
			GameManager.curentGameState = GameManager.GameState.TUTORIAL_RUN;
		} else if (mode == "test") {
			GameManager.curentGameState = GameManager.GameState.TEST_RUN;
		}
		// The menu mode loads no run scene, so everything below that needs Run is skipped for it
		// too.
		if (mode != "menu")
			Scenes.Run();

		// Twenty quarter-second frames, with game time going 0.25, 0.5 and so on up to 5; the
		// first frame calls Start on every active behaviour.
		Engine.Run(5, 0.25f);
		CrossSceneUIHandler ui = CrossSceneUIHandler.Instance;
		if (ui.genericMessagePanel.activeSelf) {
			Console.WriteLine("Message: " + ui.genericMessageTitle.text + "\n" + ui.genericMessageText.text + "Clicking " + ui.positiveButtonText.text);
			// Invoking the listeners stands in for a tap; the message shown last replaced them, so
			// its action is the one that runs.
			ui.positiveButton.onClick.Invoke();
		}
		Console.WriteLine("-- focus out");
		// Sends OnApplicationFocus false and then true to every active behaviour; the count
		// printed next is what the notification list holds after both.
		Engine.Focus(false);
		Engine.Focus(true);
		Console.WriteLine("-- focus in: " + AndroidNotifications.scheduled.Count + " notifications left");

		Console.WriteLine("Game state: " + GameManager.curentGameState + ", user: " + UserData.Instance.userType);
		if (mode != "menu") {
			Run run = global::Run.Instance;
			Console.WriteLine("Goal: " + run.runGoal.goal + " - " + run.runGoal.goalDescription.Title + ": " + run.runGoal.goalDescription.Text);
			Console.WriteLine("Sections: " + string.Join(" ", run.sections.Select(section => section.id)));
			Console.WriteLine("Placed by RunManager: " + RunManager.LastSectionNumber);
			foreach (WorldSectionAbstract section in run.sections.Where(section => section.ObjectOnScene != null)) {
				Console.WriteLine("  " + section.id + ": " + section.ObjectOnScene.name + " at " + section.ObjectOnScene.transform.position);
				foreach (CollectableAbstract item in section.collectables.Where(item => item.ObjectOnScene != null))
					Console.WriteLine("    " + item.id + " at " + item.ObjectOnScene.transform.position);
				foreach (ObstacleAbstract item in section.obstacles)
					Console.WriteLine("    " + item.id + " at " + item.ObjectOnScene.transform.position + ", turned " + item.ObjectOnScene.transform.eulerAngles.y + (item.move == Obstacle.MoveTypes.MOVE ? ", moving" : ""));
			}
			Console.WriteLine("Play time: " + run.runGoal.playTime + " s");
		}
		Console.WriteLine("Coins: " + DAO.TotalCoinsCollected + ", gift cards: " + DAO.TotalGiftCardsCollected + ", next perks bonus: " + DAO.PerksBonusTime);
		// Writes the prefs file, so the next launch finds UserType already set to returning by
		// UserData.
		PlayerPrefs.Save();
	}
}
