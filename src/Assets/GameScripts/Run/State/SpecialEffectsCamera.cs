/*
 * On each enable, moves this object to the player's position plus 200 on y and 2 on z.
 */
using UnityEngine;

public class SpecialEffectsCamera : MonoBehaviour {
	public GameObject player;
	Vector3 offset;
	// Use this for initialization
	void Awake () {
		offset = new Vector3(0,-200,-2);
	}
	
	void OnEnable()
	{
		transform.position=player.transform.position-offset;
	}
}
