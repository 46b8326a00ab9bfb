/*
 * A component that marks a scene object as an obstacle, together with the enums naming obstacle
 * kinds and whether an obstacle moves.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour {

	/// <summary>
	/// Members keep their mixed spelling and case; with no explicit values, each member's number is
	/// its position, so inserting or reordering members changes the numbers of every member after
	/// it.
	/// </summary>
	public enum ObstacleTypes {
		BCNETA, STREET_LAMP, WHEELBARROW, WHEELBARROW2, UNDER_CONSTRACTION_1, UNDER_CONSTRACTION_2,
		BICYCLE, BICYCLE_ROW, BUS_STOP, CROWD, CAFE1, CAFE2, Cafe3, Cafe4, MAP_SIGN1, MAP_SIGN2, MINIBUS,
		MOPED, SEDAN, TRAFFIC_LIGHT1, TRASH_CAN_BIG, TRASH_CAN_BIG2, TRASH_CAN_BIG3, TRASH_CAN_SMALL,
		UNDER_CONSTRACTION_3, UNDER_CONSTRACTION_4, UNDER_CONSTRACTION_5, UNDER_CONSTRACTION_6,
		Car_Hatchback, Enemy_Run, Enemy_Slide, Female, Male, Flower_Pot, Flower_Pot2, Flower_Pot3,
		Flower_Stall_1, Flower_Stall_2, Food_Stall_1, Food_Stall_2, Moped_Moving, People_With_Glass,
		Pillar, Truck_Food, Truck_Small, T_Sign, T_Sign2, Barrier1, Barrier2, Barrier3, Electric_Gate_Open,
		Electric_Gate_Close, FallingTree, Gate2, Blocking_Road, Door1, Door2, Half_Hanging1, Half_Hanging2,
		Hanging1, Hanging2, Side_Building, Sign1, Sign2, HuemanStatue1, HuemanStatue2, HuemanStatue3,
		Train, BUS, CAR1, CAR2, CAR3, CAR4, CAR_POLICE, TAXI, TRUCK1, TRUCK2, TRUCK3, TRUCK4, TRUCK5, VAN1,
		VAN2, VAN_POLICE, GARDEN, CAMERA_POST, FLAG_ROPE, ROADBLOCK_JUMP, ROADBLOCK_3_LANE,
		ROADBLOCK_SLIDE, SPACESHIP, BUSH, Bush2, Bush3, BUSH4, CLOTHES_CART, CLOTHES_STALL,
		CONCRETE_TRUCK1, CONCRETE_TRUCK2, FOOD_VAN, GARBAGE_TRUCK, GARDEN1, HOTDOGS_STALL, ICECREAME_STALL,
		TREE1, TREE2
	}

	public enum MoveTypes {
		NONE,
		MOVE
	}

	/// <summary>
	/// Defaults to NONE, the first member; Program prints "moving" only for MOVE.
	/// </summary>
	public MoveTypes move;
}
