/*
 * Turns one collectable entry of level JSON into a serializable record. The string under "type" is
 * kept as id and matched to a Collectable.CollectableTypes value, and "x" and "y" become x and z.
 * WorldSection fills ObjectOnScene when it places the item.
 */
using System;
using SimpleJSON;
using UnityEngine;

[Serializable]
public class CollectableAbstract
{
	public string id;

	public GameObject ObjectOnScene;

	public Collectable.CollectableTypes type;

	public float x;

	public float z;

	public CollectableAbstract(JSONNode collectable)
	{
		id = collectable["type"];
		// Each match is exact and case-sensitive; an id that matches none leaves type at the
		// enum's default value.
		if (id.Equals("magnet"))
		{
			type = Collectable.CollectableTypes.MAGNET;
		}
		else if (id.Equals("coin"))
		{
			type = Collectable.CollectableTypes.COIN;
		}
		else if (id.Equals("energy_drink"))
		{
			type = Collectable.CollectableTypes.ENERGY;
		}
		else if (id.Equals("balls_stack"))
		{
			type = Collectable.CollectableTypes.BALL_STACK;
		}
		else if (id.Equals("whistle"))
		{
			type = Collectable.CollectableTypes.WHISTLE;
		}
		else if (id.Equals("sbooster"))
		{
			type = Collectable.CollectableTypes.SPEEDBOOSTER;
		}
		else if (id.Equals("shield"))
		{
			type = Collectable.CollectableTypes.SHIELD;
		}
		else if (id.Equals("x2"))
		{
			type = Collectable.CollectableTypes.X2COINS;
		}
		else if (id.Equals("sPortal"))
		{
			type = Collectable.CollectableTypes.STADIUM_PORTAL;
		}
		else if (id.Equals("tut"))
		{
			type = Collectable.CollectableTypes.TUT;
		}
		x = collectable["x"].AsFloat;
		// The entry's "y" is the depth along the section, so it is stored as z.
		z = collectable["y"].AsFloat;
	}
}
