// Builds the game's two scenes in code, as the engine would load them, with blank placeholder prefabs.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {

	/// <summary>
	/// Transform.parent keeps the world position, so a child of an object still at the origin
	/// starts at local position zero.
	/// </summary>
	static GameObject Child (GameObject parent, string name) {
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	// A blank section prefab: a WorldSection with its objects container, and a trigger on a child.
	static GameObject SectionPrefab (string name) {
		// Left active, so its WorldSection wakes at once and the engine calls its Start, if it has
		// one, on the first frame like any scene object.
		GameObject section = new GameObject(name);
		section.AddComponent<WorldSection>().objectsContainer = Child(section, "Objects").transform;
		Child(section, "Trigger").AddComponent<WorldSectionTrigger>();
		return section;
	}

	// The objects that live across scenes, made in the first scene.
	public static void First () {
		new GameObject("AppSettings").AddComponent<AppSettings>().DEBUG = true;
		new GameObject("DAO").AddComponent<DAO>();
		new GameObject("UserData").AddComponent<UserData>();

		PrefabManager prefabs = new GameObject("PrefabManager").AddComponent<PrefabManager>();
		// Fills every public GameObject[] field with eight blank section prefabs named like
		// "field[0]" to "field[7]", and every public GameObject field with one blank object, which
		// gets an Obstacle when its name starts with "Ars_"; fields of other types are left alone.
		foreach (FieldInfo field in typeof(PrefabManager).GetFields()) {
			if (field.FieldType == typeof(GameObject[])) {
				field.SetValue(prefabs, Enumerable.Range(0, 8).Select(i => SectionPrefab(field.Name + "[" + i + "]")).ToArray());
			} else if (field.FieldType == typeof(GameObject)) {
				GameObject prefab = new GameObject(field.Name);
				if (field.Name.StartsWith("Ars_"))
					prefab.AddComponent<Obstacle>();
				field.SetValue(prefabs, prefab);
			}
		}
		prefabs.PlayerStructures = new List<PlayerStructure> {
			new PlayerStructure { PlayerName = "Danny" }, new PlayerStructure { PlayerName = "Marco" }, new PlayerStructure { PlayerName = "Leo" }
		};

		GameObject ui = new GameObject("CrossSceneUI");
		// Kept off while the references are wired, so the handler's Awake runs at the
		// SetActive(true) below with every field already set.
		ui.SetActive(false);
		CrossSceneUIHandler handler = ui.AddComponent<CrossSceneUIHandler>();
		handler.genericMessagePanel = Child(ui, "GenericMessage");
		// The panel starts hidden; Program treats it being active as a message waiting for an
		// answer.
		handler.genericMessagePanel.SetActive(false);
		handler.genericMessageTitle = Child(handler.genericMessagePanel, "Title").AddComponent<Text>();
		handler.genericMessageText = Child(handler.genericMessagePanel, "Message").AddComponent<Text>();
		handler.positiveButton = Child(handler.genericMessagePanel, "PositiveButton").AddComponent<Button>();
		handler.positiveButtonText = Child(handler.positiveButton.gameObject, "Text").AddComponent<Text>();
		handler.coinsAmountText = Child(ui, "Coins").AddComponent<Text>();
		ui.SetActive(true);

		// Added after DAO, UserData and the UI exist; AddComponent on an active object runs Awake
		// and OnEnable at once.
		new GameObject("TimeEventsManager").AddComponent<TimeEventsManager>();
		new GameObject("LocalNotifications").AddComponent<LocalNotifications>();
		new GameObject("NativeSocial").AddComponent<NativeSocial>();
	}

	// The run scene, for the game state and run set before it loads.
	public static void Run () {
		new GameObject("CoinPool").AddComponent<CoinPool>();
		GameObject player = new GameObject("Player");
		player.AddComponent<PlayerController>().Perk_ChanceToMeetMagnetFactor = 0.3f;

		GameObject screens = new GameObject("SceneUIScreens");
		screens.AddComponent<SceneUIScreens>().GameoverScreen = Child(screens, "GameoverScreen");
		SceneUIScreens.Instance.GameoverScreen.SetActive(false);

		GameObject camera = new GameObject("SpecialEffectsCamera");
		// Off while player is assigned, so the camera's Awake and OnEnable already see it.
		camera.SetActive(false);
		camera.AddComponent<SpecialEffectsCamera>().player = player;
		camera.SetActive(true);

		// RunManager reads Run.Instance only in Start, which waits for the first engine frame, so
		// Run can be added after it.
		new GameObject("RunManager").AddComponent<RunManager>();
		GameObject secterArea = new GameObject("SecterArea");
		secterArea.SetActive(false);
		new GameObject("Run").AddComponent<Run>().secterArea = secterArea;
	}
}
