/*
 * Wraps the parsed language JSON: the six goal descriptions are built once in the constructor,
 * while GetString looks up the "strings" object again on each call.
 */
using SimpleJSON;

// The game's texts, from the language file.
public class Language {

	JSONNode data;

	public GoalDescription RunGoal_CollectCoins, RunGoal_KickBallAtSpaceShip, RunGoal_CompleteRunInLessXSec;
	public GoalDescription RunGoal_DontGetHit, RunGoal_Tutorial, RunGoal_Test;

	public Language (JSONNode data) {
		this.data = data;
		RunGoal_CollectCoins = Goal("RunGoal_CollectCoins");
		RunGoal_KickBallAtSpaceShip = Goal("RunGoal_KickBallAtSpaceShip");
		RunGoal_CompleteRunInLessXSec = Goal("RunGoal_CompleteRunInLessXSec");
		RunGoal_DontGetHit = Goal("RunGoal_DontGetHit");
		RunGoal_Tutorial = Goal("RunGoal_Tutorial");
		RunGoal_Test = Goal("RunGoal_Test");
	}

	GoalDescription Goal (string key) {
		// Each goal is an object with "title" and "text" keys, and SimpleJSON's implicit string
		// conversion fills both fields.
		return new GoalDescription { Title = data[key]["title"], Text = data[key]["text"] };
	}

	public string GetString (string key) {
		return data["strings"][key];
	}
}

public class GoalDescription {

	public string Title;
	public string Text;
}
