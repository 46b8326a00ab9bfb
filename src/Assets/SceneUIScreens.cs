/*
 * Exposes the scene's game over screen through a static instance set in Awake.
 */
using UnityEngine;

public class SceneUIScreens : MonoBehaviour {

	public GameObject GameoverScreen;
	public static SceneUIScreens Instance;

	public SceneUIScreens() {}
	
	private void Awake() {
		Instance = this;
	}

}
