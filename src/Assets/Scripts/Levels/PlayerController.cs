/*
 * The player's magnet perk factor, plus a static instance set in Awake.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

	public static PlayerController instance;

	public float Perk_ChanceToMeetMagnetFactor;

	void Awake () {
		instance = this;
	}
}
