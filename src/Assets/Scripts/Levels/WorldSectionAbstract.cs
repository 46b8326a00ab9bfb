/*
 * Holds one level section parsed from JSON: its id plus lists of CollectableAbstract and
 * ObstacleAbstract records, built in data order from the "collectables" and "obstacles" arrays.
 * WorldSection.PlaceObjects takes these lists. The second constructor builds a section from just
 * an id.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

[Serializable]
public class WorldSectionAbstract
{
	public string id;

	public GameObject ObjectOnScene;

	public GameObject ObjectOnSceneCopy;

	public bool dontSetActiveFalse;

	public List<CollectableAbstract> collectables;

	public List<ObstacleAbstract> obstacles;

	public int sectionNumber;

	public WorldSectionAbstract(JSONNode section)
	{
		id = section["id"];
		JSONNode collectablesData = section["collectables"];
		JSONNode obstaclesData = section["obstacles"];

		collectables = new List<CollectableAbstract>();
		int i = 0;
		while (i < collectablesData.Count)
		{
			collectables.Add(new CollectableAbstract(collectablesData[i]));
			i++;
		}

		obstacles = new List<ObstacleAbstract>();
		int j = 0;
		while (j < obstaclesData.Count)
		{
			obstacles.Add(new ObstacleAbstract(obstaclesData[j]));
			j++;
		}
	}

	/// <summary>
	/// Both lists start empty, so placing such a section creates nothing.
	/// </summary>
	public WorldSectionAbstract(string _id)
	{
		id = _id;
		collectables = new List<CollectableAbstract>();
		obstacles = new List<ObstacleAbstract>();
	}
}
