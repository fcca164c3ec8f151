/*
 * Singleton holding all levels and map objects. It toggles them so that only the chosen one of
 * each is active, and it picks the current level by DataManager's currentLevelNormal.
 */
using UnityEngine;

public class LevelContainer : CustomUnitySingleton<LevelContainer> {
	public GameObject[] mapObjects;
	public LevelClass[] levelArray;


	public LevelClass currentLevel
	{
		get{return levelArray[DataManager.Instance.currentLevelNormal];}
	}

	public void setActiveLevel(int levelIndex)
	{
		for (int i = 0; i < levelArray.Length; i++) {
			levelArray[i].gameObject.SetActive(i == levelIndex);
		}
	}

	public void setActiveMap(GameObject mapObject)
	{
		foreach (GameObject obj in mapObjects) {
			obj.SetActive(false);
		}
		mapObject.SetActive (true);
	}
}
