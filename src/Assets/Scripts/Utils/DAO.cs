/*
 * Serves game data parsed from JSON text assets, and saved state kept in PlayerPrefs, all through
 * static members. Each JSON resource is loaded and parsed on first use and then cached in a static
 * field for the rest of the process. Saved values are read again from PlayerPrefs on every access,
 * falling back to a default, and the setters write straight to PlayerPrefs.
 */
using System;
using SimpleJSON;
using UnityEngine;

// Game data from the JSON files in Resources, and the saved state in PlayerPrefs.
public class DAO : MonoBehaviour {

	public static DAO Instance;

	/// <summary>
	/// The separator of the '|'-joined saved strings, such as the one GetPlayerData returns.
	/// </summary>
	public static char[] char_separator = new char[]{'|'};

	public LocalData LOCAL = new LocalData();

	static JSONNode runs, perks;
	static SettingsData settings;
	static Language language;

	void Awake () {
		Instance = this;
	}

	static JSONNode Load (string name) {
		// JSONNode.Parse gets the whole file text; a missing resource makes Resources.Load return
		// null before any parsing happens.
		return JSONNode.Parse(Resources.Load<TextAsset>(name).text);
	}

	#region GAME DATA

	/// <summary>
	/// Parsed once; TutorialRun, TestRun and both cup lookups all index into this same cached node.
	/// </summary>
	static JSONNode Runs { get { return runs ?? (runs = Load("Runs")); } }

	public static JSONNode TutorialRun { get { return Runs["tutorial"]; } }

	public static JSONNode TestRun { get { return Runs["test"]; } }

	/// <summary>
	/// id is a zero-based position in the "cups" array, not a key.
	/// </summary>
	public static JSONNode getCupRunByIndex (int id) {
		return Runs["cups"][id];
	}

	public static JSONNode getEasyCupRunByIndex (int id) {
		return Runs["easy_cups"][id];
	}

	public static JSONNode Perks { get { return perks ?? (perks = Load("Perks")); } }

	public static SettingsData Settings {
		get {
			// Built once from the two numeric fields of the Settings resource and then cached.
			if (settings == null) {
				JSONNode data = Load("Settings");
				settings = new SettingsData { DefaultMaxFitness = data["DefaultMaxFitness"].AsInt, FitnessPerMinute = data["FitnessPerMinute"].AsFloat };
			}
			return settings;
		}
	}

	/// <summary>
	/// Language's constructor reads every goal text at once, so the first access parses the file
	/// and builds all six goals.
	/// </summary>
	public static Language Language { get { return language ?? (language = new Language(Load("Language"))); } }

	public class SettingsData {
		public int DefaultMaxFitness;
		public float FitnessPerMinute;
	}

	#endregion

	#region SAVED STATE

	public static string PurchasedPlayers { get { return PlayerPrefs.GetString("PurchasedPlayers", ""); } }

	// fields split by '|': 0 fitness, 1 extra max fitness, 7 to 12 three perk name and level pairs
	public static string GetPlayerData (int id) {
		// The default argument is evaluated before the lookup, so the Settings resource is loaded
		// even when a saved value exists; with DefaultMaxFitness 100, a player never saved gives
		// "100|0|0|0|0|0|0|NONE|0|NONE|0|NONE|0", which is 13 fields with the three perk pairs
		// NONE at level 0.
		return PlayerPrefs.GetString("Player" + id, Settings.DefaultMaxFitness + "|0|0|0|0|0|0|NONE|0|NONE|0|NONE|0");
	}

	/// <summary>
	/// A missing key counts as enabled; any stored value other than 1 means off.
	/// </summary>
	public static bool IsNotificationsEnabled { get { return PlayerPrefs.GetInt("NotificationsEnabled", 1) == 1; } }

	public static int NumOfCompletedCups { get { return PlayerPrefs.GetInt("NumOfCompletedCups", 0); } }

	/// <summary>
	/// Returns -1 when no run is stored.
	/// </summary>
	public static int ActiveRunID { get { return PlayerPrefs.GetInt("ActiveRunID", -1); } }

	public static bool IsFreePlayerClaimed { get { return PlayerPrefs.GetInt("FreePlayerClaimed", 0) == 1; } }

	public static DateTime DailyGiftsLast {
		get {
			string last = PlayerPrefs.GetString("DailyGiftsLast", "");
			// A missing or empty value gives default(DateTime), the earliest possible date;
			// otherwise the text is parsed with DateTime.Parse.
			return last == "" ? default(DateTime) : DateTime.Parse(last);
		}
	}

	public static string PerksBonusTime {
		get { return PlayerPrefs.GetString("PerksBonusTime", "0"); }
		set { PlayerPrefs.SetString("PerksBonusTime", value); }
	}

	public static int TotalCoinsCollected {
		get { return PlayerPrefs.GetInt("TotalCoinsCollected", 0); }
		set { PlayerPrefs.SetInt("TotalCoinsCollected", value); }
	}

	public static float TotalGiftCardsCollected {
		get { return PlayerPrefs.GetFloat("TotalGiftCardsCollected", 0); }
		set { PlayerPrefs.SetFloat("TotalGiftCardsCollected", value); }
	}

	public class LocalData {
		public void SaveAll (bool force) {
			PlayerPrefs.Save();
		}
	}

	#endregion
}
