/*
 * Drives whole runs through the test engine: Game.Start sets up a run of the chosen kind, frames
 * of Engine run the scene's Start and Update calls, and the tests then read Run.Instance, the
 * placed scene objects and PrefabManager. The run's sections list, its objects on scene and
 * RunManager.LastSectionNumber are shared state that later checks rely on. Place builds one
 * section by hand to test where objects land, and the last tests check how section ids choose
 * prefabs and how players are chosen.
 */
using System.Collections.Generic;
using System.Linq;
using SimpleJSON;
using UnityEngine;
using Xunit;
using static GameManager.GameState;

public class RunTests {

	[Theory]
	[InlineData(CUP_RUN, "0|0|0|0", RunGoal.GoalType.COLLECT_COINS, "hrstr hrtr", "hrpreend hrstr hrstr hrend")]
	[InlineData(CUP_RUN, "0|1|0|2", RunGoal.GoalType.COLLECT_COINS, "spstr", "sppreend spstr spstr spend")]
	[InlineData(CUP_RUN, "1|0|0", RunGoal.GoalType.KICK_BALL_AT_SPACESHIP_HARD, "ctstr ctaly", "ctpreend ctex2 ctstr ctend")]
	[InlineData(CUP_RUN, "2|0|0", RunGoal.GoalType.COMPLETE_TRACK_IN_LESS_THAN_X_SECONDS, "tbstr tbempty", "tbpreend tbex3 tbstr tbend")]
	[InlineData(TUTORIAL_RUN, null, RunGoal.GoalType.TUTORIAL, "hrstr hraly", "hrpreend hrstr hrstr hrend")]
	[InlineData(TEST_RUN, null, RunGoal.GoalType.TEST, "osstr oscrs", "ospreend osex osstr osend")]
	public void RunSetUpGivesGoalAndSectionsWithTheEndOfTheLastRegion (GameManager.GameState state, string cupRun, RunGoal.GoalType goal, string sections, string end) {
		// The expected list is the goal's own sections, then the end sequence of a region, then
		// seven straights of that region, e.g. "hrstr hrtr hrpreend hrstr hrstr hrend" followed by
		// seven "hrstr"; the rows also show that cup 0 saved as "0|1|0|2" gets other sections and
		// another region than "0|0|0|0".
		Game.Start(state, cupRun);
		Assert.Equal(goal, Run.Instance.runGoal.goal);
		// Same, not Equal: the run keeps the shared description object that the lookup returns.
		Assert.Same(RunGoal.GetGoalDescriptionByRunGoalType(goal), Run.Instance.runGoal.goalDescription);
		string straights = string.Concat(Enumerable.Repeat(" " + end.Substring(0, 2) + "str", 7));
		Assert.Equal(sections + " " + end + straights, string.Join(" ", Run.Instance.sections.Select(section => section.id)));
	}

	[Fact]
	public void RunClockCountsOneASecondOnlyWhileRunning () {
		Game.Start(TUTORIAL_RUN);
		Engine.Run(4, 0.25f);
		// The count stays at 3 after further frames with running false, so the clock only advances
		// while the run is flagged as running.
		Assert.Equal(3, Run.Instance.runGoal.playTime);
		Run.Instance.running = false;
		Engine.Run(3, 0.25f);
		Assert.Equal(3, Run.Instance.runGoal.playTime);
	}

	[Fact]
	public void RunManagerPlacesEachSectionsPrefab30ApartWithItsObjects () {
		Game.Start(CUP_RUN, "0|0|0|0");
		// A magnet chance of 1 makes the magnet in the placed data appear, so the count of placed
		// objects at the end does not depend on chance.
		PlayerController.instance.Perk_ChanceToMeetMagnetFactor = 1;
		// One frame is needed for RunManager.Start to instantiate the sections and set running.
		Engine.Frame(0.25f);
		List<WorldSectionAbstract> sections = Run.Instance.sections;
		Assert.Equal(sections.Count, RunManager.LastSectionNumber);
		Assert.True(Run.Instance.running);
		for (int i = 0; i < sections.Count; i++) {
			Assert.Equal(PrefabManager.instanse.GetPrefabBySectionID(sections[i].id).name + "(Clone)", sections[i].ObjectOnScene.name);
			// RunManager stands at the origin facing +z here, so section i is expected at z = 30 *
			// i, e.g. the third at (0, 0, 60).
			Game.Near(new Vector3(0, 0, 30 * i), sections[i].ObjectOnScene.transform.position);
		}
		// Collectables and obstacles are parented to the section's objectsContainer, which is
		// itself a child of the section root, so they move with it.
		Transform container = sections[1].ObjectOnScene.GetComponent<WorldSection>().objectsContainer;
		Assert.Same(sections[1].ObjectOnScene.transform, container.parent);
		Assert.Same(container, sections[1].collectables[0].ObjectOnScene.transform.parent);
		Assert.Same(container, sections[1].obstacles[0].ObjectOnScene.transform.parent);
		Assert.Equal(6, sections[0].collectables.Count(item => item.ObjectOnScene != null) + sections[0].obstacles.Count(item => item.ObjectOnScene != null));
	}

