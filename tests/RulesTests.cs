/*
 * Checks the game's rules without a scene: goal strings map to goal types and titles, medals come
 * from each goal's thresholds, saved cup progress is decoded and re-encoded, and practice-run JSON
 * becomes sections with typed collectables and obstacles. No test calls Game.Start, so these run
 * only on plain objects and static lookups. Thresholds are checked on both sides, so moving any
 * bound by one fails a case.
 */
using SimpleJSON;
using Xunit;
using static RunGoal.GoalType;

public class RulesTests {

	[Theory]
	[InlineData("collect_coins", COLLECT_COINS, "Collect coins")]
	[InlineData("collect_coins_hard", COLLECT_COINS_HARD, "Collect coins")]
	[InlineData("kick_ball", KICK_BALL_AT_SPACESHIP, "Kick the ball")]
	[InlineData("kick_ball_hard", KICK_BALL_AT_SPACESHIP_HARD, "Kick the ball")]
	[InlineData("dont_get_hit", DONT_GET_HIT, "Don't get hit")]
	[InlineData("less_than_x_sec", COMPLETE_TRACK_IN_LESS_THAN_X_SECONDS, "Beat the clock")]
	[InlineData("less_than_x_sec_hard", COMPLETE_TRACK_IN_LESS_THAN_X_SECONDS_HARD, "Beat the clock")]
	[InlineData("tutorial", TUTORIAL, "Tutorial")]
	[InlineData("test", TEST, "Test run")]
	[InlineData("unknown", COLLECT_COINS, "Collect coins")]
	public void GoalStringGivesItsTypeAndDescription (string goal, RunGoal.GoalType type, string title) {
		// The "unknown" row shows that a goal string with no match falls back to COLLECT_COINS
		// rather than failing.
		Assert.Equal(type, RunGoal.GetGoalTypeByGoalString(goal));
		Assert.Equal(title, RunGoal.GetGoalDescriptionByRunGoalType(type).Title);
	}

	// The score is set on every counter: coins, hits, spaceships down and play time.
	[Theory]
	[InlineData(COLLECT_COINS, 99, 0)] [InlineData(COLLECT_COINS, 100, 1)] [InlineData(COLLECT_COINS, 150, 2)]
	[InlineData(COLLECT_COINS_HARD, 249, 0)] [InlineData(COLLECT_COINS_HARD, 250, 1)] [InlineData(COLLECT_COINS_HARD, 300, 2)]
	[InlineData(KICK_BALL_AT_SPACESHIP, 4, 0)] [InlineData(KICK_BALL_AT_SPACESHIP, 5, 1)] [InlineData(KICK_BALL_AT_SPACESHIP, 7, 2)]
	[InlineData(KICK_BALL_AT_SPACESHIP_HARD, 7, 0)] [InlineData(KICK_BALL_AT_SPACESHIP_HARD, 8, 1)] [InlineData(KICK_BALL_AT_SPACESHIP_HARD, 10, 2)]
	[InlineData(DONT_GET_HIT, 0, 2)] [InlineData(DONT_GET_HIT, 1, 1)]
	[InlineData(COMPLETE_TRACK_IN_LESS_THAN_X_SECONDS, 91, 0)] [InlineData(COMPLETE_TRACK_IN_LESS_THAN_X_SECONDS, 90, 1)] [InlineData(COMPLETE_TRACK_IN_LESS_THAN_X_SECONDS, 70, 2)]
	[InlineData(COMPLETE_TRACK_IN_LESS_THAN_X_SECONDS_HARD, 91, 0)] [InlineData(COMPLETE_TRACK_IN_LESS_THAN_X_SECONDS_HARD, 71, 1)] [InlineData(COMPLETE_TRACK_IN_LESS_THAN_X_SECONDS_HARD, 70, 2)]
	[InlineData(TUTORIAL, 0, 2)] [InlineData(TEST, 0, 2)]
	public void MedalsWonByTheGoalsThresholds (RunGoal.GoalType goal, int score, int medals) {
		// Only the counter the goal reads decides the medals, e.g. COLLECT_COINS gives 0 at 99
		// coins, 1 at 100 and 2 at 150, while the time goals count down: 91 seconds gives 0 and 70
		// gives 2, with the hard one needing 71 or less for 1.
		RunGoal runGoal = new RunGoal { goal = goal, coinsCollected = score, hits = score, spaceShipsDown = score, playTime = score };
		Assert.Equal(medals, runGoal.medalsWon());
	}

