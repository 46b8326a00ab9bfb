/*
 * A debug flag, reached through the static _ set in Awake.
 */
using UnityEngine;

public class AppSettings : MonoBehaviour {

	public static AppSettings _;

	public bool DEBUG;

	void Awake () {
		_ = this;
	}
}