	[Fact]
	public void MoveSectionsForwardsMovesEverySectionAlongTheLastOnesForward () {
		Game.Start(TEST_RUN);
		Engine.Frame(0.25f);
		List<WorldSectionAbstract> sections = Run.Instance.sections;
		Transform last = sections[RunManager.LastSectionNumber - 1].ObjectOnScene.transform;
		// Turning the last section to a yaw of 90 makes its forward +x, so moving two sections
		// forward shifts every section by 2 * 30 = 60 on x, e.g. (0, 0, 30) becomes (60, 0, 30).
		last.eulerAngles = new Vector3(0, 90, 0);
		Vector3 lastPosition = last.position;
		Vector3 taxi = sections[0].obstacles[0].ObjectOnScene.transform.position;
		Run.Instance.MoveSectionsForwards(2);
		for (int i = 0; i < sections.Count; i++)
			Game.Near(new Vector3(60, 0, 30 * i), sections[i].ObjectOnScene.transform.position);
		// Placed obstacles travel with their sections because they are children of them.
		Game.Near(taxi + new Vector3(60, 0, 0), sections[0].obstacles[0].ObjectOnScene.transform.position);
		// The last section's position is read before the move, so this checks that secterArea goes
		// to where that section was, turned the same way, and is shown.
		Game.Near(lastPosition, Run.Instance.secterArea.transform.position);
		Assert.Equal(90, Run.Instance.secterArea.transform.eulerAngles.y, 3);
		Assert.True(Run.Instance.secterArea.activeSelf);
	}

