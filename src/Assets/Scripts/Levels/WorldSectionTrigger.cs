using UnityEngine;

public class WorldSectionTrigger : MonoBehaviour {

	public int direction; // 10 = PRE END; 11 = END
}
