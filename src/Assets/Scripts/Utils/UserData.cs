/*
 * Tells whether this launch is the user's first: Awake reads the stored type, then marks the user
 * as returning for every later launch.
 */
using UnityEngine;

public class UserData : MonoBehaviour {

	public enum UserType {
		NEW_USER,
		RETURNING_USER
	}

	public static UserData Instance;

	public UserType userType;

	void Awake () {
		Instance = this;
		userType = (UserType)PlayerPrefs.GetInt("UserType", (int)UserType.NEW_USER);
		PlayerPrefs.SetInt("UserType", (int)UserType.RETURNING_USER);
	}
}
