/// <summary>
/// Shared run state: the current game mode and the run to play.
/// </summary>
public static class GameManager {

	public enum GameState {
		MENU,
		CUP_RUN,
		TUTORIAL_RUN,
		TEST_RUN,
		INFINITY_RUN
	}

	public static GameState curentGameState = GameState.MENU;

	public static RunAbstract CurrentRun;
}