	[Fact]
	public void PlayerWhoDiedWinsNoMedalAndResetAllClearsTheRun () {
		// With these counters DONT_GET_HIT alone would give 1 medal, since one hit gives 1 in the
		// previous test, so the 0 here comes from playerDie.
		RunGoal runGoal = new RunGoal { goal = DONT_GET_HIT, coinsCollected = 1, hits = 1, spaceShipsDown = 1, playTime = 1, playerDie = true };
		Assert.Equal(0, runGoal.medalsWon());
		runGoal.ResetAll();
		Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { runGoal.coinsCollected, runGoal.hits, runGoal.spaceShipsDown, runGoal.playTime });
		Assert.False(runGoal.playerDie);
	}

	/// <summary>
	/// Saved text is "id|status|goalAchieved|fails", with status 0, 1 and 2 read as NOT_STARTED,
	/// FAILED and COMPLETED; a missing fourth field reads as 0 fails and is written back, so
	/// "3|2|2" encodes as "3|2|2|0".
	/// </summary>
	[Theory]
	[InlineData("3|0|0|0", RunAbstract.RunStatus.NOT_STARTED, 0, 0, "3|0|0|0")]
	[InlineData("3|1|1|2", RunAbstract.RunStatus.FAILED, 1, 2, "3|1|1|2")]
	[InlineData("3|2|2", RunAbstract.RunStatus.COMPLETED, 2, 0, "3|2|2|0")]
	public void CupProgressDecodesAndEncodes (string saved, RunAbstract.RunStatus status, int goalAchieved, int fails, string encoded) {
		RunAbstract run = new RunAbstract(saved);
		Assert.Equal((3, status, goalAchieved, fails), (run.id, run.status, run.GoalAchieved, run.NumOfFails));
		Assert.Equal(encoded, run.mEncode());
	}

	[Fact]
	public void OpenAndCompletedCupsAreCompleted () {
		// The id-and-flag constructor gives COMPLETED with GoalAchieved -1, while the
		// string-and-flag one forces COMPLETED over the saved FAILED status but keeps the saved
		// goal and fails.
		RunAbstract open = new RunAbstract(4, true);
		Assert.Equal((4, RunAbstract.RunStatus.COMPLETED, -1, 0), (open.id, open.status, open.GoalAchieved, open.NumOfFails));
		RunAbstract completed = new RunAbstract("5|1|2|1", true);
		Assert.Equal((5, RunAbstract.RunStatus.COMPLETED, 2, 1), (completed.id, completed.status, completed.GoalAchieved, completed.NumOfFails));
		// An id alone encodes as a fresh, not-started run with every field 0.
		Assert.Equal("6|0|0|0", new RunAbstract(6).mEncode());
	}

	[Fact]
	public void PracticeRunParsesSectionsWithTheirCollectablesAndObstacles () {
		// The JSON "y" becomes the z field, "r" becomes rotate, and "m": 1 becomes MOVE; an
		// obstacle with no "r" or "m" gets rotate 0 and NONE, and a section with no lists gets
		// empty ones.
		PracticeRun run = new PracticeRun(JSONNode.Parse(@"[{""id"": ""osaly"",
			""collectables"": [{""type"": ""x2"", ""x"": 125, ""y"": 40}, {""type"": ""sPortal""}],
			""obstacles"": [{""type"": ""van_police"", ""x"": 150, ""y"": 90, ""r"": 90, ""m"": 1}, {""type"": ""gateclose"", ""x"": 120, ""y"": 10}]},
			{""id"": ""osstr""}]"));
		Assert.Equal(new[] { "osaly", "osstr" }, new[] { run.sections[0].id, run.sections[1].id });
		CollectableAbstract x2 = run.sections[0].collectables[0];
		Assert.Equal((Collectable.CollectableTypes.X2COINS, 125f, 40f), (x2.type, x2.x, x2.z));
		Assert.Equal(Collectable.CollectableTypes.STADIUM_PORTAL, run.sections[0].collectables[1].type);
		ObstacleAbstract van = run.sections[0].obstacles[0], gate = run.sections[0].obstacles[1];
		Assert.Equal((Obstacle.ObstacleTypes.VAN_POLICE, Obstacle.MoveTypes.MOVE, 150f, 90f, 90), (van.type, van.move, van.x, van.z, van.rotate));
		Assert.Equal((Obstacle.ObstacleTypes.Electric_Gate_Close, Obstacle.MoveTypes.NONE, 0), (gate.type, gate.move, gate.rotate));
		Assert.Empty(run.sections[1].collectables);
		Assert.Empty(run.sections[1].obstacles);
	}
}
