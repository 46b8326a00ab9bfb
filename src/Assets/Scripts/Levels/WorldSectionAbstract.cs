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
		JSONNode jsonnode = section["collectables"];
		JSONNode jsonnode2 = section["obstacles"];

		collectables = new List<CollectableAbstract>();
		int i = 0;
		int count = jsonnode.Count;
		while (i < count)
		{
			collectables.Add(new CollectableAbstract(jsonnode[i]));
			i++;
		}

		obstacles = new List<ObstacleAbstract>();
		int j = 0;
		int count2 = jsonnode2.Count;
		while (j < count2)
		{
			obstacles.Add(new ObstacleAbstract(jsonnode2[j]));
			j++;
		}
	}

	public WorldSectionAbstract(string _id)
	{
		id = _id;
		collectables = new List<CollectableAbstract>();
		obstacles = new List<ObstacleAbstract>();
	}
}