	/// <summary>
	/// Places one hand-written section on the first Holloway prefab at (0, 0, 100) turned 90
	/// degrees, and returns the scene objects in data order: indices 0 to 5 the coins, 6 the
	/// shield, 7 the magnet, 8 the taxi and 9 the bus, with null where nothing was placed.
	/// </summary>
	static List<GameObject> Place (float magnetChance, out WorldSection section) {
		GameObject placed = Object.Instantiate(PrefabManager.instanse.holloway_section_prefabs[0], new Vector3(0, 0, 100), Quaternion.Euler(new Vector3(0, 90, 0))) as GameObject;
		section = placed.GetComponent<WorldSection>();
		PlayerController.instance.Perk_ChanceToMeetMagnetFactor = magnetChance;
		WorldSectionAbstract data = new PracticeRun(JSONNode.Parse(@"[{""id"": ""hrstr"", ""collectables"": [
			{""type"": ""coin"", ""x"": 125, ""y"": 10}, {""type"": ""coin"", ""x"": 137, ""y"": 20}, {""type"": ""coin"", ""x"": 142, ""y"": 30},
			{""type"": ""coin"", ""x"": 165, ""y"": 40}, {""type"": ""coin"", ""x"": 175, ""y"": 50}, {""type"": ""coin"", ""x"": 100, ""y"": 60},
			{""type"": ""shield"", ""x"": 150, ""y"": 40}, {""type"": ""magnet"", ""x"": 120, ""y"": 70}],
			""obstacles"": [{""type"": ""taxi"", ""x"": 180, ""y"": 120, ""r"": 90, ""m"": 1}, {""type"": ""bus"", ""x"": 120, ""y"": 200}]}]")).sections[0];
		section.PlaceObjects(data.collectables, data.obstacles);
		return data.collectables.Select(item => item.ObjectOnScene).Concat(data.obstacles.Select(item => item.ObjectOnScene)).ToList();
	}

	[Fact]
	public void PlaceObjectsPutsCoinsPowerUpsAndObstaclesInTheirLanes () {
		Game.Start(CUP_RUN, "0|0|0|0");
		List<GameObject> placed = Place(1, out WorldSection section);
		// Lane x values follow the data's x in order, e.g. 125 gives 12 and 100 gives 10; local z
		// is minus the data's y over 10, so y 10 gives -1 and y 60 gives -6, and coins sit at a
		// height of 0.5.
		float[] lanes = { 12, 13.5f, 15, 16.5f, 18, 10 };
		for (int i = 0; i < 6; i++) {
			Game.Near(new Vector3(lanes[i], 0.5f, -(i + 1)), placed[i].transform.localPosition);
			Assert.Same(section.objectsContainer, placed[i].transform.parent);
			Assert.StartsWith(PrefabManager.instanse.coin.name, placed[i].name);
		}
		Game.Near(new Vector3(15, 0, -4), placed[6].transform.localPosition);
		// The shield's world yaw of 90 comes from the section's own turn, as the shield has no
		// "r".
		Assert.Equal(90, placed[6].transform.eulerAngles.y, 3);
		Assert.NotNull(placed[7]);
		Game.Near(new Vector3(18, 0, -12), placed[8].transform.localPosition);
		// The taxi's "r" of 90 adds to the section's 90 for a world yaw of 180.
		Assert.Equal(180, placed[8].transform.eulerAngles.y, 3);
		Assert.Equal(Obstacle.MoveTypes.MOVE, placed[8].GetComponent<Obstacle>().move);
		Assert.Equal(Obstacle.MoveTypes.NONE, placed[9].GetComponent<Obstacle>().move);
		Assert.StartsWith("Ars_Bus", placed[9].name);

		// A deactivated coin is the one the pool hands out next, and a second call gives some
		// other coin.
		placed[2].SetActive(false);
		Assert.Same(placed[2], CoinPool._.GetCoin());
		Assert.NotSame(placed[2], CoinPool._.GetCoin());
	}

	[Fact]
	public void MagnetIsPlacedByChanceAndAlwaysInTheTutorial () {
		Game.Start(CUP_RUN, "0|0|0|0");
		// With chance 0 the magnet slot is null in a cup run, but the tutorial places it anyway.
		Assert.Null(Place(0, out _)[7]);
		Game.Start(TUTORIAL_RUN);
		Assert.NotNull(Place(0, out _)[7]);
	}

	[Theory]
	[InlineData("hraly", "holloway_section_prefabs", 1, 0)]
	[InlineData("hrpreend", "holloway_section_prefabs", 6, 10)]
	[InlineData("spend", "saint_james_park_section_prefabs", 6, 11)]
	[InlineData("ostl", "oxford_section_prefabs", 4, 0)]
	[InlineData("tbex3", "tower_bridge_section_prefabs", 4, 0)]
	[InlineData("ctpreend", "camden_section_prefabs", 6, 10)]
	[InlineData("msend", "mall_section_prefabs", 5, 11)]
	[InlineData("msunknown", "mall_section_prefabs", 0, 0)]
	[InlineData("zzunknown", "holloway_section_prefabs", 0, 0)]
	public void SectionIdGivesItsRegionsPrefab (string id, string region, int index, int direction) {
		Game.Start();
		// The prefab is read by field name through reflection; the rows show the first two letters
		// of the id choose the region's array and the rest choose the index, with an unknown rest
		// giving index 0 and an unknown prefix giving the Holloway array.
		GameObject prefab = ((GameObject[])typeof(PrefabManager).GetField(region).GetValue(PrefabManager.instanse))[index];
		Assert.Same(prefab, PrefabManager.instanse.GetPrefabBySectionID(id));
		// Pre-end prefabs carry direction 10 and end prefabs 11, while other sections carry 0.
		Assert.Equal(direction, prefab.GetComponentInChildren<WorldSectionTrigger>().direction);
	}

	[Fact]
	public void ChoosePlayerTakesThePlayerById () {
		Game.Start();
		// The id is used as an index into PlayerStructures.
		PrefabManager.instanse.ChoosePlayer(2);
		Assert.Same(PrefabManager.instanse.PlayerStructures[2], PrefabManager.instanse.chosenPlayer);
	}
}
