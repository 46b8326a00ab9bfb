using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests share static game state and one prefs file, which is why parallel test runs are turned
/// off above.
/// </summary>
static class Game {

	// A new start of the game: empty saved state (in the temp folder) with the given "key=value"
	// entries, the first scene, and the run scene unless in the menu.
	public static void Start (GameManager.GameState state = GameManager.GameState.MENU, string cupRun = null, params string[] saved) {
		Engine.Clear();
		// Every start deletes the prefs file and clears the loaded entries, so nothing saved by an
		// earlier test carries over.
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "veldania-tests-PlayerPrefs.txt");
		File.Delete(PlayerPrefs.path);
		PlayerPrefs.DeleteAll();
		// The key is the text before the first '=' and the value is everything after it, so a
		// value may itself hold '='.
		foreach (string entry in saved)
			PlayerPrefs.SetString(entry.Split('=')[0], entry.Substring(entry.IndexOf('=') + 1));
		HeyzapWrapper.isPlayingAd = false;
		GameManager.curentGameState = state;
		GameManager.CurrentRun = cupRun == null ? null : new RunAbstract(cupRun);
		Scenes.First();
		if (state != GameManager.GameState.MENU)
			Scenes.Run();
	}

	public static void Near (Vector3 expected, Vector3 actual) {
		Vector3 difference = expected - actual;
		// Adds the absolute differences on each axis, so the tolerance of 0.001 covers all three
		// together.
		Assert.True(Math.Abs(difference.x) + Math.Abs(difference.y) + Math.Abs(difference.z) < 0.001f, expected + " != " + actual);
	}
}
