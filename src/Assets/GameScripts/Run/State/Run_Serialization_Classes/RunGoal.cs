/*
 * Holds a run's goal type and the stats gathered during play (coins, hits, spaceships downed,
 * whole seconds played, death), and turns them into 0 to 2 medals using static thresholds. Goal
 * strings from run JSON map to a GoalType, and each type maps to a localized description from
 * DAO.Language. The hard variants share their normal variant's description and differ only in
 * thresholds. ResetAll clears the counters but keeps goal and goalDescription.
 */
using UnityEngine;
using SimpleJSON;


[System.Serializable]
public class RunGoal {
	
	public enum GoalType
	{
		COLLECT_COINS,
		COLLECT_COINS_HARD,
		KICK_BALL_AT_SPACESHIP,
		KICK_BALL_AT_SPACESHIP_HARD,
		DONT_GET_HIT,
		COMPLETE_TRACK_IN_LESS_THAN_X_SECONDS,
		COMPLETE_TRACK_IN_LESS_THAN_X_SECONDS_HARD,
		TUTORIAL,
		TEST
	}
	
	public GoalType goal;
	public GoalDescription goalDescription;

	/// <summary>
	/// Coin and spaceship thresholds are minimums compared with &gt;=. Time thresholds are maximum
	/// seconds compared with &lt;=, so the 2-medal limit is the lower number.
	/// </summary>
	public static float COINS_COLECT_FOR_1_MEDALS = 100.0f;
	public static float COINS_COLECT_FOR_2_MEDALS = 150.0f;
	public static float COINS_COLECT_HARD_FOR_1_MEDALS = 250.0f;
	public static float COINS_COLECT_HARD_FOR_2_MEDALS = 300.0f;
	public static float KICK_BALL_AT_SPACESHIP_FOR_1_MEDAL = 5.0f;
	public static float KICK_BALL_AT_SPACESHIP_FOR_2_MEDAL = 7.0f;
	public static float KICK_BALL_AT_SPACESHIP_HARD_FOR_1_MEDAL = 8.0f;
	public static float KICK_BALL_AT_SPACESHIP_HARD_FOR_2_MEDAL = 10.0f;
	public static float COMPLETE_RUN_IN_LESS_THAN_X_SEC_FOR_1_MEDAL = 90.0f;
	public static float COMPLETE_RUN_IN_LESS_THAN_X_SEC_FOR_2_MEDAL = 70.0f;
	public static float COMPLETE_RUN_IN_LESS_THAN_X_SEC_HARD_FOR_1_MEDAL = 90.0f;//90
	public static float COMPLETE_RUN_IN_LESS_THAN_X_SEC_HARD_FOR_2_MEDAL = 70.0f;
	public static float COMPLETE_RUN_HITS_TO_1_MEDALS = 1.0f;
	
	public static	float COMPLETE_RUN_HITS_TO_2_MEDALS;
	
	
	
	/// <summary>
	/// playTime is in whole seconds, incremented by Run's timer coroutine.
	/// </summary>
	public int coinsCollected, hits,spaceShipsDown,playTime;
	public bool playerDie;
	
	/// <summary>
	/// The match is exact and case-sensitive; an unknown or empty string falls back to
	/// COLLECT_COINS.
	/// </summary>
	public static GoalType GetGoalTypeByGoalString(string goal)
	{
		if(goal == "collect_coins")
			return GoalType.COLLECT_COINS;
		else if(goal == "collect_coins_hard")
			return GoalType.COLLECT_COINS_HARD;
		else if(goal == "kick_ball")
			return GoalType.KICK_BALL_AT_SPACESHIP;
		else if(goal == "kick_ball_hard")
			return GoalType.KICK_BALL_AT_SPACESHIP_HARD;
		else if(goal == "dont_get_hit")
			return GoalType.DONT_GET_HIT;
		else if(goal == "less_than_x_sec")
			return GoalType.COMPLETE_TRACK_IN_LESS_THAN_X_SECONDS;
		
		else if(goal == "less_than_x_sec_hard")
			return GoalType.COMPLETE_TRACK_IN_LESS_THAN_X_SECONDS_HARD;
		else if(goal == "tutorial")
			return GoalType.TUTORIAL;
		else if(goal == "test")
			return GoalType.TEST;
		
		return GoalType.COLLECT_COINS;
	}
	
