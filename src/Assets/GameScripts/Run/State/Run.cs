/*
 * Builds the ordered list of track sections for the current run from JSON during Awake, picking
 * the data source by game state, then appends a fixed tail of sections named from the last
 * section's two-character id prefix. Start launches a coroutine that adds one second to
 * runGoal.playTime each second while running is true. MoveSectionsForwards shifts every placed
 * section object along the forward direction of section RunManager.LastSectionNumber-1, 30 units
 * per section, and puts secterArea at that section. Instance points to the most recently awakened
 * Run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;


public class Run : MonoBehaviour {

	public string runName="Test Run";
	
	public static Run Instance;
	
	public RunGoal runGoal;

	public List<WorldSectionAbstract> sections;
	public bool running;
	private WaitForSeconds pause_second;

	public GameObject secterArea;
	private Vector3 firstSectionDirection=Vector3.zero;
	/// <summary>
	/// Only index 0 ("str") is read below, so every filler section in the tail uses the "str"
	/// suffix.
	/// </summary>
	string[] sectionsTypes = new string[]{"str", "aly", "crs"};

	void Awake ()
	{
		running = false;
		runGoal = new RunGoal();
		Instance=this;
		// Instance is set before parsing, and sections and runGoal.goal are filled during Awake,
		// so both are ready by the time Start runs.
		ParseRun();
	}

	// Use this for initialization
	void Start ()
	{
		// Created once and reused by every pass of updateRunTime.
		pause_second = new WaitForSeconds(1);
		StartCoroutine(updateRunTime());
	}
	
	void ParseRun()
	{
		// Used as is when the game state matches none of the branches below; runGoal then keeps
		// its default goal and a null description.
		JSONNode run=DAO.TutorialRun;



		if(GameManager.curentGameState == GameManager.GameState.CUP_RUN)
		{
			// With two or more recorded fails, the easy variant of the same cup run id is loaded.
			if(GameManager.CurrentRun.NumOfFails>=2)
			{
				run = DAO.getEasyCupRunByIndex(GameManager.CurrentRun.id);
			}
			else
			{
				run = DAO.getCupRunByIndex(GameManager.CurrentRun.id);
			}
			
			runGoal.goal=RunGoal.GetGoalTypeByGoalString(run["goal"].Value);
			runGoal.goalDescription=RunGoal.GetGoalDescriptionByRunGoalType(runGoal.goal);
		}
		else if(GameManager.curentGameState == GameManager.GameState.TUTORIAL_RUN)
		{
			run=DAO.TutorialRun;
			runGoal.goal=RunGoal.GetGoalTypeByGoalString(run["goal"].Value);
			runGoal.goalDescription=RunGoal.GetGoalDescriptionByRunGoalType(runGoal.goal);
		}
		else if(GameManager.curentGameState == GameManager.GameState.TEST_RUN)
		{
			run=DAO.TestRun;
			runGoal.goal=RunGoal.GetGoalTypeByGoalString(run["goal"].Value);
			runGoal.goalDescription=RunGoal.GetGoalDescriptionByRunGoalType(runGoal.goal);
		}

		sections = new List<WorldSectionAbstract>();
		for(int j=0;j<run["run"].Count;j++)
		{
			sections.Add((new WorldSectionAbstract(run["run"][j])));
		}

		// Requires run["run"] to hold at least one entry, since sections.Count-1 would be -1
		// otherwise, and that entry's id must have at least two characters.
		string tmp_typeOfEndSc = sections[sections.Count-1].id.Substring(0, 2);

		sections.Add((new WorldSectionAbstract(tmp_typeOfEndSc+"preend")));


		// Example: a last section id starting "hr" appends "hrpreend", "hrstr", "hrstr", "hrend",
		// and the loop below adds seven more "hrstr", so 11 sections follow the parsed ones.
		switch(tmp_typeOfEndSc)
		{
		case "os":
			sections.Add((new WorldSectionAbstract(tmp_typeOfEndSc+"ex")));
			sections.Add((new WorldSectionAbstract(tmp_typeOfEndSc+sectionsTypes[0])));
			sections.Add((new WorldSectionAbstract(tmp_typeOfEndSc+"end")));
			Debug.Log("zed_________ create end sc sections - hr type");
			break;
		case "hr":
		case "sp":
			sections.Add((new WorldSectionAbstract(tmp_typeOfEndSc+sectionsTypes[0])));
			sections.Add((new WorldSectionAbstract(tmp_typeOfEndSc+sectionsTypes[0])));
			sections.Add((new WorldSectionAbstract(tmp_typeOfEndSc+"end")));
			Debug.Log("zed_________ create end sc sections - hr type");
			break;
		case "ct":
		case "ms":
			sections.Add((new WorldSectionAbstract(tmp_typeOfEndSc+"ex2")));
			sections.Add((new WorldSectionAbstract(tmp_typeOfEndSc+sectionsTypes[0])));
			sections.Add((new WorldSectionAbstract(tmp_typeOfEndSc+"end")));
			Debug.Log("zed_________ create end sc sections - ct type");
			break;
		case "tb":
			sections.Add((new WorldSectionAbstract(tmp_typeOfEndSc+"ex3")));
			sections.Add((new WorldSectionAbstract(tmp_typeOfEndSc+sectionsTypes[0])));
			sections.Add((new WorldSectionAbstract(tmp_typeOfEndSc+"end")));
			Debug.Log("zed_________ create end sc sections - tb type");
			break;
		default:
			sections.Add((new WorldSectionAbstract(tmp_typeOfEndSc+sectionsTypes[0])));
			sections.Add((new WorldSectionAbstract(tmp_typeOfEndSc+sectionsTypes[0])));
			sections.Add((new WorldSectionAbstract(tmp_typeOfEndSc+"end")));
			Debug.Log("zed_________ create end sc sections - other type");
			break;
		}
		for(int j=0; j<7; j++)
		{
			sections.Add((new WorldSectionAbstract(tmp_typeOfEndSc+sectionsTypes[0])));
		}

		
	}
	
	/// <summary>
	/// Each pass waits one second, adds 1 to playTime only while running, then starts a new copy of
	/// itself, so playTime counts whole seconds of running time.
	/// </summary>
	IEnumerator updateRunTime()
	{
		yield return pause_second;
		if(running)
		{
			runGoal.playTime+=1;
		}
		StartCoroutine(updateRunTime());
	}

	public void MoveSectionsForwards(int numberOfSections)
	{
		// LastSectionNumber must be at least 1, and that section must already have an
		// ObjectOnScene, or this line throws.
		firstSectionDirection = sections[RunManager.LastSectionNumber-1].ObjectOnScene.transform.forward;
		secterArea.transform.position = sections[RunManager.LastSectionNumber-1].ObjectOnScene.transform.position;
		secterArea.transform.rotation=sections[RunManager.LastSectionNumber-1].ObjectOnScene.transform.rotation;
		secterArea.SetActive(true);
		
		// Example: numberOfSections 2 moves each placed object 60 units along
		// firstSectionDirection.
		foreach (WorldSectionAbstract section in sections)
		{

			if(section.ObjectOnScene != null)
				section.ObjectOnScene.transform.position += firstSectionDirection * 30 * numberOfSections;
			// The inequality check stops an object from being moved twice when the copy and the
			// original are the same object.
			if(section.ObjectOnSceneCopy != null && section.ObjectOnSceneCopy != section.ObjectOnScene)
				section.ObjectOnSceneCopy.transform.position += firstSectionDirection * 30 * numberOfSections;
		}
	}
}
