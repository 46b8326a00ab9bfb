/*
 * Turns one obstacle entry of level JSON into a serializable record that
 * WorldSection.PlaceObstacles consumes. The "type" string is kept as id and run through a chain of
 * exact string matches to pick an Obstacle.ObstacleTypes value. Then "m" sets the move mode, "x"
 * and "y" give the x and z position, and "r" gives a rotation. ObjectOnScene stays unset here and
 * is filled when the obstacle is instantiated.
 */
using System;
using SimpleJSON;
using UnityEngine;

[Serializable]
public class ObstacleAbstract
{
	/// <summary>
	/// Raw type string from the data, kept alongside the parsed enum in type.
	/// </summary>
	public string id;

	/// <summary>
	/// Instance created for this entry by WorldSection.PlaceObstacles; null until then.
	/// </summary>
	public GameObject ObjectOnScene;

	public Obstacle.ObstacleTypes type;

	public Obstacle.MoveTypes move;

	public float x;

	public float z;

	/// <summary>
	/// Degrees added to the section's Y rotation when the obstacle is spawned, so 90 turns it a
	/// quarter turn relative to the section.
	/// </summary>
	public int rotate;

	public ObstacleAbstract(JSONNode obstacle)
	{
		id = obstacle["type"];
		// The chain is a first-match lookup with string.Equals, which is ordinal and
		// case-sensitive. A value such as "Bcneta" or one with a trailing space matches nothing,
		// and type keeps the enum's zero value.
		if (id.Equals("bcneta"))
		{
			type = Obstacle.ObstacleTypes.BCNETA;
		}
		else if (id.Equals("streetlamp"))
		{
			type = Obstacle.ObstacleTypes.STREET_LAMP;
		}
		else if (id.Equals("wheelbarrow"))
		{
			type = Obstacle.ObstacleTypes.WHEELBARROW;
		}
		else if (id.Equals("wheelbarrow2"))
		{
			// Because matching is exact, "wheelbarrow2" never falls into the "wheelbarrow" branch
			// above. The same holds for every numbered variant, such as garden and garden1 or
			// trashbig and trashbig2.
			type = Obstacle.ObstacleTypes.WHEELBARROW2;
		}
		else if (id.Equals("uc1"))
		{
			type = Obstacle.ObstacleTypes.UNDER_CONSTRACTION_1;
		}
		else if (id.Equals("uc2"))
		{
			type = Obstacle.ObstacleTypes.UNDER_CONSTRACTION_2;
		}
		else if (id.Equals("bic"))
		{
			type = Obstacle.ObstacleTypes.BICYCLE;
		}
		else if (id.Equals("bicrow"))
		{
			type = Obstacle.ObstacleTypes.BICYCLE_ROW;
		}
		else if (id.Equals("bustop"))
		{
			type = Obstacle.ObstacleTypes.BUS_STOP;
		}
		else if (id.Equals("crowd"))
		{
			type = Obstacle.ObstacleTypes.CROWD;
		}
		else if (id.Equals("cafe1"))
		{
			type = Obstacle.ObstacleTypes.CAFE1;
		}
		else if (id.Equals("cafe2"))
		{
			type = Obstacle.ObstacleTypes.CAFE2;
		}
		else if (id.Equals("cafe3"))
		{
			// The enum member here is spelled Cafe3 in mixed case, unlike CAFE1 and CAFE2; the
			// data string stays lower case.
			type = Obstacle.ObstacleTypes.Cafe3;
		}
		else if (id.Equals("cafe4"))
		{
			type = Obstacle.ObstacleTypes.Cafe4;
		}
		else if (id.Equals("map1"))
		{
			type = Obstacle.ObstacleTypes.MAP_SIGN1;
		}
		else if (id.Equals("map2"))
		{
			type = Obstacle.ObstacleTypes.MAP_SIGN2;
		}
		else if (id.Equals("minibus"))
		{
			type = Obstacle.ObstacleTypes.MINIBUS;
		}
		else if (id.Equals("moped"))
		{
			type = Obstacle.ObstacleTypes.MOPED;
		}
		else if (id.Equals("sedan"))
		{
			type = Obstacle.ObstacleTypes.SEDAN;
		}
		else if (id.Equals("tlight"))
		{
			// "tlight" is the only string in the chain that selects a traffic light type.
			type = Obstacle.ObstacleTypes.TRAFFIC_LIGHT1;
		}
		else if (id.Equals("trashbig"))
		{
			type = Obstacle.ObstacleTypes.TRASH_CAN_BIG;
		}
		else if (id.Equals("trashbig2"))
		{
			type = Obstacle.ObstacleTypes.TRASH_CAN_BIG2;
		}
		else if (id.Equals("trashbig3"))
		{
			type = Obstacle.ObstacleTypes.TRASH_CAN_BIG3;
		}
		else if (id.Equals("trashsmall"))
		{
			type = Obstacle.ObstacleTypes.TRASH_CAN_SMALL;
		}
		else if (id.Equals("uc3"))
		{
			// uc3 to uc6 continue the uc1 and uc2 series listed earlier. Their position in the
			// chain does not change the result, because every string is distinct.
			type = Obstacle.ObstacleTypes.UNDER_CONSTRACTION_3;
		}
		else if (id.Equals("uc4"))
		{
			type = Obstacle.ObstacleTypes.UNDER_CONSTRACTION_4;
		}
		else if (id.Equals("uc5"))
		{
			type = Obstacle.ObstacleTypes.UNDER_CONSTRACTION_5;
		}
		else if (id.Equals("uc6"))
		{
			type = Obstacle.ObstacleTypes.UNDER_CONSTRACTION_6;
		}
		else if (id.Equals("hatchback"))
		{
			type = Obstacle.ObstacleTypes.Car_Hatchback;
		}
		else if (id.Equals("enemyrun"))
		{
			type = Obstacle.ObstacleTypes.Enemy_Run;
		}
		else if (id.Equals("enemyslide"))
		{
			type = Obstacle.ObstacleTypes.Enemy_Slide;
		}
		else if (id.Equals("female"))
		{
			type = Obstacle.ObstacleTypes.Female;
		}
		else if (id.Equals("male"))
		{
			type = Obstacle.ObstacleTypes.Male;
		}
		else if (id.Equals("flowers"))
		{
			type = Obstacle.ObstacleTypes.Flower_Pot;
		}
		else if (id.Equals("flowers2"))
		{
			type = Obstacle.ObstacleTypes.Flower_Pot2;
		}
		else if (id.Equals("flowers3"))
		{
			type = Obstacle.ObstacleTypes.Flower_Pot3;
		}
		else if (id.Equals("flowerstall1"))
		{
			type = Obstacle.ObstacleTypes.Flower_Stall_1;
		}
		else if (id.Equals("flowerstall2"))
		{
			type = Obstacle.ObstacleTypes.Flower_Stall_2;
		}
		else if (id.Equals("foodstall1"))
		{
			type = Obstacle.ObstacleTypes.Food_Stall_1;
		}
		else if (id.Equals("foodstall2"))
		{
			type = Obstacle.ObstacleTypes.Food_Stall_2;
		}
		else if (id.Equals("mopedmoving"))
		{
			// mopedmoving selects its own type, Moped_Moving, independently of the "m" flag read
			// below. "moped" with m set to 1 stays MOPED but is marked to move.
			type = Obstacle.ObstacleTypes.Moped_Moving;
		}
		else if (id.Equals("glasspeople"))
		{
			type = Obstacle.ObstacleTypes.People_With_Glass;
		}
		else if (id.Equals("pillar"))
		{
			type = Obstacle.ObstacleTypes.Pillar;
		}
		else if (id.Equals("truckfood"))
		{
			type = Obstacle.ObstacleTypes.Truck_Food;
		}
		else if (id.Equals("trucksmall"))
		{
			type = Obstacle.ObstacleTypes.Truck_Small;
		}
		else if (id.Equals("tsign"))
		{
			type = Obstacle.ObstacleTypes.T_Sign;
		}
		else if (id.Equals("tsign2"))
		{
			type = Obstacle.ObstacleTypes.T_Sign2;
		}	
		else if (id.Equals("barrier1"))
		{
			type = Obstacle.ObstacleTypes.Barrier1;
		}
		else if (id.Equals("barrier2"))
		{
			type = Obstacle.ObstacleTypes.Barrier2;
		}
		else if (id.Equals("barrier3"))
		{
			type = Obstacle.ObstacleTypes.Barrier3;
		}
		else if (id.Equals("gateopen"))
		{
			// gateopen and gateclose pick two separate enum members rather than one type with a
			// state.
			type = Obstacle.ObstacleTypes.Electric_Gate_Open;
		}
		else if (id.Equals("gateclose"))
		{
			type = Obstacle.ObstacleTypes.Electric_Gate_Close;
		}
		else if (id.Equals("fallingtree"))
		{
			type = Obstacle.ObstacleTypes.FallingTree;
		}
		else if (id.Equals("gate2"))
		{
			type = Obstacle.ObstacleTypes.Gate2;
		}
		else if (id.Equals("blockingroad"))
		{
			type = Obstacle.ObstacleTypes.Blocking_Road;
		}
		else if (id.Equals("door1"))
		{
			type = Obstacle.ObstacleTypes.Door1;
		}
		else if (id.Equals("door2"))
		{
			type = Obstacle.ObstacleTypes.Door2;
		}
		else if (id.Equals("halfh1"))
		{
			type = Obstacle.ObstacleTypes.Half_Hanging1;
		}
		else if (id.Equals("halfh2"))
		{
			type = Obstacle.ObstacleTypes.Half_Hanging2;
		}
		else if (id.Equals("hang1"))
		{
			type = Obstacle.ObstacleTypes.Hanging1;
		}
		else if (id.Equals("hang2"))
		{
			type = Obstacle.ObstacleTypes.Hanging2;
		}
		else if (id.Equals("sideb"))
		{
			type = Obstacle.ObstacleTypes.Side_Building;
		}
		else if (id.Equals("sign1"))
		{
			type = Obstacle.ObstacleTypes.Sign1;
		}
		else if (id.Equals("sign2"))
		{
			type = Obstacle.ObstacleTypes.Sign2;
		}
		else if (id.Equals("statue1"))
		{
			// statue1 to statue3 map to the members spelled HuemanStatue1 to HuemanStatue3, which
			// must stay spelled that way for these lines to compile.
			type = Obstacle.ObstacleTypes.HuemanStatue1;
		}
		else if (id.Equals("statue2"))
		{
			type = Obstacle.ObstacleTypes.HuemanStatue2;
		}
		else if (id.Equals("statue3"))
		{
			type = Obstacle.ObstacleTypes.HuemanStatue3;
		}	
		else if (id.Equals("train"))
		{
			type = Obstacle.ObstacleTypes.Train;
		}

		else if (id.Equals("bus"))
		{
			// From "bus" to the end of the chain, each type selected is one that
			// WorldSection.PlaceObstacles maps to a prefab.
			type = Obstacle.ObstacleTypes.BUS;
		}
		else if (id.Equals("car1"))
		{
			type = Obstacle.ObstacleTypes.CAR1;
		}
		else if (id.Equals("car2"))
		{
			type = Obstacle.ObstacleTypes.CAR2;
		}
		else if (id.Equals("car3"))
		{
			type = Obstacle.ObstacleTypes.CAR3;
		}
		else if (id.Equals("car4"))
		{
			type = Obstacle.ObstacleTypes.CAR4;
		}
		else if (id.Equals("police"))
		{
			// "police" maps to CAR_POLICE while "van_police" maps to VAN_POLICE, so the two
			// strings must be written exactly, underscore included.
			type = Obstacle.ObstacleTypes.CAR_POLICE;
		}
		else if (id.Equals("taxi"))		
		{
			type = Obstacle.ObstacleTypes.TAXI;
		}
		else if (id.Equals("truck1"))
		{
			type = Obstacle.ObstacleTypes.TRUCK1;
		}
		else if (id.Equals("truck2"))
		{
			type = Obstacle.ObstacleTypes.TRUCK2;
		}
		else if (id.Equals("truck3"))
		{
			type = Obstacle.ObstacleTypes.TRUCK3;
		}
		else if (id.Equals("truck4"))
		{
			type = Obstacle.ObstacleTypes.TRUCK4;
		}
		else if (id.Equals("truck5"))
		{
			type = Obstacle.ObstacleTypes.TRUCK5;
		}
		else if (id.Equals("van1"))
		{
			type = Obstacle.ObstacleTypes.VAN1;
		}
		else if (id.Equals("van2"))
		{
			type = Obstacle.ObstacleTypes.VAN2;
		}
		else if (id.Equals("van_police"))
		{
			type = Obstacle.ObstacleTypes.VAN_POLICE;
		}
		else if (id.Equals("garden"))
		{
			type = Obstacle.ObstacleTypes.GARDEN;
		}
		else if (id.Equals("camera_post"))
		{
			type = Obstacle.ObstacleTypes.CAMERA_POST;
		}
		else if (id.Equals("flag_rope"))
		{
			type = Obstacle.ObstacleTypes.FLAG_ROPE;
		}
		else if (id.Equals("roadblock_jump"))
		{
			// The three roadblock strings use underscores and digits exactly as written, for
			// example roadblock_3_lane.
			type = Obstacle.ObstacleTypes.ROADBLOCK_JUMP;
		}
		else if (id.Equals("roadblock_3_lane"))
		{
			type = Obstacle.ObstacleTypes.ROADBLOCK_3_LANE;
		}
		else if (id.Equals("roadblock_slide"))
		{
			type = Obstacle.ObstacleTypes.ROADBLOCK_SLIDE;
		}
		else if (id.Equals("spaceship"))
		{
			type = Obstacle.ObstacleTypes.SPACESHIP;
		}
		else if (id.Equals("bush1"))
		{
			// bush1 maps to BUSH rather than a numbered member. bush2 and bush3 map to the
			// mixed-case Bush2 and Bush3, and bush4 maps to BUSH4.
			type = Obstacle.ObstacleTypes.BUSH;
		}
		else if (id.Equals("bush2"))
		{
			type = Obstacle.ObstacleTypes.Bush2;
		}
		else if (id.Equals("bush3"))
		{
			type = Obstacle.ObstacleTypes.Bush3;
		}
		else if (id.Equals("bush4"))
		{
			type = Obstacle.ObstacleTypes.BUSH4;
		}
		else if (id.Equals("clothes_cart"))
		{
			type = Obstacle.ObstacleTypes.CLOTHES_CART;
		}
		else if (id.Equals("clothes_stall"))
		{
			type = Obstacle.ObstacleTypes.CLOTHES_STALL;
		}
		else if (id.Equals("concrete_truck1"))
		{
			type = Obstacle.ObstacleTypes.CONCRETE_TRUCK1;
		}
		else if (id.Equals("concrete_truck2"))
		{
			type = Obstacle.ObstacleTypes.CONCRETE_TRUCK2;
		}
		else if (id.Equals("food_van"))
		{
			type = Obstacle.ObstacleTypes.FOOD_VAN;
		}
		else if (id.Equals("garbage_truck"))
		{
			type = Obstacle.ObstacleTypes.GARBAGE_TRUCK;
		}
		else if (id.Equals("garden1"))
		{
			type = Obstacle.ObstacleTypes.GARDEN1;
		}
		else if (id.Equals("hotdogs_stall"))
		{
			type = Obstacle.ObstacleTypes.HOTDOGS_STALL;
		}
		else if (id.Equals("icecream_stall"))
		{
			// icecream_stall maps to the member spelled ICECREAME_STALL.
			type = Obstacle.ObstacleTypes.ICECREAME_STALL;
		}
		else if (id.Equals("tree1"))
		{
			type = Obstacle.ObstacleTypes.TREE1;
		}
		else if (id.Equals("tree2"))
		{
			type = Obstacle.ObstacleTypes.TREE2;
		}

		// Only an "m" value of exactly 1 makes the obstacle move; 0, 2 or any other integer gives
		// NONE.
		move = ((obstacle["m"].AsInt == 1) ? Obstacle.MoveTypes.MOVE : Obstacle.MoveTypes.NONE);
		// Raw level units. WorldSection divides by 10 and snaps x to a fixed position before
		// placing, so 125 ends up at 12.
		x = obstacle["x"].AsFloat;
		// The data's y axis is depth along the section, so it is stored as z. WorldSection divides
		// by 10 and negates it, so 300 ends up at local z -30.
		z = obstacle["y"].AsFloat;
		// Added to the section's Y rotation in PlaceObstacles; 0 keeps the section's own
		// orientation.
		rotate = obstacle["r"].AsInt;
	}
}