	public static GoalDescription GetGoalDescriptionByRunGoalType(GoalType type)
	{
		if(type == GoalType.COLLECT_COINS)
			return DAO.Language.RunGoal_CollectCoins;
		else if(type == GoalType.COLLECT_COINS_HARD)
			return DAO.Language.RunGoal_CollectCoins;
		else if(type == GoalType.KICK_BALL_AT_SPACESHIP)
			return DAO.Language.RunGoal_KickBallAtSpaceShip;
		else if(type == GoalType.KICK_BALL_AT_SPACESHIP_HARD)
			return DAO.Language.RunGoal_KickBallAtSpaceShip;
		else if(type == GoalType.COMPLETE_TRACK_IN_LESS_THAN_X_SECONDS)
			return DAO.Language.RunGoal_CompleteRunInLessXSec;
		else if(type == GoalType.COMPLETE_TRACK_IN_LESS_THAN_X_SECONDS_HARD)
			return DAO.Language.RunGoal_CompleteRunInLessXSec;
		else if(type == GoalType.DONT_GET_HIT)
			return DAO.Language.RunGoal_DontGetHit;
		else if(type == GoalType.TUTORIAL)
			return DAO.Language.RunGoal_Tutorial;
		else if(type == GoalType.TEST)
			return DAO.Language.RunGoal_Test;
		
		return DAO.Language.RunGoal_CollectCoins;
	}
	
	
	/// <summary>
	/// A death yields 0 for every goal, including tutorial and test.
	/// </summary>
	public int medalsWon()
	{
		int MedalWon=0;
		if(playerDie)
			return 0;
		switch (goal)
		{
		case GoalType.COLLECT_COINS:
			// The second check overwrites the first, e.g. 160 coins passes 100 and then 150,
			// giving 2; 120 gives 1; 90 gives 0.
			if(coinsCollected>=COINS_COLECT_FOR_1_MEDALS)
				MedalWon=1;
			if(coinsCollected>=COINS_COLECT_FOR_2_MEDALS)
				MedalWon=2;
			break;
		case GoalType.COLLECT_COINS_HARD:
			if(coinsCollected>=COINS_COLECT_HARD_FOR_1_MEDALS)
				MedalWon=1;
			if(coinsCollected>=COINS_COLECT_HARD_FOR_2_MEDALS)
				MedalWon=2;
			break;
		case GoalType.KICK_BALL_AT_SPACESHIP:
			if(spaceShipsDown>=KICK_BALL_AT_SPACESHIP_FOR_1_MEDAL)
				MedalWon=1;
			if(spaceShipsDown>=KICK_BALL_AT_SPACESHIP_FOR_2_MEDAL)
				MedalWon=2;
			break;
		case GoalType.KICK_BALL_AT_SPACESHIP_HARD:
			if(spaceShipsDown>=KICK_BALL_AT_SPACESHIP_HARD_FOR_1_MEDAL)
				MedalWon=1;
			if(spaceShipsDown>=KICK_BALL_AT_SPACESHIP_HARD_FOR_2_MEDAL)
				MedalWon=2;
			break;
		case GoalType.DONT_GET_HIT:
			// Any finish without dying earns at least 1 medal; zero hits earns 2.
			if(hits==0)
				MedalWon=2;
			else
				MedalWon=1;
			break;
		case GoalType.COMPLETE_TRACK_IN_LESS_THAN_X_SECONDS:
			// Example: playTime 80 is at most 90 and above 70, giving 1; 65 gives 2; 95 gives 0.
			if( playTime <= COMPLETE_RUN_IN_LESS_THAN_X_SEC_FOR_1_MEDAL && playTime > COMPLETE_RUN_IN_LESS_THAN_X_SEC_FOR_2_MEDAL)
				MedalWon=1;
			else if(playTime<=COMPLETE_RUN_IN_LESS_THAN_X_SEC_FOR_2_MEDAL)
				MedalWon=2;
			break;
		case GoalType.COMPLETE_TRACK_IN_LESS_THAN_X_SECONDS_HARD:
			if( playTime <= COMPLETE_RUN_IN_LESS_THAN_X_SEC_HARD_FOR_1_MEDAL && playTime > COMPLETE_RUN_IN_LESS_THAN_X_SEC_HARD_FOR_2_MEDAL)
				MedalWon=1;
			else if(playTime<=COMPLETE_RUN_IN_LESS_THAN_X_SEC_HARD_FOR_2_MEDAL)
				MedalWon=2;
			break;
		// Tutorial and test runs always give 2 medals when the player has not died.
		case GoalType.TUTORIAL:
		case GoalType.TEST:
			MedalWon=2;
			break;
		}
		return MedalWon;
	}
	
	public void ResetAll()
	{
		coinsCollected=0;
		hits=0;
		spaceShipsDown=0;
		playTime=0;
		playerDie=false;
	}
}
