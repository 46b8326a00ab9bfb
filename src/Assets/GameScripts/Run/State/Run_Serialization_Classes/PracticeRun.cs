/*
 * Wraps a JSON array of section entries as a serializable list, one WorldSectionAbstract per
 * element.
 */
using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;


[System.Serializable]
public class PracticeRun {
	public List<WorldSectionAbstract> sections;

	public PracticeRun(JSONNode run)
	{
		sections = new List<WorldSectionAbstract>();
		for(int j=0;j<run.Count;j++)
		{
			sections.Add((new WorldSectionAbstract(run[j])));
		}
	}

}
