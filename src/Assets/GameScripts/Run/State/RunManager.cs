using UnityEngine;

public class RunManager : MonoBehaviour {

	public static int LastSectionNumber;

	// Places the run's sections one after another, 30 apart along the forward of the one before.
	void Start () {
		LastSectionNumber = 0;
		Vector3 position = transform.position;
		foreach (WorldSectionAbstract section in Run.Instance.sections) {
			section.ObjectOnScene = Object.Instantiate(PrefabManager.instanse.GetPrefabBySectionID(section.id), position, transform.rotation) as GameObject;
			section.ObjectOnScene.GetComponent<WorldSection>().PlaceObjects(section.collectables, section.obstacles);
			LastSectionNumber++;
			position += section.ObjectOnScene.transform.forward * 30;
		}
		Run.Instance.running = true;
	}
}
