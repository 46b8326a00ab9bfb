/*
 * Declares only the enum of collectable item kinds.
 */
using UnityEngine;

public class Collectable : MonoBehaviour {

	public enum CollectableTypes {
		COIN, MAGNET, ENERGY, BALL_STACK, WHISTLE, SPEEDBOOSTER, SHIELD, X2COINS, STADIUM_PORTAL, TUT
	}
}
